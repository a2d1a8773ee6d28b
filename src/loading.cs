using UnityEngine;

/// <summary>
/// Turns its own object off on the first frame it updates after each enable.
/// </summary>
public class loading : MonoBehaviour {

	void Update () {


        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
	}
}
