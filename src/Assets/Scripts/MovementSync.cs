/*
 * Synchronises a player's position, rotation and current animation name over Photon. The owner
 * writes them in OnPhotonSerializeView. Other clients store the received values and, in Update,
 * ease toward them and play the named clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementSync : Photon.MonoBehaviour, IPunObservable {

    private string AnimClip;
    private Text TextObject;

    public float smoothingDelay = 5;
	// Use this for initialization
	public void Awake () {
        TextObject = GameObject.Find("InfoBox").GetComponent<Text>();

        if(photonView == null || photonView.observed != this)
        {
            TextObject.text += this + " is not observed \n";
        }
        if (!photonView.isMine)
        {
            TextObject.text += "Player spawned \n";
        }
    }
    private string infoTxt;

    private Vector3 correctPlayerPos = Vector3.zero; //neue position
    private Quaternion correctPlayerRot = Quaternion.identity; //neue rotation

    //kümmert sich darum, wie sich Spieler mitteilt
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)    //Sendet Daten
    {
        if (stream.isWriting) //das ist man selbst
        {
            // These are read back below in the same order and with matching casts; changing only
            // one side breaks the casts.
            stream.SendNext(gameObject.transform.position);
            stream.SendNext(gameObject.transform.rotation);
            stream.SendNext(GetComponent<ChampScript>().getPlayedAnim);
        }
        else
        {
            //an alle gesendet
            correctPlayerPos = (Vector3)stream.ReceiveNext();
            correctPlayerRot = (Quaternion)stream.ReceiveNext();
            // Until the first values arrive, AnimClip is null and correctPlayerPos is the origin,
            // so a remote copy first drifts toward (0,0,0).
            AnimClip = (string)stream.ReceiveNext();
        }


        // Assigning with = replaces everything the info box held, including lines added in Awake.
        TextObject.text = "OwnerID: " + info.photonView.ownerId + "\n";
        TextObject.text += "UserID: " + info.photonView.owner.userId + "\n";

    }
    private void Update()
    {
        if (!photonView.isMine)
        {
            // With smoothingDelay 5 at 60 fps, each frame closes about 8% of the remaining gap.
            transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * smoothingDelay);
            transform.rotation = Quaternion.Lerp(transform.rotation, correctPlayerRot, Time.deltaTime * smoothingDelay);

            //Andere spieler werden abgespielt
            GetComponentInChildren<Animation>().Play(AnimClip);
        }
    }
}
