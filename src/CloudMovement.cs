/*
 * Drifts a sprite back and forth between world x -2 and 3, reversing at each limit. It draws a new
 * speed every frame and forces the sprite's alpha to 0.5.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    private float leftLimit = -2f;  
    private float rightLimit = 3f; 
    private Vector2 direction = Vector2.right; 

    private SpriteRenderer spriteRenderer;
    private float speed;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>(); 
    }

    void velocidad()
    {
        // Update calls this every frame, so the speed jitters within 0.09 to 0.8 instead of
        // staying fixed for the cloud.
        speed = Random.Range(0.09f, 0.8f);
    }

    void Update()
    {
        velocidad();

        transform.Translate(direction * speed * Time.deltaTime);
        
        // The limits are checked after the move, so the cloud can pass a limit by up to one
        // frame's step before it turns.
        if (transform.position.x >= rightLimit)
        {
            direction = Vector2.left;
        }
        else if (transform.position.x <= leftLimit)
        {
            direction = Vector2.right; 
        }

        ChangeTransparency(0.5f);
    }
    
    void ChangeTransparency(float alpha)
    {
        Color newColor = spriteRenderer.color;
        newColor.a = alpha; 
        spriteRenderer.color = newColor;
    }
}
