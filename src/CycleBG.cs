/*
 * Scrolls this renderer's texture vertically by speed times elapsed time, making an endlessly
 * moving background.
 */
using UnityEngine;

public class CycleBG : MonoBehaviour
{    
    Renderer myRenderer;
    public float speed = 0.1f;

    void Start()
    {
        myRenderer = this.gameObject.GetComponent<Renderer>();
    }

    void Update()
    {
        myRenderer.material.mainTextureOffset = new Vector2(0f, Time.time * speed);
    }
}
