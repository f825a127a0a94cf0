/// <summary>
/// Opens one of three "03sonota" conversations in Event.conver_eve when the player clicks this
/// object from within 1.5 units in game_mode 1, chosen by game_flag[7] and game_flag[27]. The
/// running conversation then updates its portrait and calls kaiwa each frame, restoring game_mode 1
/// and setting its flag when it ends.
/// </summary>
public class butudan : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject PL;

    public WEclick wec;

    public bool isConv;

    // Use this for initialization
    private void Start()
    {
        this.PL = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        this.wec = UnityEngine.GameObject.Find("Touchyou").GetComponent<WEclick>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Once game_flag[16] is 1 the mesh is hidden; nothing here shows it again.
        if (Game.game_flag[16] == 1)
        {
            this.renderer.enabled = false;
        }

        if (UnityEngine.Input.GetMouseButtonDown(0) && UnityEngine.Vector3.Distance(this.PL.transform.position, this.transform.position) < 1.5f && Game.game_mode == 1 && this.wec.isHit(this.gameObject, UnityEngine.Input.mousePosition) && !this.isConv)
        {
            if (Game.game_flag[7] == 0)
            {
                Game.game_mode = 2;
                Event.conver_eve.read("03sonota", 9, 1);
                this.isConv = true;
            }

            // With flags 7 and 27 both at 1, this read of entry 14 and the next read of entry 20
            // both run, with entry 20 read last; a flag 7 value other than 0 or 1 starts nothing.
            if (Game.game_flag[7] == 1)
            {
                Game.game_mode = 2;
                Event.conver_eve.read("03sonota", 14, 1);
                this.isConv = true;
            }

            if (Game.game_flag[7] == 1 && Game.game_flag[27] == 1)
            {
                Game.game_mode = 2;
                Event.conver_eve.read("03sonota", 20, 1);
                this.isConv = true;
            }
        }

        if (this.isConv)
        {
            // Codes outside 0 to 2 leave the previous portrait.
            switch (Event.conver_eve.Conv[Event.conver_eve.pagecount].character)
            {
                case 0:
                    Event.conver_eve.chara.guiTexture.texture = Game.nonetex;
                    break;
                case 1:
                    Event.conver_eve.chara.guiTexture.texture = Game.syoujo;
                    break;
                case 2:
                    Event.conver_eve.chara.guiTexture.texture = Game.sirousagi;
                    break;
                default:
                    break;
            }

            this.isConv = Event.conver_eve.kaiwa();
            if (!this.isConv)
            {
                Game.game_mode = 1;
                if (Event.conver_eve.flag != 0)
                {
                    Game.game_flag[Event.conver_eve.flag] = 1;
                }
            }
        }
    }
}
