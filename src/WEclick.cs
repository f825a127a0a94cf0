/// <summary>
/// Wraps Unity mouse input for clickable scene objects. It reports the pointer position and whether
/// the left button is held or was just pressed, and it uses a main-camera raycast to test whether a
/// screen point lands on a given object.
/// </summary>
public class WEclick : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector3 GetMouseClickPos()
    {
        return UnityEngine.Input.mousePosition;
    }

    public bool GetMouseLeftClick()
    {
        if (UnityEngine.Input.GetMouseButton(0))
        {
            return true;
        }

        return false;
    }

    public bool GetMouseLeftDown()
    {
        return UnityEngine.Input.GetMouseButtonDown(0);
    }

    public bool isHit(UnityEngine.GameObject go, UnityEngine.Vector3 poss)
    {
        UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(poss);

        UnityEngine.RaycastHit hit;
        // Only the first collider hit counts, so an object behind another collider tests false.
        if (UnityEngine.Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject == go)
            {
                return true;
            }

            return false;
        }

        return false;
    }
}
