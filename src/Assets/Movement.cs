/*
 * Moves the player horizontally with input by adding force each physics step, clamps its speed and
 * swaps between falling and tilted sprites. It stays still and free of gravity until StartGame is
 * called.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Rigidbody2D rb2D;

    public float maxSpeed;

    public float moveSpeed;

    float moveInput;

    public SpriteRenderer bodybagTilted;

    public SpriteRenderer bodybagfalling;

    bool isStarted;
    // Start is called before the first frame update
    void Start()
    {
        moveSpeed = 0;
        rb2D.gravityScale = 0f;
        bodybagTilted.enabled = false;
        bodybagfalling.enabled = false;
    }

    public void StartGame(){
        moveSpeed = 100;
        rb2D.gravityScale = 0.4f;
        isStarted = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Caps speed in any direction at maxSpeed; a velocity of (3,4) with maxSpeed 2.5 becomes
        // (1.5,2).
        rb2D.velocity = Vector3.ClampMagnitude(rb2D.velocity, maxSpeed);
        moveInput = Input.GetAxis("Horizontal");

        if(isStarted)
        {
            if(Input.GetKey("a"))
            {
                bodybagfalling.enabled = false;
                // One tilted sprite serves both keys: unflipped for A, flipped on X for D.
                bodybagTilted.flipX = false;
                bodybagTilted.enabled = true;
            }else if(Input.GetKey("d"))
            {
                bodybagfalling.enabled = false;
                bodybagTilted.flipX = true;
                bodybagTilted.enabled = true;
            }else{
                bodybagTilted.enabled = false;
                bodybagfalling.enabled = true;
            }
        }
    }

    void FixedUpdate(){
        // moveInput is read in Update and applied here; inside FixedUpdate, Time.deltaTime returns
        // the fixed timestep.
        rb2D.AddForce(new Vector2(moveInput * moveSpeed * Time.deltaTime, 0));
    }
}
