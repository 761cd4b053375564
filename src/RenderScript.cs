using UnityEngine;

public class RenderScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    public LayerMask whatIsPlayer;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any Inspector assignment; null if this object lacks a SpriteRenderer.
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        
    }
}
