/*
 * Makes an enemy chase the object tagged "Player". It walks toward it inside detectRadius, fights
 * with a looping sound inside minAbstand, and stands beyond detectRadius. The chase gets slower
 * through slower, which grows by decrementFollowSpeed each frame that slowerDistanze has to step
 * up toward the real distance.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class KIEnemy : MonoBehaviour
{

public float speedRotation = 2.0f;


public float detectRadius = 10.0f;
public float minAbstand = 1.5f;

public float moveSpeed = 0.9f;
public float decrementFollowSpeed = 0.1f;
float slowerAbstand = 2.0f;



private float slower;
private float slowerDistanze;

private Transform PlayerTarget;


public AudioSource myAudioObject;
public Animation AnimationObject;



Transform myTransform;
GameObject myObject;

void Awake()
{
    myTransform = transform;
    slowerDistanze = slowerAbstand;

    myAudioObject.GetComponent<AudioSource>().Play();
}


void Start()
{
    GameObject targetObject = GameObject.FindGameObjectWithTag("Player");

    PlayerTarget = targetObject.transform;
}

void Update()
{
    Vector3 distanzeVector = PlayerTarget.position - transform.position;

    // slowerDistanze moves one unit per frame toward the distance, adding or removing
    // decrementFollowSpeed at each step. Starting from 2 with the player 5.0 away, three frames
    // give slowerDistanze 5 and slower 0.3, so the move factor below becomes 0.6 instead of 0.9.
    if (distanzeVector.magnitude > slowerDistanze)
    {
        slowerDistanze++;
        slower += decrementFollowSpeed;
    }
    else if (distanzeVector.magnitude < slowerDistanze)
    {
        slowerDistanze--;
        slower -= decrementFollowSpeed;
    }



    // At exactly detectRadius neither branch runs, so the animation is left as it was.
    if (distanzeVector.magnitude < detectRadius && distanzeVector.magnitude > minAbstand)
    {
        AnimationObject.CrossFade("Walk");

        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(PlayerTarget.position - myTransform.position), speedRotation * Time.deltaTime);
        
        // Lerp moves a fraction of the remaining gap each frame, so the steps shrink as the enemy
        // closes in.
        myTransform.position =  Vector3.Lerp(myTransform.position, PlayerTarget.position, (moveSpeed - slower) * Time.deltaTime);
    }else if (distanzeVector.magnitude > detectRadius)
    {
        AnimationObject.CrossFade("Stand");
        slower = 0.0f;
        slowerDistanze = slowerAbstand;
    }

    // Any frame outside minAbstand stops the sound, including the one started in Awake.
    if(distanzeVector.magnitude < minAbstand)
    {
        if (!myAudioObject.isPlaying) myAudioObject.Play();
        AnimationObject.CrossFade("Fight");
        slower = 0.0f;
        slowerDistanze = slowerAbstand;
    }else if (myAudioObject.isPlaying) myAudioObject.Stop();

 
}
}
