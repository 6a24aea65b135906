/*
 * Spawns the local player when the room is joined. OnJoinedRoom calls SpawnPlayer, which picks a
 * random SpawnSpot of mySelectedTeam, network-instantiates the "Player" prefab there, and enables
 * that instance's control, camera, audio and animation components. If no spot matches, it only
 * writes a message and spawns nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class SpawnManager : MonoBehaviour
{
    Transform mySpawn;
    public Teams mySelectedTeam = Teams.Blue;
    public Text infoBox;
    public string roomName = "DALNOBEX";
    public enum Teams
    {
        Blue,
        Red,
        Neutral

    }

    void Awake()
    {
        infoBox = GameObject.Find("InfoBox").GetComponent<Text>();
    }

    void Start()
    {
        infoBox.text = "Enter Game \n";
    }

    void Update()
    {

    }



    void OnJoinedRoom()
    {
        infoBox.text += "SpanManager::Spawned in room: DALNOBEX  \n";
        SpawnPlayer();

    }

    void SpawnPlayer()
    {
        SpawnSpot[] mySpawns = GameObject.FindObjectsOfType(typeof(SpawnSpot)) as SpawnSpot[];
        List<SpawnSpot> CorrectTeamSpawns = new List<SpawnSpot>();
        foreach (SpawnSpot s in mySpawns)
        {
            // The two Teams enums are separate types with the same order (Blue 0, Red 1, Neutral
            // 2), so they are compared as ints; reordering either one breaks the match.
            if ((int)s.GetComponent<SpawnSpot>().myTeam == (int)mySelectedTeam)
            {
                CorrectTeamSpawns.Add(s);
            }
        }
        if (CorrectTeamSpawns.Count > 0)
        {
            // The upper bound is exclusive: with 3 spots the index is 0, 1 or 2.
            int randomSpawn = Random.Range(0, CorrectTeamSpawns.Count);
            mySpawn = CorrectTeamSpawns[randomSpawn].transform;
        }
        else mySpawn = null;



        if (mySpawn == null)
        {
            infoBox.text += "kein spawn vorhanden \n";
            return;
        }


        GameObject Player = PhotonNetwork.Instantiate("Player", mySpawn.position, Quaternion.identity, 0);
        // Only this client's own instance is changed here; copies that appear for other players
        // are not touched by this method.
        Player.GetComponent<SphereCollider>().enabled = true;
        Player.GetComponent<ChampScript>().enabled = true;
        Player.GetComponent<MouseLook>().enabled = true;
        Player.GetComponent<MovementController>().enabled = true;
        Player.GetComponentInChildren<Camera>().enabled = true;
        Player.GetComponentInChildren<FlareLayer>().enabled = true;
        Player.GetComponentInChildren<GUILayer>().enabled = true;
        Player.GetComponentInChildren<AudioListener>().enabled = true;
        Player.GetComponentInChildren<Animation>().enabled = true;

        infoBox.text += "... \n";
    }
}
