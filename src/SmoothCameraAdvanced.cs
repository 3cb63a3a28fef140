/*
 * Keeps the camera over the target on the horizontal plane. Each frame it copies the target's x
 * and z while leaving its own height and rotation unchanged.
 */
using UnityEngine;

public class SmoothCameraAdvanced : MonoBehaviour
{

    public Transform target;
    public float distance = 15.0f;
    public float height = 5.0f;
    public float heightDamping = 3.0f;
    public float rotationDamping = 3.0f;


    private Vector3 cPos;
    private Vector3 cRot;

    public Transform Player;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        cPos = target.position;
        // Only the height is kept from the camera; the target's height is ignored.
        cPos.y = transform.position.y;
        transform.position = cPos;
    }


}
