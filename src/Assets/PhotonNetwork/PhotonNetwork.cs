/*
 * Declares shared constants, enums and a prefab-pool interface that the networking layer and the
 * game scripts refer to; none of these types holds state or runs code. Several enums are backed by
 * byte and fix their numbers explicitly, so those numbers, not only the names, are what gets
 * compared or passed on.
 */
using UnityEngine;



public static class EncryptionDataParameters
{
    public const byte Mode=0;
    public const byte Secret1=1;
    public const byte Secret2=2;
}
public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full,
}
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication,
}
public interface IPunPrefabPool
{
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
    void Destroy(GameObject gameObject);
}
public enum EncryptionMode
{
    PayloadEncryption,
    /// <summary>
    /// The values jump from 0 to 10, so the two modes are 0 and 10, not 0 and 1.
    /// </summary>
    DatagramEncryption = 10,
}
public enum MatchmakingMode : byte
{
    FillRoom = 0,
    SerialMatching = 1,
    RandomMatching = 2,
}
public enum LobbyType : byte
{
    Default = 0,
    /// <summary>
    /// No member has the value 1.
    /// </summary>
    SqlLobby = 2,
    AsyncRandomLobby = 3,
}
internal enum JoinType
{
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom
}
public enum JoinMode : byte
{
    Default,
    CreateIfNotExists,
    JoinOrRejoin,
    RejoinOnly
}
public enum AuthModeOption
{
    Auth,
    AuthOnce,
    AuthOnceWss,
}
public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}
public enum OwnershipOption
{
    Fixed,
    Takeover,
    Request
}
public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All,
}
