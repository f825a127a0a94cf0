/// <summary>
/// A bench usable only while game_flag[8] is 1. From within 1.5 units, the player taps it, or
/// clicks it in the Windows editor, to sit when game_mode is 1, and taps again while seated to
/// stand. Sitting sets game_mode to 2 and standing restores 1, with isSit tracking the pose.
/// </summary>
public class bench_usa : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject PL;

    public WEclick wec;

    public bool isSit;

    // Use this for initialization
    private void Start()
    {
        this.PL = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        this.wec = UnityEngine.GameObject.Find("Touchyou").GetComponent<WEclick>();
    }

    // Update is called once per frame
    private void Update()
    {
        // The whole body sits inside this check, so if flag 8 drops to 0 while the player is
        // seated, neither touch nor mouse input can stand them up here.
        if (Game.game_flag[8] == 1)
        {
            if (UnityEngine.Input.touchCount > 0)
            {
                // Only touches in their Began phase count, each handled in turn; two taps on the
                // bench in the same frame sit and then stand.
                for (var count = 0; count < UnityEngine.Input.touchCount; count++)
                {
                    if (UnityEngine.Input.touches[count].phase == UnityEngine.TouchPhase.Began)
                    {
                        UnityEngine.Vector3 tapPos = UnityEngine.Input.touches[count].position;

                        // Range is checked before the raycast for both sitting and standing; a
                        // fresh seat puts the player about 0.59 units from the bench origin (0.53
                        // up, 0.26 forward), inside the 1.5 limit.
                        if (UnityEngine.Vector3.Distance(this.PL.transform.position, this.transform.position) < 1.5f)
                        {
                            if (this.wec.isHit(this.gameObject, tapPos))
                            {
                                if (!this.isSit && Game.game_mode == 1)
                                {
                                    // Order matters: snap to the bench, raise 0.53, copy the
                                    // bench's yaw keeping the player's own pitch and roll, then
                                    // move 0.26 along the new forward so the offset follows the
                                    // bench's facing.
                                    this.isSit = true;
                                    this.PL.transform.position = this.transform.position;
                                    this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y + 0.53f, this.PL.transform.position.z);
                                    this.PL.transform.rotation = UnityEngine.Quaternion.Euler(this.PL.transform.eulerAngles.x, this.transform.eulerAngles.y, this.PL.transform.eulerAngles.z);
                                    this.PL.transform.position += this.PL.transform.forward * 0.26f;
                                    this.PL.animation.Play("sitdown");
                                    // Mode 2 stops cameractr's orbit and the click checks that
                                    // require mode 1.
                                    Game.game_mode = 2;
                                }
                                else if (this.isSit)
                                {
                                    // Standing lowers the player 0.1 and steps 0.45 forward; from
                                    // a fresh seat that leaves them 0.43 up and 0.71 ahead of the
                                    // bench origin, about 0.83 units.
                                    this.isSit = false;
                                    this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y - 0.1f, this.PL.transform.position.z);
                                    this.PL.transform.position += this.PL.transform.forward * 0.45f;
                                    this.PL.animation.Play("idle");
                                    Game.game_mode = 1;
                                }
                            }
                            else if (this.isSit)
                            {
                                // A tap in range that misses the bench stands a seated player too,
                                // without checking game_mode.
                                this.isSit = false;
                                this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y - 0.1f, this.PL.transform.position.z);
                                this.PL.transform.position += this.PL.transform.forward * 0.45f;
                                this.PL.animation.Play("idle");
                                Game.game_mode = 1;
                            }
                        }
                    }
                }
            }

            // In the Windows editor a left-button press drives the same sit and stand steps as a
            // touch.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
            {
                if (this.wec.GetMouseLeftDown() && UnityEngine.Vector3.Distance(this.PL.transform.position, this.transform.position) < 1.5f)
                {
                    if (this.wec.isHit(this.gameObject, this.wec.GetMouseClickPos()))
                    {
                        if (!this.isSit && Game.game_mode == 1)
                        {
                            this.isSit = true;
                            this.PL.transform.position = this.transform.position;
                            this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y + 0.53f, this.PL.transform.position.z);
                            this.PL.transform.rotation = UnityEngine.Quaternion.Euler(this.PL.transform.eulerAngles.x, this.transform.eulerAngles.y, this.PL.transform.eulerAngles.z);
                            this.PL.transform.position += this.PL.transform.forward * 0.26f;
                            this.PL.animation.Play("sitdown");
                            Game.game_mode = 2;
                        }
                        else if (this.isSit)
                        {
                            this.isSit = false;
                            this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y - 0.1f, this.PL.transform.position.z);
                            this.PL.transform.position += this.PL.transform.forward * 0.45f;
                            this.PL.animation.Play("idle");
                            Game.game_mode = 1;
                        }
                    }
                    else if (this.isSit)
                    {
                        this.isSit = false;
                        this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y - 0.1f, this.PL.transform.position.z);
                        this.PL.transform.position += this.PL.transform.forward * 0.45f;
                        this.PL.animation.Play("idle");
                        Game.game_mode = 1;
                    }
                }
            }
        }
    }
}
