/*
 * Returns this object to its Awake world position each time it is enabled.
 */
using UnityEngine;

public class carUIPhysics : MonoBehaviour
{
    private Vector3 initPos;

    private void Awake()
    {
        initPos = transform.position;
    }

    private void OnEnable()
    {
        transform.position = initPos;
    }
}
