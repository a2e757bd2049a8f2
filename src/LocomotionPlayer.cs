using UnityEngine;
[RequireComponent(typeof(Animator))]
public class LocomotionPlayer : MonoBehaviour {
    
    #region Fields

    protected Animator animator;

    private float speed;
    
    private float direction;

    private Locomotion locomotion;


    public NGUIJoystick joystick;

    private int walkRunId;


    #endregion

    #region UnityCallbacks

    void Start () {
        animator = GetComponent<Animator>();
        locomotion = new Locomotion(animator);   
        walkRunId = Animator.StringToHash("walkRun");
	}
	
	void Update () 
    {
        if (animator && Camera.main)
        {
            float horizontal = Input.GetAxis("Horizontal");
            float vertical = Input.GetAxis("Vertical");

            // Keyboard input wins. The joystick is read only when both keyboard axes are exactly
            // zero, and it must be assigned or this throws.
            if (horizontal == 0f && vertical == 0f)
            {
                horizontal = joystick.position.x;
                vertical = joystick.position.y;
            }

            //Calculate the parameters that are required for the locomotion blend tree
            Handle(transform, Camera.main.transform, ref speed, ref direction, horizontal, vertical);
            Move(horizontal, vertical);
        }
	}

    #endregion
    
    #region Methods

    /// <summary>
    /// Handles the player locomotion. Calculates the speed and the direction parameters 
    /// for the locomotion blend tree. This also rotates the player model deopending on
    /// the input.
    /// </summary>
    /// <param name="root">The player model root transform.</param>
    /// <param name="camera">The main camera transform.</param>
    /// <param name="speed">The player movement speed.</param>
    /// <param name="direction">The direction character is moving at.</param>
    /// <param name="horizontal">The horizontal input axes value.</param>
    /// <param name="vertical">The vertical input axes value.</param>
    public static void Handle(Transform root, Transform camera, ref float speed, ref float direction, float horizontal, float vertical)
    {
        Vector3 rootDirection = root.forward;

        Vector3 stickDirection = new Vector3(horizontal, 0, vertical);

        // Get camera rotation
        Vector3 CameraDirection = camera.forward;
        // Flattening keeps camera pitch out of the shift, so only yaw is applied.
        CameraDirection.y = 0.0f; // kill Y
        Quaternion referentialShift = Quaternion.FromToRotation(Vector3.forward, CameraDirection);

        // Convert joystick input in World space
        Vector3 moveDirection = referentialShift * stickDirection;

        Vector2 axis = new Vector2(horizontal, vertical);
        // Diagonal keyboard input has a magnitude of about 1.41, so it is clamped to 1.
        speed = Mathf.Clamp( axis.magnitude,0,1);
        // calculate direction and make sure to record -1 if it is the opposite direction to what it's facing
        if (speed > 0.01f)
        {
            Vector3 axisSign = Vector3.Cross(rootDirection, moveDirection);
            
            // Signed fraction of a half turn, in [-1, 1]. For example, facing forward with input
            // to the right gives 90/180 = 0.5, and the cross product's positive y keeps it
            // positive.
            direction = Vector3.Angle(rootDirection, moveDirection) / 180 * (axisSign.y < 0 ? -1 : 1);

            // The step is a fifth of the input per frame along the camera-relative move direction,
            // so full forward moves 0.2 units each frame.
            root.Translate(moveDirection/5, Space.World);
            // Multiplying back by 180 turns the whole angle in one frame, so the model faces the
            // move direction at once.
            root.Rotate(Vector3.up, direction * 180);

        }
        else
        {
            direction = 0;


        }
    }

    void Move(float horizontal, float vertical)
    {
        print("speed:" + speed);
        if (horizontal != 0 ||
            vertical != 0)
        {
            walkRunId = Animator.StringToHash("walkRun");

            animator.SetFloat(walkRunId, speed, 0, Time.deltaTime);
            animator.speed = 1;
        }
        else
        {
            print("12333");
            animator.SetFloat(walkRunId,-0.1f, 0, Time.deltaTime);
            animator.speed = 2;
        }

    }

    #endregion
}
