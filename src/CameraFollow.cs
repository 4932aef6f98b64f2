/*
 * Follows the target smoothly after all Update calls, tracking x and z every frame but holding its
 * height until the target moves more than followFactor away vertically.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;

    public Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.125f;

    public float followFactor = 8.0f;
    private float cameraY;
    void Awake()
    {
        Application.targetFrameRate = 60;
        cameraY = target.transform.position.y;
    }

    void LateUpdate()
    {
        // E.g. with cameraY 0 and followFactor 8, a target at y 9 moves the held height to 9,
        // while a target at y 7 leaves it at 0.
        if (Mathf.Abs(cameraY - target.transform.position.y) > followFactor)
        {
            cameraY = target.transform.position.y;
        }

        Vector3 targetPos =
            new Vector3(target.transform.position.x, cameraY, target.transform.position.z) + offset;
        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
    }
}
