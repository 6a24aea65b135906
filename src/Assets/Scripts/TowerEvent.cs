/*
 * Starts a looping particle effect when any collider enters the trigger and aims FireBall at that
 * collider; leaving the trigger stops the effect.
 */
using UnityEngine;

public class TowerEvent : MonoBehaviour
{
public ParticleSystem ps;
bool IS_COLLISION;

public float rayAbstand = 5.0f;

public Transform FireBall;

Transform PLAYER;
// Use this for initialization
void Start()
{}

// Update is called once per frame
void Update()
{
    // ps.time is the position in the current loop, so aiming happens only during the first 0.1 s
    // of each cycle.
    if (IS_COLLISION && ps.time < 0.1f)
    {
        FireBall.LookAt(PLAYER);
    }

}

void OnTriggerEnter(Collider other)
{
    ps.loop = true;
    ps.Play();

    PLAYER = other.gameObject.transform;
    IS_COLLISION = true;
}

void OnTriggerExit(Collider other)
{
    ps.loop = false;
    ps.Stop();
    IS_COLLISION = false;
}
}
