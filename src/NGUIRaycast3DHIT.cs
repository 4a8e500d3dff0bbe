/*
 * Lets the player press NGUI controls by gazing at them in 3D mode. Each frame a ray goes from
 * this object through the gaze dot. Scroll bars follow the hit point directly. A hovered button
 * starts a countdown coroutine, which fills the rotating image and sends OnClick after
 * timeToValidate seconds. _currentlyOverlayedObject links HandleButton, HandleNothing and the
 * coroutine, each of which sets or clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NGUIRaycast3DHIT : MonoBehaviour
{
    public Image mRotatingGaze;

    public Image mDotGaze;

    private GameObject _currentlyOverlayedObject;
    /// <summary>
    /// Seconds of steady gaze needed before a button is clicked.
    /// </summary>
    private float timeToValidate = 2;

    void Update()
    {
        if (Singleton<UIManager>.Instance.IsUIActive && Singleton<CameraManagerVR>.Instance.Is3DMode)
        {
            mRotatingGaze.enabled = true;
            mDotGaze.enabled = true;
            Handle3DState();
        }
        else
        {
            mRotatingGaze.enabled = false;
            mDotGaze.enabled = false;
        }
    }

    private bool IsHitInteresting(RaycastHit hit)
    {
        // A hit counts only if the collider's object carries an NGUI scroll bar or button. Any
        // other hit is handled like no hit.
        if (hit.collider.gameObject.GetComponent<UIScrollBar>() ||
            hit.collider.gameObject.GetComponent<UIButton>())
        {
            return true;
        }
        return false;
    }

    private void Handle3DState()
    {
        // The ray is aimed from this object toward the dot image, so the dot's position sets the
        // gaze direction.
        Ray ray = new Ray(transform.position, mDotGaze.transform.position - transform.position);
        RaycastHit hit;
        // Every layer but Unity's UI layer: NameToLayer returns a layer index, shifted into a bit mask.
        bool didHit = Physics.Raycast(ray, out hit, 100.0f, ~(1 << LayerMask.NameToLayer("UI")));
        if (didHit)
        {
            print(hit.collider.gameObject);
            print(hit.collider.gameObject.GetComponent<UIButton>());
        }

        if (!didHit || !IsHitInteresting(hit))
        {
            // Looking away or hitting anything else cancels the countdown and resets the hovered
            // button.
            HandleNothing();
        }
        else if (hit.collider.gameObject.GetComponent<UIScrollBar>())
        {
            HandleScrollBar(hit);
        }
        else if (hit.collider.gameObject.GetComponent<UIButton>())
        {
            HandleButton(hit.collider.gameObject);
        }
        else
        {
            Debug.LogError("This should not happen");
        }
    }

    private void HandleScrollBar(RaycastHit newHit)
    {
        UIScrollBar scrollBar = newHit.collider.gameObject.GetComponent<UIScrollBar>();
        // The hit point is converted into the scroll bar's local space, and NGUI maps it to a
        // value.
        scrollBar.value = scrollBar.LocalToValue(newHit.transform.InverseTransformPoint(newHit.point));
    }

    private void HandleButton(GameObject newHit)
    {
        // The countdown restarts only when the gaze moves to a different button. Staying on the
        // same one keeps counting; the button left goes back to Normal.
        if (_currentlyOverlayedObject != newHit)
        {
            if (_currentlyOverlayedObject != null)
                _currentlyOverlayedObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
            _currentlyOverlayedObject = newHit;
            // The countdown is started by name because StopCoroutine with a string only stops
            // coroutines that were started with the same string.
            StopCoroutine("ActivateGazeCountDown");
            StartCoroutine("ActivateGazeCountDown");

            _currentlyOverlayedObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Hover, false);
        }
    }

    private void HandleDragScrollView(RaycastHit newHit)
    {
        _currentlyOverlayedObject = newHit.collider.gameObject;

        // The offset from the collider's origin is taken in its local space, and its y component
        // sets the scroll amount.
        Vector3 hitInObjectSpace = newHit.collider.transform.InverseTransformVector(newHit.point - newHit.collider.transform.position);
        float ratio = hitInObjectSpace.y;
        // Maps y to (y − 1) / 2, clamped to ±0.1. Example: y = 1.4 gives 0.2, which clamps to 0.1.
        // y = 1 gives 0.
        ratio--;
        ratio *= 0.5f;
        ratio = Mathf.Clamp(ratio, -0.1f, 0.1f);

        _currentlyOverlayedObject.GetComponent<UIDragScrollView>().scrollView.Scroll(ratio);
    }

    private void HandleNothing()
    {
        StopCoroutine("ActivateGazeCountDown");

        if (_currentlyOverlayedObject != null)
        {
            // The previously hovered button goes back to Normal so it does not stay highlighted.
            _currentlyOverlayedObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, false);
        }
        _currentlyOverlayedObject = null;
        mRotatingGaze.fillAmount = 0f;
    }

    private IEnumerator ActivateGazeCountDown()
    {
        mRotatingGaze.fillAmount = 0f;
        float t = 0;
        // The fill animation is shown only when the button has no UIEventListener. The click is
        // still sent either way.
        bool haveRotatingGaze = _currentlyOverlayedObject.GetComponent<UIEventListener>() == null;
        while (t < timeToValidate)
        {
            // Unscaled time lets the countdown run while the pause screen holds Time.timeScale at
            // 0.
            t += Time.unscaledDeltaTime;
            if (haveRotatingGaze)
            {
                mRotatingGaze.fillAmount = t / timeToValidate;
            }
            yield return null;
        }

        _currentlyOverlayedObject.SendMessage("OnClick");
        // Clearing the hover makes the next frame treat the same button as new. Holding the gaze
        // therefore clicks again every timeToValidate seconds.
        _currentlyOverlayedObject = null;
        mRotatingGaze.fillAmount = 0f;
    }
}
