/*
 * Moves this object through the path points in order at speed units per second, starting over at
 * the first point after the last.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour
{
    public Transform[] path;
    public int currentPoint = 0;
    public float speed = 1;
    public float reachDist = 1;

    void Start()
    {
    }

    void Update()
    {
        float dist = Vector3.Distance(path[currentPoint].position,transform.position);    
        transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].position, Time.deltaTime*speed);

        // Distance is measured before the move, so a point counts as reached if it was within
        // reachDist at the start of the frame.
        if (dist <= reachDist) currentPoint++;

        if (currentPoint >= path.Length) currentPoint = 0;
    }

    void OnDrawGizmos()
    {
        if(path.Length > 0)
        {
            for(int i=0; i < path.Length; i++)
            {
                // Null entries are skipped when drawing.
                if (path[i] != null) Gizmos.DrawSphere(path[i].position, reachDist);
            }
        }
    }
}
