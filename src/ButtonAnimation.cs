/*
 * Grows a UI element from zero width to its designed width, then shrinks it to 95% while the
 * pointer is over it and restores it when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler 
{
    RectTransform rt;
    Vector2 startSize;
    public float percent;
    public static bool blocked;
    /// <summary>
    /// Static, so one hover sets 500 for every button; until then the grow-in runs at 1000 units
    /// per second, e.g. a 200-wide button opens in 0.2 s.
    /// </summary>
    public static float speed = 1000;
	// Use this for initialization
	void Awake () 
    {
        rt = gameObject.GetComponent<RectTransform>();
        startSize = rt.sizeDelta;
        rt.sizeDelta = new Vector2( 0f, startSize.y);
        percent = 1.0f;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (rt.sizeDelta.x != startSize.x * percent)
        {
            Vector2 target = new Vector2(startSize.x * percent, startSize.y);
            rt.sizeDelta = Vector2.MoveTowards(rt.sizeDelta, target, speed * Time.deltaTime);
        }

	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!blocked)
        {
            speed = 500f;
            percent = 0.95f;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!blocked)
        {
            speed = 500f;
            percent = 1.0f;
        }
    }
}
