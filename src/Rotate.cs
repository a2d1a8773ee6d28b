using UnityEngine;

/// <summary>
/// Turns the object by the fixed per-axis amounts on each physics step; it disables itself at
/// startup when GameSettings.Graphics is 1.
/// </summary>
public class Rotate : MonoBehaviour {

    public float xSpeed, ySpeed, zSpeed;

    private void Awake()
    {
        if (GameSettings.Graphics == 1)
        {
            this.enabled = false;
        }
    }

    void FixedUpdate () {
        gameObject.transform.Rotate(new Vector3(xSpeed, ySpeed, zSpeed));
    }
}
