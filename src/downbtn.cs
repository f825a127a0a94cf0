/// <summary>
/// Sizes a GUITexture to a square one fifteenth of the screen width, centred on its anchor by a
/// negative half-size inset; at 1500 pixels wide that is 100 pixels from -50.
/// </summary>
public class downbtn : UnityEngine.MonoBehaviour
{
    private void Start()
    {
        float borderX, borderY;
        float WGui = UnityEngine.Screen.width / 15f;
        var HGui = WGui;
        borderX = -(WGui / 2);
        borderY = borderX;

        UnityEngine.Rect rect = new UnityEngine.Rect(borderX, borderY, WGui, HGui);
        this.gameObject.guiTexture.pixelInset = rect;

        // The screen size cancels, so the anchor is viewport point (0.17, 0.1) on any screen.
        float posX = UnityEngine.Screen.width * (0.17f / UnityEngine.Screen.width);
        float posY = UnityEngine.Screen.height * (0.1f / UnityEngine.Screen.height);
        this.transform.position = new UnityEngine.Vector3(posX, posY, 0);
    }
}
