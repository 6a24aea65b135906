/*
 * Turns the player with the mouse while the Fire2 button is held: horizontal movement turns this
 * object, and vertical movement tilts the main camera.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {

    public float mouseSensitivity = 100.0f;
    private GameObject MainCam;

    private float leftRightRot;
    private float verticalRot;

    public bool MouseLookAllowed = true;

    void Start () {
        MainCam = Camera.main.transform.gameObject;
	}
	
	void Update () {
        //Mouse
        if (MouseLookAllowed && Input.GetAxis("Fire2") > 0)
        {
            leftRightRot = Input.GetAxis("Mouse X") * Time.deltaTime * mouseSensitivity;
            verticalRot -= Input.GetAxis("Mouse Y") * Time.deltaTime * mouseSensitivity;

            // Pitch is kept as a running total and clamped to -40..65 degrees, while yaw is
            // applied as a per-frame delta.
            verticalRot = Mathf.Clamp(verticalRot, -40f, 65f);


            this.transform.Rotate(new Vector3(0, leftRightRot));
            MainCam.transform.localEulerAngles = new Vector3(verticalRot,0);
        }


    }
}
