/*
 * Marks a spawn point with its team; SpawnManager filters spawn points on myTeam.
 */
using UnityEngine;

public class SpawnSpot : MonoBehaviour
{
    public Teams myTeam = Teams.Blue;
    public enum Teams
    {
        Blue,
        Red,
        Neutral

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
