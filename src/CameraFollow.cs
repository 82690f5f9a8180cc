/*
 * Each physics step eases the camera toward a point 6 units above and 12 units behind the target,
 * closing a fraction speed × step time of the gap.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject target;
    private Vector3 offset;
    public float speed;
    private Vector3 velo = Vector3.zero; 

    void Start()
    {
         offset = transform.position;
    }

    void FixedUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, target.transform.position + new Vector3(0,6,0) + (-12 * target.transform.forward), speed * Time.deltaTime);
    }
}
