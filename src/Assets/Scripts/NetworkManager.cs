/*
 * Keeps one persistent instance that connects to Photon on Start and reports progress in the
 * "InfoBox" text. createRoom joins the room named roomName, or creates it with up to six visible
 * places, and then loads the "TestRoom" scene. The Photon callbacks here only append status lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkManager : MonoBehaviour
{

    public static NetworkManager instance = null;
    private Text infoBox;
    public string roomName = "DALNOBEX";


    void Awake()
    {
        //Destory Doubled
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject.transform); //will not destoried
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        infoBox = GameObject.Find("InfoBox").GetComponent<Text>();
    }



    void Start()
    {
        infoBox.text = "Starting NetworkManager \n";
        // The string is the game version passed to Photon. The state printed next is the one right
        // after the call starts, before any connection callback.
        PhotonNetwork.ConnectUsingSettings("V 1.0");
        infoBox.text += "ConnectionState: " + PhotonNetwork.connectionState.ToString() + "\n";
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnJoinedLobby()
    {
        infoBox.text += "You joined the lobby \n";
    }

    void OnPhotonJoinRoomFailed()
    {
        infoBox.text += "Can't join the room \n";
    }

    void OnJoinedRoom() //Now in SpawnManager
    {
    }

    void OnCreateRoom()
    {
        infoBox.text += "Created room: DALNOBEX  \n";
    }

    //Create the multiplayer room
    public void createRoom()
    {
        infoBox.text += "Createing room... \n";
        RoomOptions myRoomOptions = new RoomOptions() { IsVisible = true, MaxPlayers = 6 };
        // The scene loads as soon as this returns true, before OnJoinedRoom or
        // OnPhotonJoinRoomFailed is called.
        if (PhotonNetwork.JoinOrCreateRoom(roomName, myRoomOptions, TypedLobby.Default))
        {
            infoBox.text += "Room created. \n";
            Application.LoadLevel("TestRoom");
        }
        else
        {
            infoBox.text += "Can't create. Room always exist. \n";
        }
    }



}
