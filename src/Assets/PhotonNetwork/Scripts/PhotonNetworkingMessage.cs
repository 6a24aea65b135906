/*
 * Defines the callback a component implements to write or read its state on a PhotonStream.
 */
using UnityEngine;

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
