/*
 * Sets the camera's field of view from this object's height, scaled so that the starting height
 * gives 60 degrees.
 */
using UnityEngine;

public class CameraFOV : MonoBehaviour
{
    public Camera cam;
    private Transform fovBone;
    private float fov;
    private float multiplier;

    // Use this for initialization
    void Start()
    {
        fovBone = transform;
        fov = fovBone.position.y;
        Debug.Log("FOV: " + fov);
        // With a starting height of 2 the multiplier is 30, so a later height of 3 gives a field
        // of view of 90.
        multiplier = 60 / fov;
    }

    // Update is called once per frame
    void Update()
    {
        // The field of view is written only on frames where the height has changed.
        if (fov != fovBone.position.y)
        {
            fov = fovBone.position.y;
            cam.fieldOfView = fov * multiplier;
        }
    }
}
