using UnityEngine;

public class ChangePlayer: MonoBehaviour
{
    public GameObject characterToFollow; // Reference to the GameObject we want to follow. Define this in the Inspector.
    private Vector3 offset; // Position offset between the camera transform and the object transform.

    public Transform flecha;
    public GameObject flechaprefaps;

    
    ///////////////////////////////////////////////////
    
    // Define the min and max zoom you want for the camera and the zoomPower, which defines how fast we want that zooming to happen
    int minZoom = 4;
    int maxZoom = 10;
    int zoomPower = 12;
    
    bool changePlayerPressed = false;

    // Use this for initialization
    void Start()
    {
        Camera.main.orthographicSize = 6.0f; // Set how big you want the camera to be by default, this will be the default zoom
        offset = transform.position - characterToFollow.transform.position; // For us to not be in the cube, set an offset between us and the cube at the start of the scene so we don't start at the same spot. We still want to follow the cube obviously so we'll still use the cube's position to give us our camera new position
    }
    // Update is called once per frame
    void Update() { checkZoom(); disparar(); }
    
    void LateUpdate()
    {
        transform.position = characterToFollow.transform.position + offset; // Set our position at the same time to the one of the gameobject along with the offset
    }

    void checkZoom()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            changePlayerPressed = !changePlayerPressed;
            
        }

        if (changePlayerPressed)
        {
            // Here we use a property inside the Camera object we have just for our use as the camera is a Unity made class. It can be used to know what size the width is.
            Camera.main.orthographicSize += zoomPower * Time.deltaTime;      // We then add to it our zoom power variable to zoom out, and multiply it by Time.deltaTime to make it smooth
            if (Camera.main.orthographicSize > maxZoom)             // Make sure to clamp the width of the camera (using an if), to stop it zooming out too far
                Camera.main.orthographicSize = maxZoom;             // Set it to our max zoom that we set up so that we can't zoom out more than we want
        }
        if (!changePlayerPressed)
        {
            // Here we do almost the same in reverse to zoom back in
            Camera.main.orthographicSize -= zoomPower * Time.deltaTime;      
            if (Camera.main.orthographicSize < minZoom)              
                Camera.main.orthographicSize = minZoom;              // Set it to our min zoom that we set up so that we can't zoom in closer than our set variable
        }
    }
    
    // Spawns an arrow at the flecha transform when Fire1 is pressed
    void disparar(){

        if (Input.GetButtonDown ("Fire1")) {

            print("disparaste");

            Instantiate(flechaprefaps, flecha.position, flecha.rotation);
        }


    }
}
