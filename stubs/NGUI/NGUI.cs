// Small working replacement of the NGUI members that src/ and the start call: widgets with alpha, labels,
// sprites, buttons, the grid, sprite animation and tweens. Tweens, the grid and the animation run frame by
// frame; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    /// <summary>What a click on the button runs.</summary>
    public System.Action onClick;
}

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void Awake()
    {
        currentCamera = GetComponent<Camera>();
    }
}

/// <summary>Once enabled, places its children cellHeight apart down its local y, then disables itself.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight;

    void Update()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            child.localPosition = new Vector3(0, -cellHeight * i++, 0);
        }
        enabled = false;
    }
}

/// <summary>Plays four frames at 30 frames a second, then stops.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    float playedTime;

    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        playedTime = 0;
    }

    void Update()
    {
        playedTime += Time.deltaTime;
        if (playedTime >= 4f / 30)
        {
            isPlaying = false;
        }
    }
}

/// <summary>
/// Moves a factor from 0 to 1 (or back) over duration seconds while enabled, from wherever it stands.
/// Once stops at the end, disables itself and runs onFinished; Loop starts over; PingPong turns back.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public Style style;
    public float duration = 1;
    public System.Action onFinished;
    public float factor { get; private set; }
    int direction = 1;

    void Update()
    {
        factor += Time.deltaTime / duration * direction;
        if (style == Style.Loop && factor > 1)
        {
            factor -= 1;
        }
        else if (style == Style.PingPong && (factor > 1 || factor < 0))
        {
            factor = factor > 1 ? 2 - factor : -factor;
            direction = -direction;
        }
        else if (style == Style.Once && (factor >= 1 || factor <= 0))
        {
            factor = factor > 1 ? 1 : factor < 0 ? 0 : factor;
            Sample(factor);
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }
        Sample(factor);
    }

    protected abstract void Sample(float factor);

    public void Play()
    {
        PlayForward();
    }

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction < 0 ? 1 : 0;
        Sample(factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void Sample(float factor)
    {
        if (GetComponent<UIWidget>())
        {
            GetComponent<UIWidget>().alpha = from + (to - from) * factor;
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}
