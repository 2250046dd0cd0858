/*
 * Orbits the camera around a target: touch drags change yaw and pitch, and the yaw turns by itself
 * after a quiet spell. Each LateUpdate eases the smoothed angles toward the raw ones before
 * placing the camera. While enabled it switches off the GarageCameraManager on the same object and
 * switches it back on when disabled, so only one of the two runs at a time.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{
    private Transform target;
    public Transform defaultTarget;
    private float restNextTime;

    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    public float restRotationXSpeed = 5f;
    public float restTimeout = 1f;

    private bool isRest = true;

    private float x = 0.0f;
    private float y = 0.0f;

    private float xSmooth = 0.0f;
    private float ySmooth = 0.0f;

    private float xVelocity = 0.0f;
    private float yVelocity = 0.0f;
    private float smoothTime = 0.3f;

    void OnEnable()
    {
        gameObject.GetComponent<GarageCameraManager>().enabled = false;
    }

    void OnDisable()
    {
        gameObject.GetComponent<GarageCameraManager>().enabled = true;
    }

    void Awake()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        xSmooth = x;
        ySmooth = y;
        ResetTarget();
    }

    void LateUpdate()
    {
        if (target)
        {
            if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Moved)
            {
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                y = ClampAngle(y, yMinLimit, yMaxLimit);

                // Each drag moves the idle deadline restTimeout ahead; with the defaults, yaw
                // turns 5 degrees per second after 1 second without a drag.
                restNextTime = Time.time + restTimeout;
            }

            if (restNextTime < Time.time)
            {
                x += restRotationXSpeed * Time.deltaTime;
            }

            xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
            ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);

            ySmooth = ClampAngle(ySmooth, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(ySmooth, xSmooth, 0);

            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            // With no rotation, a target at the origin and distance 5, the camera lands at (0, 0,
            // -5), facing the target.
            Vector3 position = rotation * negDistance + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps by one turn at most, then clamps: -370 becomes -10 and stays inside -20..80, while 100
    /// clamps to 80.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    public void ResetTarget()
    {
        target = defaultTarget;
    }

    public void SetTarget(Transform target) {
        this.target = target;
    }
}
