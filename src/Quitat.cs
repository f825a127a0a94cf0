/// <summary>
/// Holding Escape returns to the "op" scene: game_mode becomes 2, and game_flag entries 0 to 99 are
/// cleared before entry 90 is set to 1.
/// </summary>
public class Quitat : UnityEngine.MonoBehaviour
{
    private bool isQuit;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape))
        {
            Game.game_mode = 2;

            if (!this.isQuit)
            {
                this.isQuit = true;
            }

            if (this.isQuit)
            {
                for (int i = 0; i <= 99; i++)
                {
                    Game.game_flag[i] = 0;
                    // Writing flag 90 on the last pass keeps the loop's zeroing of index 90 from
                    // erasing it.
                    if (i == 99)
                    {
                        Game.game_flag[90] = 1;
                        UnityEngine.Application.LoadLevel("op");
                        this.isQuit = false;
                    }
                }
            }
        }
    }
}
