using UnityEngine;

public class PlayerScript : MonoBehaviour
{
void Awake()
{
    // Tags every object carrying this script as Team1 when it loads, replacing the editor tag.
    gameObject.tag = "Team1";
}
    // Use this for initialization
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {}
}
