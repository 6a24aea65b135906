/*
 * Tilts and turns CompasObject from the device's accelerometer and magnetic heading. Each value is
 * read through a dead band: a latched value changes only when a new reading leaves the band around
 * it. The latched pitch, roll and heading form a target rotation that the object eases toward each
 * frame.
 */
using UnityEngine;

public class compass : MonoBehaviour
{
[Header("Test")]
public float TiltSpeed = 0.5f;
public float X_delay = 0.05f;
public float Z_delay = 1.25f;

public GameObject CompasObject;

bool firstStateZ = true;
bool firstStateX = false;

float xrot1;
float xrot2;

float zrot1;
float zrot2;

int X;
int Y;
int Z;

public float delayTime = 3f;

public float delay = 2f;


float value1;
float value2;

float min;
float max;

float mid;
bool firstState = true;
// Use this for initialization
void Start()
{
    Input.gyro.enabled = true;
    Input.location.Start();
    Input.compass.enabled = true;
}

// Update is called once per frame
void Update()
{
    Debug.Log(Input.compass.magneticHeading);

    if (firstState)
    {
        value1 = Mathf.Round(Input.compass.magneticHeading);
        firstState = false;
    }

    value2 = Mathf.Round(Input.compass.magneticHeading);
    // With delay 2 and value1 at 90, readings from 88 to 92 keep 90. A reading of 93 sets
    // firstState, and value1 takes the rounded reading on the next frame, so this frame still uses
    // 90.
    if (value2 < (value1 - delay) || value2 > (value1 + delay))
    {
        firstState = true;
    }




    // firstStateX starts false, so xrot1 stays 0 until a reading falls outside X_delay.
    if (firstStateX)
    {
        xrot1 = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
        firstStateX = false;
    }

    xrot2 = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
    if(xrot2 < (xrot1 -X_delay) || xrot2 > (xrot1 + X_delay))
    {
        firstStateX = true;
    }


    float xDeg = xrot1*Mathf.Rad2Deg+90;

    if (firstStateZ)
    {
        // This is the roll angle in radians, taken from x against the length of y and z; Z_delay
        // is also in radians.
        zrot1 = Mathf.Atan2(Input.acceleration.x, Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2)));

        firstStateZ = false;
    }

    zrot2 = Mathf.Atan2(Input.acceleration.x, Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z, 2)));
    if(zrot2 < (zrot1 - Z_delay) || zrot2 > (zrot1 + Z_delay))
    {
        firstStateZ = true;
    }

    float zDeg = -zrot1 * Mathf.Rad2Deg;

    // xDeg already adds 90, so the pitch used is xrot1 in degrees plus 180.
    CompasObject.transform.rotation = Quaternion.Slerp(CompasObject.transform.rotation, Quaternion.Euler(xDeg + 90, value1, zDeg), Time.deltaTime * delayTime);
}
}
