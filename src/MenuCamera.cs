using UnityEngine;

/// <summary>
/// Empty component whose Start and Update methods contain no code.
/// </summary>
public class MenuCamera : MonoBehaviour {
	
	void Start () {
	}

	void Update () {
	
	}
}
