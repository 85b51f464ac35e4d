/*
 * Each late frame eases the camera toward the target's position plus offset, clamped per axis to
 * the min–max box; higher smoothing closes more of the gap per frame.
 */
using UnityEngine;

public class ConstrainedCamera : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public Vector3 min;
    public Vector3 max;

    public float smoothing = 5f;

    void Start () {
    }

    void LateUpdate () {
        Vector3 targetPos = target.position + offset;
        targetPos.x = Mathf.Clamp(targetPos.x, min.x, max.x);
        targetPos.y = Mathf.Clamp(targetPos.y, min.y, max.y);
        targetPos.z = Mathf.Clamp(targetPos.z, min.z, max.z);

        transform.position = Vector3.Lerp(transform.position, targetPos, smoothing * Time.deltaTime);
    }
}
