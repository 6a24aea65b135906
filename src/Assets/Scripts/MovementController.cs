/*
 * Moves along the object's own facing by the Horizontal and Vertical axes at speed units per
 * second.
 */
using UnityEngine;

public class MovementController : MonoBehaviour
{
    public float speed = 5.0f;

    void Update()
    {
        transform.position += transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed * Time.deltaTime;
    }
}
