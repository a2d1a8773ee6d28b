/*
 * Keeps this object hovering above the player, opposite gravity, at a height driven by the camera
 * slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTopGizmo : MonoBehaviour {

    private Slider CameraSlider;
    private GameObject player;
    private Gravity gravity;
    public float adjust;
    public float speed;

	// Use this for initialization
	void Start ()
    {
        CameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();
        player = GameObject.FindGameObjectWithTag("Player");
        gravity = player.GetComponent<Gravity>();
	}

    void FixedUpdate()
    {
        // Set first because the position below offsets along transform.up.
        transform.up = -gravity.direction;

        // Height is slider value times 4, clamped to 6–9: 1 gives 6, 2 gives 8, 3 gives 9; the
        // unclamped lerp overshoots if deltaTime times speed exceeds 1.
        transform.localPosition = Vector3.LerpUnclamped(transform.localPosition,player.transform.localPosition + transform.up * Mathf.Clamp(CameraSlider.value * 4f,6f,9f), Time.deltaTime * speed);
    }
}
