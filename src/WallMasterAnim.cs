using UnityEngine;

/// <summary>
/// Chooses the hand's flip from the wall it came from, then cycles through its sprites.
/// </summary>
public class WallMasterAnim : MonoBehaviour
{
    public Sprite[] my_sprite;
    private string horizontalDirection;
    private string verticalDirection;

    private WallMasterController controller;

    private string selfDirection;

    private SpriteRenderer spriteRenderer;


    void Start()
    {
        controller = FindObjectOfType<WallMasterController>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Reads the controller's direction at spawn, which is set right after Instantiate.
        selfDirection = controller.curWallmasterDir;
        GetDirections();
        SetSprite();
        //Instantiate at the handled in controller but each object has ITS OWN LOCATION, SO: initialize what it should look at its first appearance
        //base on this info, get left/ right, get up / down

    }

    void Update()
    {
        if (my_sprite.Length > 0) // Ensure there are sprites assigned
        {
            // Calculate the index based on time to cycle through sprites
            // The '5' here represents a speed factor, adjust as needed
            int index = Mathf.FloorToInt(Time.time * 5) % my_sprite.Length;
            spriteRenderer.sprite = my_sprite[index];
        }
    }

    void GetDirections () // Alter the direction to simulate 4 other scenarios 
    {
        if ((selfDirection == "left") || (selfDirection == "right")) // horizontal walls: left or right
        {
            if (selfDirection == "left")
            {
                horizontalDirection = "right";
            }
            else
            {
                horizontalDirection = "left";
            }

            // 38 and 72 split the room; the hand faces toward its middle.
            if (transform.position.y < 38)
            {
                verticalDirection = "up";
            }
            else 
            {
                verticalDirection = "down";
            }
        }
        else // vertical walls: up or down
        {
            if (selfDirection == "up")
            {
                verticalDirection = "down";
            }
            else
            {
                verticalDirection = "up";
            }

            if (transform.position.x < 72)
            {
                horizontalDirection = "right";
            }
            else 
            {
                horizontalDirection = "left";
            }
        }
    }
    void SetSprite()
    {
        if (horizontalDirection == "left") 
        {
            if(verticalDirection == "up"){
                spriteRenderer.flipX = true;
                spriteRenderer.flipY = false;
            }
            else
            {
                spriteRenderer.flipX = true;
                spriteRenderer.flipY = true;
            }
        
        }
        else // horizontalDirection == "right"
        {
            if(verticalDirection == "up")
            {
                spriteRenderer.flipX = false;
                spriteRenderer.flipY = false;
            }
            else
            {
                spriteRenderer.flipX = false;
                spriteRenderer.flipY = true;
            }
        }
    }
}
