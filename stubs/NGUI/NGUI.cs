// Stand-in for the NGUI UI kit (not available here): only the widgets and members the game's
// scripts use, plus what the scene needs to wire them. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

// Text field: setting value shows it on the UILabel on this object or below it.
public class UIInput : MonoBehaviour
{
    private string _value = "";

    public string value
    {
        get { return _value; }
        set
        {
            _value = value;
            UILabel label = GetComponentInChildren<UILabel>(true);
            if (label != null)
                label.text = value;
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled
    }

    public State state;

    public void SetState(State state, bool immediate)
    {
        this.state = state;
    }
}

// The scene sets onClick to the game method the button calls; the OnClick message runs it.
public class UIButton : UIButtonColor
{
    public System.Action onClick;

    void OnClick()
    {
        if (state != State.Disabled && onClick != null)
            onClick();
    }
}

public class UIScrollBar : MonoBehaviour
{
    public float value;

    // The bar is one unit long along local x, centred on 0.
    public float LocalToValue(Vector2 localPos)
    {
        return Mathf.Clamp01(localPos.x + 0.5f);
    }
}

public class UIScrollView : MonoBehaviour
{
    public float position;

    public void Scroll(float delta)
    {
        position = Mathf.Clamp01(position + delta);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIEventListener : MonoBehaviour
{
    public System.Action onClick;

    void OnClick()
    {
        if (onClick != null)
            onClick();
    }
}

public class UICamera : MonoBehaviour
{
}

// While enabled, the UILabel on this object blinks; disabling it makes the label opaque again.
public class TweenAlpha : MonoBehaviour
{
    public float speed = 2f;

    void Update()
    {
        SetAlpha(Mathf.PingPong(Time.unscaledTime * speed, 1f));
    }

    void OnDisable()
    {
        SetAlpha(1f);
    }

    private void SetAlpha(float a)
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null)
            return;
        Color c = label.color;
        c.a = a;
        label.color = c;
    }
}
