/*
 * Turns pointer input on an on-screen joystick into a direction in the static jPos for other code
 * to read. The press or drag offset from pointerStartPos, the joystick's screen position through
 * UiCamera, places the knob, clamped to ballMaxDist. On release, jPos becomes zero and the knob
 * eases back to its start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystic : MonoBehaviour , IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private bool pointerDown;
    public GameObject joyBall;
    public RectTransform joyBallRt;
    public static Vector2 pointerStartPos;
    public static Vector2 ballStartPos;
    public static Vector2 jPos;
    public float ballMaxDist;
    public float ballReturnSpeed;
    Camera cam;

    private void Awake()
    {
        cam = GameObject.Find("UiCamera").GetComponent<Camera>();
        joyBallRt = joyBall.GetComponent<RectTransform>();
        ballStartPos = Vector2.zero;
        // This centre is cached here, so ResetStartPosition must be called whenever the joystick
        // moves on screen.
        pointerStartPos = cam.WorldToScreenPoint(gameObject.transform.position);

    }

    public void ResetStartPosition()
    {
       
        pointerStartPos = cam.WorldToScreenPoint(gameObject.transform.position);
    }

    void FixedUpdate()
    {
        if (!pointerDown)
        {
            jPos = Vector2.zero;
            joyBallRt.anchoredPosition = Vector2.Lerp(joyBallRt.anchoredPosition, ballStartPos, Time.deltaTime * ballReturnSpeed);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        pointerDown = true;
        jPos = eventData.position - pointerStartPos;
        // The raw offset is kept for the knob before normalizing. Example: offset (30,40) gives
        // jPos (0.6,0.8), and with ballMaxDist 25 the knob sits at (15,20).
        Vector2 clampPos = jPos;
        // Normalizing a zero offset leaves it at zero.
        jPos.Normalize();
        joyBallRt.anchoredPosition = Vector2.ClampMagnitude(clampPos, ballMaxDist);


    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;
        jPos = eventData.position - pointerStartPos;
        Vector2 clampPos = jPos;
        jPos.Normalize();
        joyBallRt.anchoredPosition = Vector2.ClampMagnitude(clampPos, ballMaxDist);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerDown = false;
    }
  
}
