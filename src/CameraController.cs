/*
 * Moves an orthographic camera around a map with Rigidbody forces from the arrow or WASD keys,
 * keeping the view inside the sprite of the MapBG object. Start works out the bounds once from the
 * view's half-size and the sprite's size. Each Update first snaps back any overshoot and stops
 * motion on that axis, then adds force for held keys.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public float speed = 1.0f;
    private Rigidbody rigid;
    private Camera self;
    float rightBound;
    float leftBound;
    float topBound;
    float bottomBound;
    SpriteRenderer mapRenderer;

    void Start()
    {

        rigid = GetComponent<Rigidbody>();
        self = GetComponent<Camera>();

        var vertSize = self.orthographicSize;
        // Half-width from half-height and screen ratio: orthographic size 5 on a 1920x1080 screen
        // gives about 8.89.
        var horzSize = vertSize * Screen.width / Screen.height;

        mapRenderer = GameObject.Find("MapBG").GetComponentInChildren<SpriteRenderer>();

        
        // The bounds keep the view's edges inside a map of the sprite's size centred on the world
        // origin: a map 40 wide with half-width 8.89 lets the centre range from -11.11 to 11.11.
        leftBound = horzSize - mapRenderer.sprite.bounds.size.x / 2;
        rightBound = mapRenderer.sprite.bounds.size.x / 2 - horzSize;

        bottomBound = vertSize - mapRenderer.sprite.bounds.size.y / 2;
        topBound = mapRenderer.sprite.bounds.size.y / 2 - vertSize;

    }

    void Update()
    {
        
        // Clamping runs before input, so a frame that starts past a bound ends on it with that
        // axis's velocity zeroed.
        if (transform.position.x >= rightBound)
        {
            transform.position = new Vector3(rightBound, transform.position.y, transform.position.z);
            rigid.velocity = new Vector3(0, rigid.velocity.y, rigid.velocity.z);
        }
        if (transform.position.x <= leftBound)
        {
            transform.position = new Vector3(leftBound, transform.position.y, transform.position.z);
            rigid.velocity = new Vector3(0, rigid.velocity.y, rigid.velocity.z);
        }
        if (transform.position.y >= topBound)
        {
            transform.position = new Vector3(transform.position.x, topBound, transform.position.z);
            rigid.velocity = new Vector3(rigid.velocity.x, 0, rigid.velocity.z);
        }
        if (transform.position.y <= bottomBound)
        {
            transform.position = new Vector3(transform.position.x, bottomBound, transform.position.z);
            rigid.velocity = new Vector3(rigid.velocity.x, 0, rigid.velocity.z);
        }
        

        //x axis
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))  {
            // Force is applied only while inside the bound, so holding a key at the edge adds
            // nothing.
            if (transform.position.x < rightBound)
            {
                rigid.AddForce(new Vector3(speed, 0, 0));
            }
        }
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            if (transform.position.x > leftBound)
            {
                rigid.AddForce(new Vector3(-speed, 0, 0));
            }
        }

        //y axis
        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            if (transform.position.y > bottomBound)
            {
                rigid.AddForce(new Vector3(0, -speed, 0));
            }
        }
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) 
        {
            if (transform.position.y < topBound)
            {
                rigid.AddForce(new Vector3(0, speed, 0));
            }
        }
    }
}
