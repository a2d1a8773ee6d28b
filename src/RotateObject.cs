using UnityEngine;

public class RotateObject : MonoBehaviour {

    public float speed;

    // Update is called once per frame
    void Update () {

        // Rotates about the negative X axis at speed degrees per second.
        gameObject.transform.Rotate(Vector3.left * speed * Time.deltaTime);
	}
}
