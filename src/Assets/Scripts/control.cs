/*
 * Sets this object's rotation from accelerometer pitch and roll, using the same dead-band latching
 * as compass but without heading or smoothing. The latched angles are written straight to
 * eulerAngles each frame, with yaw fixed at 0.
 */
using UnityEngine;
public class control : MonoBehaviour
{

    [Header("Test")]
    public float TiltSpeed = 0.5f;

    public float X_delay = 0.05f;
    public float Z_delay = 1.25f;

    bool firstStateZ = true;
    bool firstStateX = false;

    
    float xrot1;
    float xrot2;

    float zrot1;
    float zrot2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        if (firstStateX)
        {
            xrot1 = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
            firstStateX = false;
        }

        xrot2 = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
        // With X_delay 0.05 rad, xrot1 follows xrot2 only once they differ by more than about 2.9
        // degrees, and only on the frame after that is detected.
        if (xrot2 < (xrot1 - X_delay) || xrot2 > (xrot1 + X_delay))
        {
            firstStateX = true;
        }


        float xDeg = xrot1 * Mathf.Rad2Deg + 90;

        if (firstStateZ)
        {
            zrot1 = Mathf.Atan2(Input.acceleration.x, Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2)));

            firstStateZ = false;
        }

        zrot2 = Mathf.Atan2(Input.acceleration.x, Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2)));
        if (zrot2 < (zrot1 - Z_delay) || zrot2 > (zrot1 + Z_delay))
        {
            firstStateZ = true;
        }

        float zDeg = -zrot1 * Mathf.Rad2Deg;

        // The x angle is xrot1 in degrees plus 180, because xDeg already adds 90.
        transform.eulerAngles = new Vector3(xDeg +90, 0.0f, zDeg);
        Debug.Log(xrot1);

    }
}
