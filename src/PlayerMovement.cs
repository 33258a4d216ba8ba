using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    //Characters gameObject array. This one is used for changing the control of them while playing
    GameObject[] characters;


    public bool isPlaying = false;

    float maxSpeed = 5f;
    float speed = 4f;
    float jumpPower = 4f;
    float stairsPower = 1.2f;
    bool grounded;
    bool isJumping;
    bool canJump;
    Rigidbody2D rb2d;
    int direction = 2;
    Animator anim;
    bool isTouchingStairs;
    Collider2D coll;
    
    Vector2 mov;

    private float jumpVelocity;


    void Start()
    {
        characters = GameObject.FindGameObjectsWithTag("Player");

        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        rb2d.freezeRotation = true;
        canJump = true;
        isJumping = false;
        isTouchingStairs = false;
        coll = GetComponent<Collider2D>();
    }

    void Update()
    {
        // We check if the player is being using, so multiple players can't use at the same time.
        if (isPlaying)
        {
            if(Input.GetKeyDown (KeyCode.Space)) 
            {
                if (!isJumping && canJump)
                {
                    canJump = false;
                    isJumping = true;
                }


            }
            // Horizontal movement of the player
            mov = new Vector2(Input.GetAxisRaw("Horizontal"), rb2d.velocity.y);

        }

    }

    void Acciones(){
    }

    void FixedUpdate()
    {
        // FixedUpdate is necesary for your player to be moved.
        if (isPlaying)
        {
            checkAnimations();
            walking();
        }
    }

    // Method that handles movement of the player depending of the direction specified
    void walking()
    {
        if (mov != Vector2.zero)
        {
            rb2d.MovePosition(rb2d.position + mov * speed * Time.deltaTime);
            anim.SetBool("walking", true);
        }
        else
        {
            anim.SetBool("walking", false);
        }

        if (isJumping)
        {
            
            rb2d.velocity = (new Vector2(0f, jumpPower));
            isJumping = false;
        }
        
        

        if (isTouchingStairs)
        {
            mov = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            rb2d.MovePosition(rb2d.position + mov * speed * Time.deltaTime);
            
        }
    }

    void checkAnimations()
    {
        anim.SetFloat("movx", mov.x);
        
    }

    void OnMouseDown()
    {
        foreach (var item in characters)
        {
            PlayerMovement p = item.GetComponent<PlayerMovement>(); 
            p.isPlaying = false;
        } 

        isPlaying = true;
        ChangePlayer change = Camera.main.GetComponent<ChangePlayer>();
        change.characterToFollow = this.gameObject; 
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Floor")
        {
            canJump = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(isPlaying){
            if(other.gameObject.tag == "Stairs"){
                isTouchingStairs = false;
                coll.attachedRigidbody.gravityScale = 1;
                
                canJump = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(isPlaying){
            if(other.gameObject.tag == "Stairs"){
                print("Trigger");
                isTouchingStairs = true;
                coll.attachedRigidbody.gravityScale = 0;
                
                canJump = false; 
            } 
        }
    }

    
}
