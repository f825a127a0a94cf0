/// <summary>
/// Lets the player sit on and rise from this bench by tapping it, or by clicking it in the Windows
/// editor. A tap that begins within 1.5 units of the bench seats the player when not seated and
/// game_mode is 1. While the player is seated, any such tap, on the bench or elsewhere, stands them
/// up. Sitting sets game_mode to 2 and standing sets it back to 1, with isSit tracking which pose
/// applies.
/// </summary>
public class bench : UnityEngine.MonoBehaviour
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
        if (UnityEngine.Input.touchCount > 0)
        {
            // Every touch that began this frame is handled in turn, so two taps on the bench in
            // one frame sit and then stand again.
            for (var count = 0; count < UnityEngine.Input.touchCount; count++)
            {
                if (UnityEngine.Input.touches[count].phase == UnityEngine.TouchPhase.Began)
                {
                    UnityEngine.Vector3 tapPos = UnityEngine.Input.touches[count].position;

                    // Standing also needs this range check; after sitting the player is about 0.59
                    // units from the bench origin (0.53 up, 0.26 forward), so it passes.
                    if (UnityEngine.Vector3.Distance(this.PL.transform.position, this.transform.position) < 1.5f)
                    {
                        if (this.wec.isHit(this.gameObject, tapPos))
                        {
                            if (!this.isSit && Game.game_mode == 1)
                            {
                                // Snap to the bench origin, lift 0.53 to seat height, take the
                                // bench's yaw while keeping the player's pitch and roll, then step
                                // 0.26 along the new facing; the rotation must come before the
                                // step so the offset follows the bench's orientation.
                                this.isSit = true;
                                this.PL.transform.position = this.transform.position;
                                this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y + 0.53f, this.PL.transform.position.z);
                                this.PL.transform.rotation = UnityEngine.Quaternion.Euler(this.PL.transform.eulerAngles.x, this.transform.eulerAngles.y, this.PL.transform.eulerAngles.z);
                                this.PL.transform.position += this.PL.transform.forward * 0.26f;
                                this.PL.animation.Play("sitdown");
                                // Mode 2 also keeps the atari_ scripts from opening conversations
                                // and stops cameractr's orbit, since both need mode 1.
                                Game.game_mode = 2;
                            }
                            else if (this.isSit)
                            {
                                // Standing lowers 0.1 and steps 0.45 forward, so from a fresh seat
                                // the player ends 0.43 up and 0.71 ahead of the bench origin,
                                // about 0.83 units away.
                                this.isSit = false;
                                this.PL.transform.position = new UnityEngine.Vector3(this.PL.transform.position.x, this.PL.transform.position.y - 0.1f, this.PL.transform.position.z);
                                this.PL.transform.position += this.PL.transform.forward * 0.45f;
                                this.PL.animation.Play("idle");
                                Game.game_mode = 1;
                            }
                        }
                        else if (this.isSit)
                        {
                            // A tap in range that misses the bench also stands a seated player;
                            // this branch skips the game_mode check.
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

        // Mouse input is read only when running in the Windows editor; it repeats the touch steps
        // for a left-button press.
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
