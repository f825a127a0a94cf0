/// <summary>
/// Starts a conversation when the player left-clicks this object from within 1.5 units while
/// game_mode is 1: entry 24 of "03sonota" is read into Game.conver and game_mode becomes 2. Each
/// later frame sets the portrait for the current page and calls kaiwa until it returns false, then
/// restores game_mode 1 and sets the conversation's flag.
/// </summary>
public class atari_jihanki : UnityEngine.MonoBehaviour
{
    public bool isConv;

    public UnityEngine.GameObject PL;

    public WEclick wec;

    // Use this for initialization
    private void Start()
    {
        this.PL = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        this.wec = UnityEngine.GameObject.Find("Touchyou").GetComponent<WEclick>();
    }

    // Update is called once per frame
    private void Update()
    {
        // The isHit raycast is tested last, so it runs only after the cheaper checks pass; isConv
        // stops a second read mid-conversation.
        if (UnityEngine.Input.GetMouseButtonDown(0) && UnityEngine.Vector3.Distance(this.PL.transform.position, this.transform.position) < 1.5f && Game.game_mode == 1 && this.wec.isHit(this.gameObject, UnityEngine.Input.mousePosition) && !this.isConv)
        {
            Game.game_mode = 2;
            Game.conver.read("03sonota", 24, 1);
            this.isConv = true;
        }

        if (this.isConv)
        {
            // Codes other than 0, 1 and 2 keep the previous portrait.
            switch (Game.conver.Conv[Game.conver.pagecount].character)
            {
                case 0:
                    Game.conver.chara.guiTexture.texture = Game.nonetex;
                    break;
                case 1:
                    Game.conver.chara.guiTexture.texture = Game.syoujo;
                    break;
                case 2:
                    Game.conver.chara.guiTexture.texture = Game.sirousagi;
                    break;
                default:
                    break;
            }

            this.isConv = Game.conver.kaiwa();
            if (!this.isConv)
            {
                Game.game_mode = 1;
                // A flag of 0 sets nothing, so game_flag[0] is never written here.
                if (Game.conver.flag != 0)
                {
                    Game.game_flag[Game.conver.flag] = 1;
                }
            }
        }
    }
}
