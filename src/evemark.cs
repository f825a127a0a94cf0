/// <summary>
/// Shows one pulsing, camera-facing marker with a particle effect at a fixed world position for
/// whichever of game_flag 9, 12, 18, 21 or 30 is set, and hides it when none is. A left click on
/// the marker from within 1.5 units in game_mode 1 sets game_mode to 3 and hands each set flag on
/// to the next index. The particle object, found by its evemarkpar tag, starts once when the marker
/// is shown and stops only after all five flags are clear.
/// </summary>
public class evemark : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject cam;

    public UnityEngine.GameObject PL;

    public WEclick wec;

    public UnityEngine.GameObject par;

    private bool isPar;

    private bool isTenmetu;

    private void Start()
    {
        this.cam = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera");
        this.PL = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        this.par = UnityEngine.GameObject.FindGameObjectWithTag("evemarkpar");
        this.wec = UnityEngine.GameObject.Find("Touchyou").GetComponent<WEclick>();

        this.renderer.enabled = false;
        this.par.renderer.enabled = false;
    }

    private void Update()
    {
        // Hidden at the start of every frame, so it stays visible only while a flag block below
        // re-enables it.
        this.renderer.enabled = false;

        if (this.isPar && Game.game_flag[9] == 0 && Game.game_flag[12] == 0 && Game.game_flag[18] == 0 && Game.game_flag[21] == 0 && Game.game_flag[30] == 0)
        {
            this.par.renderer.enabled = false;
            this.par.particleSystem.Stop();
            this.isPar = false;
        }

        // The scale steps 0.005 per frame, not per second: from 0.05 to 0.15 takes 20 frames, then
        // 20 more to shrink back.
        if (!this.isTenmetu)
        {
            this.transform.localScale = new UnityEngine.Vector3(this.transform.localScale.x + 0.005f, this.transform.localScale.y + 0.005f, this.transform.localScale.z + 0.005f);

            if (this.transform.localScale.x >= 0.15f)
            {
                this.isTenmetu = true;
            }
        }
        else if (this.isTenmetu)
        {
            this.transform.localScale = new UnityEngine.Vector3(this.transform.localScale.x - 0.005f, this.transform.localScale.y - 0.005f, this.transform.localScale.z - 0.005f);

            if (this.transform.localScale.x <= 0.05f)
            {
                this.isTenmetu = false;
            }
        }

        // FromToRotation turns local up onto forward and LookRotation then turns forward to the
        // camera's view direction, so the marker's local up axis ends up along the camera's
        // forward.
        this.transform.rotation = UnityEngine.Quaternion.LookRotation(this.cam.transform.forward, UnityEngine.Vector3.up) * UnityEngine.Quaternion.FromToRotation(UnityEngine.Vector3.up, UnityEngine.Vector3.forward);

        if (Game.game_flag[9] == 1)
        {
            this.transform.position = new UnityEngine.Vector3(34.2f, 0.51f, -10.5f);
            this.renderer.enabled = true;

            // isPar keeps the particles from restarting every frame; if another flag already
            // showed them, the particles stay at that first position while the marker moves.
            if (!this.isPar)
            {
                this.par.transform.position = new UnityEngine.Vector3(34.2f, 0.51f, -10.5f);
                this.par.renderer.enabled = true;
                this.par.particleSystem.Play();
                this.isPar = true;
            }
        }

        if (Game.game_flag[12] == 1)
        {
            this.transform.position = new UnityEngine.Vector3(-21.4f, 0.472f, 4.13f);
            this.renderer.enabled = true;

            if (!this.isPar)
            {
                this.par.transform.position = new UnityEngine.Vector3(-21.4f, 0.472f, 4.13f);
                this.par.renderer.enabled = true;
                this.par.particleSystem.Play();
                this.isPar = true;
            }
        }

        if (Game.game_flag[18] == 1)
        {
            this.transform.position = new UnityEngine.Vector3(33.1f, 0.53f, -35.96f);
            this.renderer.enabled = true;
            if (!this.isPar)
            {
                this.par.transform.position = new UnityEngine.Vector3(33.1f, 0.53f, -35.96f);
                this.par.renderer.enabled = true;
                this.par.particleSystem.Play();
                this.isPar = true;
            }
        }

        if (Game.game_flag[21] == 1)
        {
            this.transform.position = new UnityEngine.Vector3(-38.4f, 0.5f, 2.81f);
            this.renderer.enabled = true;
            if (!this.isPar)
            {
                this.par.transform.position = new UnityEngine.Vector3(-38.4f, 0.5f, 2.81f);
                this.par.renderer.enabled = true;
                this.par.particleSystem.Play();
                this.isPar = true;
            }
        }

        // These checks run in order, so when several flags are set the marker takes the last one's
        // position, flag 30 ahead of the rest.
        if (Game.game_flag[30] == 1)
        {
            this.transform.position = new UnityEngine.Vector3(-38, 1.353f, 37.9f);
            this.renderer.enabled = true;
            if (!this.isPar)
            {
                this.par.transform.position = new UnityEngine.Vector3(-38, 1.353f, 37.9f);
                this.par.renderer.enabled = true;
                this.par.particleSystem.Play();
                this.isPar = true;
            }
        }

        // The distance uses the position set above in this frame, so it measures from the marker's
        // current spot.
        if (UnityEngine.Input.GetMouseButtonDown(0) && UnityEngine.Vector3.Distance(this.PL.transform.position, this.transform.position) < 1.5f && Game.game_mode == 1 && this.wec.isHit(this.gameObject, UnityEngine.Input.mousePosition))
        {
            // Each set flag is cleared and the next index set, e.g. 9 becomes 10; one click hands
            // on every flag set at that moment.
            if (Game.game_flag[9] == 1)
            {
                Game.game_mode = 3;
                Game.game_flag[9] = 0;
                Game.game_flag[10] = 1;
            }

            if (Game.game_flag[12] == 1)
            {
                Game.game_mode = 3;
                Game.game_flag[12] = 0;
                Game.game_flag[13] = 1;
            }

            if (Game.game_flag[18] == 1)
            {
                Game.game_mode = 3;
                Game.game_flag[18] = 0;
                Game.game_flag[19] = 1;
            }

            if (Game.game_flag[21] == 1)
            {
                Game.game_mode = 3;
                Game.game_flag[21] = 0;
                Game.game_flag[22] = 1;
            }

            if (Game.game_flag[30] == 1)
            {
                Game.game_mode = 3;
                Game.game_flag[30] = 0;
                Game.game_flag[31] = 1;
            }
        }
    }
}
