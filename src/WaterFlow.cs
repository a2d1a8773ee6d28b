/*
 * Scrolls the main texture offset of this object's material by xSpeed and ySpeed per second. At
 * Awake it disables itself when the graphics setting is 1, which stops Update.
 */
using UnityEngine;

public class WaterFlow : MonoBehaviour
{

    Renderer tRenderer;
    public float xSpeed, ySpeed;

    private void Awake()
    {
        tRenderer = gameObject.GetComponent<Renderer>();
        if (GameSettings.Graphics == 1)
        {
            enabled = false;
        }
    }
    void Update()
    {

        Vector2 offset = new Vector2(tRenderer.material.GetTextureOffset("_MainTex").x + xSpeed * Time.deltaTime, tRenderer.material.GetTextureOffset("_MainTex").y + ySpeed * Time.deltaTime);
        tRenderer.material.SetTextureOffset("_MainTex", offset);
    }
}
