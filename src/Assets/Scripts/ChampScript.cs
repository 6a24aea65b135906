/*
 * Each frame plays Walk on the first Animation in its hierarchy if the transform moved at all
 * since the previous frame, otherwise Stand.
 */
using UnityEngine;

public class ChampScript : MonoBehaviour
{
    public string getPlayedAnim = "Stand";
    Vector3 lastPosition;

    void Start()
    {
        lastPosition = transform.position;
    }

    void Update()
    {
        getPlayedAnim = Vector3.Distance(transform.position, lastPosition) > 0 ? "Walk" : "Stand";
        lastPosition = transform.position;
        GetComponentInChildren<Animation>().Play(getPlayedAnim);
    }
}
