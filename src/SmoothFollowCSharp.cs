/*
 * Keeps the camera behind and above the selected vehicle, picked from the array by the one-based
 * "Vehicle" PlayerPrefs value, so Vehicle 2 follows vehicles[1]. Each frame, the camera's yaw and
 * height ease toward the target's at rates scaled by Time.deltaTime. The camera is then placed
 * distance units behind the target along the eased yaw, at the eased height, and turned to look at
 * the target.
 */
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour
{
    public Transform target;
    public GameObject[] vehicles;
    public Transform targetloader;

    public int vehiclepref;

    public float distance = 6f;
    public float height = 1.5f;

    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void Start()
    {
        vehiclepref = PlayerPrefs.GetInt("Vehicle") - 1;
        target = targetloader;
    }

    void Update()
    {
        // target is replaced on every frame, so the targetloader assigned in Start never drives
        // the follow.
        target = vehicles[vehiclepref].transform;
        if (!target)
        {
            return;
        }

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + this.height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // With a damping of 3 at 60 fps, each frame covers about 5% of the remaining angle;
        // LerpAngle takes the shorter way around the 360° wrap.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        transform.position -= (currentRotation * Vector3.forward) * this.distance;

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target);
    }
}
