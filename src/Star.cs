/*
 * Shrinks this star to zero scale each time it is enabled, then after waitTime seconds plays the
 * Star clip on the parent's Animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star : MonoBehaviour
{
    Animation anim;
    RectTransform rt;

    public float waitTime;

    private void Awake()
    {
        // The parent must have an Animation component that holds a clip named Star.
        anim = gameObject.transform.parent.GetComponent<Animation>();
        rt = gameObject.GetComponent<RectTransform>();


    }

    private void OnEnable()
    {
        rt.localScale = Vector3.zero;
        StopCoroutine(StarAnim());
        StartCoroutine(StarAnim());

    }

    IEnumerator StarAnim()
    {

        yield return new WaitForSeconds(waitTime);
        anim.Play("Star");
    }
}
