/*
 * Exposes a public target GameObject field to be assigned in the inspector.
 */
using UnityEngine;

public class DirectionObject : MonoBehaviour
{
    public GameObject target;

    private void FixedUpdate()
    {
    }
}
