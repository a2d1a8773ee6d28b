/*
 * Slides a UI element from targetPos back to its original layout position, easing a little each
 * frame. Start records that position and then jumps the element to targetPos. Later enables
 * restart the slide. The first OnEnable runs before Start and does nothing.
 */
using UnityEngine;

public class SlideTo : MonoBehaviour
{
    RectTransform rt;
    public Vector3 targetPos;
    public float speed;
    private Vector3 startPos;
    bool canAnimateAgain;
    // Use this for initialization
    void Awake()
    {
        rt = gameObject.GetComponent<RectTransform>();
    }

    void Start()
    {
        startPos = rt.localPosition;
        rt.localPosition = targetPos;
        canAnimateAgain = true;
    }

    void OnEnable()
    {
        if (canAnimateAgain)
        {
            rt.localPosition = targetPos;
        }

    }

    // Update is called once per frame
    void Update()
    {

        rt.localPosition = Vector3.Lerp(rt.localPosition, startPos, Time.deltaTime * speed);
    }
}
