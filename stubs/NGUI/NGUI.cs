// A small working replacement for the NGUI members that the game's scripts call; not NGUI itself.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    // The object's listener, added where it has none.
    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
    public float value = 1;
}

public class UICamera : MonoBehaviour
{
    // Where the finger last touched the screen, in pixels.
    public static Vector2 lastTouchPosition;
}
