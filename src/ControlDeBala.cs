using UnityEngine;

public class ControlDeBala : MonoBehaviour {
    private Rigidbody2D bulletRb;
    private GameObject jugador;
    private Transform transformacion;

    //velocidad y duracion de la bala 
    public float bulletSpeed;
    public float bulletLife;
    private Animator anim;
    //movimiento bala
    private Vector2 mov;
    //velocidad bala 
    private float speed = 1f; 
    

    private float x = 0f;


    private void Awake() {
        bulletRb = GetComponent<Rigidbody2D>();

    }

    // Start is called before the first frame update
    void Start()
    {   
        anim = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    private void Update() {

        // The horizontal speed grows by 0.5 every rendered frame, so it depends on frame rate:
        // after 60 frames it is 30.
        x += 0.5f;

        // The vertical part keeps the body's current velocity.
        mov = new Vector2(x, bulletRb.velocity.y);

    }
    private void FixedUpdate(){
        // Time.deltaTime returns the fixed step inside FixedUpdate.
        bulletRb.MovePosition(bulletRb.position + mov * speed * Time.deltaTime);
    }
    private void OnCollisionEnter2D(Collision2D collision){
        
        // Anything not tagged Player breaks the bullet, which is removed one second later.
        if (collision.gameObject.tag != "Player"){
            anim.SetBool("destroy", true);
            
            Destroy(this.gameObject, 1f);

        }
    }
    
}
