/*
 * Each time this UI Image is enabled it becomes fully transparent, and every frame it eases toward
 * white by a fraction set by speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BehindPlanetOne : MonoBehaviour
{
    Image img;
    public float speed;
    // Use this for initialization
    void Awake()
    {
        img = gameObject.GetComponent<Image>();


    }

    private void OnEnable()
    {
        img.color = Color.clear;

    }
    void Update()
    {
        img.color = Color.Lerp(img.color, Color.white, Time.deltaTime * speed);
    }
}
