using UnityEngine;

/// <summary>
/// Rotates 2 degrees per second about the local z axis.
/// </summary>
public class RotateThis : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.transform.Rotate(Vector3.forward * Time.deltaTime * 2);
	}
}
