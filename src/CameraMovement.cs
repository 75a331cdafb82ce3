/*
 * Follows Target's x and y each frame and keeps the camera's own z. The aim point is shifted
 * HaciaAdelante ahead on the side that the target's x scale faces, and the camera eases toward it.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public GameObject Target;

    private Vector3 TargetPos;
    public float HaciaAdelante; 
    public float Smoothing;

    void Update()
    {
        TargetPos = new Vector3(Target.transform.position.x, Target.transform.position.y, transform.position.z);
        // An x scale between 0 and 0.1 inclusive matches neither check and adds no lookahead.
        if(Target.transform.localScale.x > 0.1f)
        {
            TargetPos = new Vector3(TargetPos.x + HaciaAdelante,TargetPos.y, transform.position.z);
        }
        if (Target.transform.localScale.x < 0f)
        {
            TargetPos = new Vector3(TargetPos.x - HaciaAdelante, TargetPos.y, transform.position.z);
        }
        // Each frame covers the fraction Smoothing*deltaTime of the remaining gap. For example,
        // Smoothing 5 at 0.02 s closes 10% of the gap per frame.
        transform.position = Vector3.Lerp(transform.position,TargetPos, Smoothing * Time.deltaTime);
    }
}
