/*
 * Scrolls this renderer's main texture by adding scrollSpeedX and scrollSpeedY per second to its
 * offset.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
    public float scrollSpeedX = 0.5f;
    public float scrollSpeedY = 0.5f;
    private Renderer rend;
    private float offsetX = 0;
    private float offsetY = 0;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void FixedUpdate()
    {
        this.offsetX += Time.deltaTime * scrollSpeedX;
        this.offsetY += Time.deltaTime * scrollSpeedY;
        // Renderer.material gives this renderer its own material copy, so other renderers using
        // that material don't scroll.
        rend.material.SetTextureOffset("_MainTex", new Vector2(this.offsetX, this.offsetY));
    }
}
