/// <summary>
/// Orbits the camera around the player while game_mode is 1, turning at 60 degrees per second in
/// the direction given by Game.rotate_state, and keeps it offset from the player in its own rotated
/// frame. The angles mx and my are static, so every instance shares them and they persist across
/// scene loads.
/// </summary>
public class cameractr : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject PL;

    public static float mx;

    public static float my;

    // Use this for initialization
    private void Start()
    {
        this.PL = UnityEngine.GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    private void Update()
    {
        if (Game.game_mode == 1)
        {
            switch (Game.rotate_state)
            {
                case 1:
                    mx += 60 * UnityEngine.Time.deltaTime;
                    this.transform.rotation = UnityEngine.Quaternion.Euler(mx, my, 0);
                    break;
                case 2:
                    my += 60 * UnityEngine.Time.deltaTime;
                    this.transform.rotation = UnityEngine.Quaternion.Euler(mx, my, 0);
                    break;
                case 3:
                    mx -= 60 * UnityEngine.Time.deltaTime;
                    this.transform.rotation = UnityEngine.Quaternion.Euler(mx, my, 0);
                    break;
                case 4:
                    my -= 60 * UnityEngine.Time.deltaTime;
                    this.transform.rotation = UnityEngine.Quaternion.Euler(mx, my, 0);
                    break;
                default:
                    break;
            }

            // Pitch is held between -15 and 90 degrees; yaw is unbounded.
            if (mx > 90)
            {
                mx = 90;
            }

            if (mx < -15)
            {
                mx = -15;
            }

            // With mx and my at 0 the camera sits at the player plus (0, 1, -5).
            this.transform.position = this.transform.rotation * new UnityEngine.Vector3(0, 1, -5) + this.PL.transform.position;
        }

        if (Game.game_mode == 4)
        {
            // Mode 4 pulls the camera back to 7.5 units, keeping the last rotation.
            this.transform.position = this.transform.rotation * new UnityEngine.Vector3(0, 1, -7.5f) + this.PL.transform.position;
        }
    }
}
