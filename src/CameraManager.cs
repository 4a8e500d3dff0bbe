/*
 * Moves this object toward a target object in one of two modes: stackToTarget snaps position and
 * rotation to it in LateUpdate, and followTarget eases toward it in FixedUpdate. changeCameraState
 * switches mode and target and can run a timed transition coroutine, during which both update
 * loops stand aside. shake jitters the position around saveTrans, which each update loop
 * refreshes. Field of view changes go through mCurrentFieldOfView, which clamps them and applies
 * them to Camera.main.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.VR;

public class CameraManager : Singleton<CameraManager>
{

    public enum CameraType
    {
        stackToTarget,
        followTarget,
    }

    [SerializeField]
    GameObject currentTarget;

    [SerializeField]
    CameraType currentCameraType;

    [HideInInspector]
    public float mOrigineFieldOfView { get; private set; }

    [HideInInspector]
    public float mCurrentFieldOfView
    {
        get{ return _currentFieldOfView; }
        // Values are clamped to 50–110 before they reach Camera.main, so setting 120 stores and
        // applies 110.
        set{ _currentFieldOfView = Mathf.Clamp(value, 50, 110); Camera.main.fieldOfView = _currentFieldOfView; }
    }

    float _currentFieldOfView;

    private Quaternion startRotation;

    private Vector3 saveTrans;

    private bool isShaking;

    private float shakeAmount;

    public AnimationCurve transitionCurve;

    private bool isInTransition;

    public bool doRotation = true;

    public float transitionLengh = 2;

    void Awake()
    {
        if (currentTarget == null)
        {
            currentTarget = this.gameObject;
        }

        // Captured once, so GameManager's difficulty scaling always works from the same base
        // value.
        mOrigineFieldOfView = Camera.main.fieldOfView;
    }

    public void changeCameraState(CameraType type, GameObject target, bool doTransition = true, bool doRotation = true)
    {
        startRotation = transform.rotation;
        this.doRotation = doRotation;
        currentCameraType = type;
        currentTarget = target;
        // When this is false, the update loops take over on the next frame with no blending.
        isInTransition = doTransition;


        // Stopping by name only works because the coroutine is also started by name. A call during
        // a running transition therefore restarts it from the current position instead of running
        // two at once.
        this.StopCoroutine("transition");
        if (isInTransition)
        {
            this.StartCoroutine("transition");
        }
    }

    public void shake(float shakeLong, float shakeAmount)
    {
        StartCoroutine(shakeCoroutine(shakeLong, shakeAmount));
    }

    IEnumerator shakeCoroutine(float shakeLong, float shakeAmount)
    {
        float currentTime = 0;
        isShaking = true;
        this.shakeAmount = shakeAmount;
        while (currentTime < shakeLong)
        {
            // The offset scales with frame time: amount 2 at 0.02 s per frame moves at most 0.2
            // units from saveTrans. In stackToTarget mode, LateUpdate overwrites this with its own
            // unscaled offset.
            transform.localPosition = saveTrans + Random.insideUnitSphere * shakeAmount * (Time.deltaTime * 5);
            currentTime += Time.deltaTime;
            yield return null;
        }
        isShaking = false;
    }

    IEnumerator transition()
    {
        var originalPositionForTransition = transform.position;
        isInTransition = true;
        // Recenters head tracking through whichever CameraManagerVR subclass is the singleton,
        // before the camera starts moving.
        Singleton<CameraManagerVR>.Instance.Recenter();
        float t = 0;
        Debug.Log("debut transition " + originalPositionForTransition);
        while (t < transitionLengh)
        {
            // The target is read every frame, so a moving target is still followed. The curve maps
            // the elapsed fraction to the blend amount: t = 1 of 2 samples it at 0.5.
            transform.position = Vector3.Lerp(originalPositionForTransition, currentTarget.transform.position, transitionCurve.Evaluate(t / transitionLengh));
            if (doRotation)
            {
                transform.rotation = Quaternion.Slerp(startRotation, currentTarget.transform.rotation, transitionCurve.Evaluate(t / transitionLengh));
            }
            t += Time.deltaTime;
            yield return null;
        }
        Debug.Log("fin transition");
        isInTransition = false;
    }


    void LateUpdate()
    {
        if (!isInTransition)
        {
            if (currentCameraType == CameraType.stackToTarget)
            {

                if (!isShaking)
                {
                    transform.position = currentTarget.transform.position;
                    if (doRotation)
                    {
                        transform.rotation = currentTarget.transform.rotation;
                    }
                }
                else
                {
                    // The target's current position becomes the shake centre, so the random offset
                    // stays around where the target is now.
                    saveTrans = currentTarget.transform.position;
                    if (doRotation)
                    {
                        transform.rotation = currentTarget.transform.rotation;
                    }
                    transform.localPosition = saveTrans + Random.insideUnitSphere * shakeAmount;

                }
            }
        }
        
    }

    /// <summary>
    /// saveTrans is refreshed from the smoothed position, so a shake in this mode jitters around
    /// it.
    /// </summary>
    void FixedUpdate()
    {
        if (!isInTransition)
        {
            if (currentCameraType == CameraType.followTarget)
            {
                // Each step covers a share of the remaining distance, for example 0.4 of it at a
                // 0.02 s step. The camera trails the target, and rotation follows more slowly with
                // a factor of 3.
                transform.position = Vector3.Lerp(transform.position, currentTarget.transform.position, Time.deltaTime * 20);
                if (doRotation)
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation, currentTarget.transform.rotation, Time.deltaTime * 3);
                }
                saveTrans = transform.position;
            }
        }
    }
}
