using UnityEngine;

public class iPhoneGyroCam2 : MonoBehaviour {
    public static iPhoneGyroCam2 Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Input.gyro.enabled = true;
    }

    // Turns the camera by the gyro's rotation rate (radians a second) over the frame.
    void Update()
    {
        transform.eulerAngles += Input.gyro.rotationRate * (Time.deltaTime * Mathf.Rad2Deg);
    }
}
