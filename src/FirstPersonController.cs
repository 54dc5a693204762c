/*
 * Drives the player every frame. Movement turns look, walk, jump and crouch input into a
 * CharacterController move, then Interaction raycasts from the camera to set the hover prompt and
 * either uses an object or picks it up. Carried objects hang from the SpringJoint on holdPoint:
 * Grapple attaches them and Ungrapple releases them, while heldObject and each Pickupable's
 * pickedUp flag must stay in step. Escape loads the menu even during the ending, and endGame, set
 * by EndGameTrigger, halts everything else.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(CharacterController))]
public class FirstPersonController : MonoBehaviour {

    public Text interactText;
    public LayerMask playerMask;
    public Transform holdPoint;
    public AudioClip landingSound;
    public Transform roomThreeHands;

    private Transform camera;
    private CharacterController cc;
    /// <summary>
    /// Local-space velocity: x and z are rebuilt from input each frame, while y carries gravity and
    /// jumps across frames.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private Transform heldObject = null;
    private float jumpVel = 3f;
    private float mouseSensitivity = 2.5f;
    private float movementSpeed = 3f;
    private float yVel;
    private float lookRange = 80f;
    private float verticalLook = 0f;
    private float interactionDistance = 3f;
    private float standHeight = 1.75f;
    private float crouchHeight = .75f;
    /// <summary>
    /// Lerp rate per second; at 60 fps each frame closes about a sixth of the gap to the target
    /// height.
    /// </summary>
    private float crouchSpeed = 10f;
    private bool crouching = false;
    private float currentHeight;
    private bool wasGrounded = false;
    private bool hasJumped = false;
    private bool triggeredRoomThree = false;
    private bool pickedUpThisFrame = false;
    public bool endGame = false;
    // Use this for initialization
    void Start () {
        cc = GetComponent<CharacterController>();
        camera = Camera.main.transform;
        currentHeight = standHeight;
	}
	
	// Update is called once per frame
	void Update () {
        // Checked before the endGame return so the menu stays reachable.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneManager.LoadScene("Menu");
        }
       
        if (endGame) {
            return;
        }
        
        // Cleared each frame so the prompt disappears when the ray hits nothing interactable.
        interactText.text = string.Empty;
        pickedUpThisFrame = false;
        Movement();
        Interaction();
        // A click that Interaction did not consume drops the held object; pickedUpThisFrame keeps
        // a fresh pickup from being dropped by the same click.
        if (Input.GetButtonDown("Click") && heldObject && !pickedUpThisFrame)
        {
            heldObject.GetComponentInChildren<Pickupable>().pickedUp = false;
            Ungrapple();
        }
    }

    void Grapple(Transform obj)
    {
        heldObject = obj;
        Rigidbody rb = heldObject.GetComponent<Rigidbody>();
        rb.drag = 3.6f;
        if (heldObject.GetComponentInChildren<Pickupable>().freezeRotation)
        {
            rb.constraints = RigidbodyConstraints.FreezeRotation;
        }
        holdPoint.GetComponent<SpringJoint>().connectedBody = rb;
        print(holdPoint.GetComponent<SpringJoint>().connectedBody.name);
        return;
    }
    void Ungrapple()
    {
        if (!heldObject)
        {
            return;
        }
        Rigidbody rb = heldObject.GetComponentInChildren<Rigidbody>();
        // Resets to zero drag and no constraints, whatever the body had before pickup.
        rb.drag = 0f;
        rb.constraints = RigidbodyConstraints.None;
        holdPoint.GetComponent<SpringJoint>().connectedBody = null;
        heldObject = null;
    }

    void Interaction()
    {
        RaycastHit objectHit;
        // Only colliders on playerMask within 3 units of the camera count.
        if (Physics.Raycast(new Ray(camera.position, camera.forward), out objectHit, interactionDistance, playerMask))
        {
            Transform obj = objectHit.transform;
            InteractableObject interact = obj.GetComponent<InteractableObject>();
            if (interact) {
                interactText.text = interact.HoverText();
                // Looking at the screwdriver activates roomThreeHands once.
                if (obj.GetComponent<Screwdriver>() && !triggeredRoomThree) {
                    triggeredRoomThree = true;
                    roomThreeHands.gameObject.SetActive(true);
                }
                Pickupable pick = obj.GetComponentInChildren<Pickupable>();
                // Pickupable objects toggle carrying on click and never get Use; other
                // interactables get Use.
                if (pick != null)
                {
                    if(Input.GetButtonDown("Click"))
                    {
                        if (pick.pickedUp)
                        {
                            pick.pickedUp = false;
                            Ungrapple();
                        }
                        else
                        {
                            if (heldObject) heldObject.GetComponentInChildren<Pickupable>().pickedUp = false;
                            Ungrapple();
                            pick.pickedUp = true;
                            Grapple(pick.transform);
                            pickedUpThisFrame = true;
                        }
                    }
                }
                else
                {
                    if (Input.GetButtonDown("Click"))
                    {
                        interact.Use();
                    }
                }
            }
        }
    }

    void Movement() {
        velocity.z = Input.GetAxis("Vertical") * movementSpeed;
        velocity.x = Input.GetAxis("Horizontal") * movementSpeed;
        // Subtracting makes moving the mouse up tilt the view up; pitch is then clamped to plus or
        // minus 80 degrees.
        verticalLook -= Input.GetAxis("Mouse Y") * mouseSensitivity;
        verticalLook = Mathf.Clamp(verticalLook, -lookRange, lookRange);
        if (cc.isGrounded)
        {
            // A small downward speed keeps the controller touching the ground so isGrounded stays
            // true next frame.
            velocity.y = -1f;
            if (Input.GetButtonDown("Jump"))
            {
                velocity.y = jumpVel;
                hasJumped = true;
            }
        }
        else
            velocity.y += Physics.gravity.y * Time.deltaTime;

        // A ray up from the center, half the height plus 0.1 (0.975 when standing), detects a
        // ceiling and cancels upward speed.
        if (Physics.Raycast(new Ray(transform.position, transform.up), cc.height / 2f + 0.1f, playerMask))
        {
            velocity.y = -1f;
        }

        // Only horizontal speed is clamped: diagonal input of 3 and 3 (about 4.24) becomes 3, and
        // falling speed is left as it is.
        yVel = velocity.y;
        velocity.y = 0f;
        velocity = Vector3.ClampMagnitude(velocity, movementSpeed);
        if (crouching)
        {
            velocity = velocity * .5f;
        }
        velocity.y = yVel;
        if (Input.GetButtonDown("Crouch"))
        {
            Vector3 start = transform.position + new Vector3(0f, -cc.height / 2f + 0.1f, 0f);
            Vector3 dir = transform.up;
            // canStand is true when the standHeight ray from near the feet hits nothing above.
            bool canStand = !Physics.Raycast(new Ray(start, dir), standHeight, playerMask);
            // When crouched with nothing overhead, a grounded player gets an upward speed of 3
            // while standing; in every other case a vertical speed under 2 becomes -2.
            if (crouching && canStand)
            {
                if (cc.isGrounded)
                {
                    velocity.y = 3f;
                }
            }
            else
            {
                if (velocity.y < 2f)
                {
                    velocity.y = -2f;
                }
            }
            // Crouching always starts, but standing up happens only when canStand is true, so the
            // player stays crouched under a low ceiling.
            if (!crouching || (crouching && canStand))
            {
                crouching = !crouching;
            }
        }

        if (crouching)
        {
            currentHeight = Mathf.Lerp(currentHeight, crouchHeight, crouchSpeed * Time.deltaTime);
        }
        else
        {
            currentHeight = Mathf.Lerp(currentHeight, standHeight, crouchSpeed * Time.deltaTime);
        }
        cc.height = currentHeight;
        // The camera sits at 80% of half the capsule height above its center, 0.7 standing and 0.3
        // crouched.
        camera.localPosition = new Vector3(0f, cc.height / 2f * .8f, 0f);

        transform.Rotate(new Vector3(0f, Input.GetAxis("Mouse X") * mouseSensitivity, 0f));
        camera.localRotation = Quaternion.Euler(new Vector3(verticalLook, 0f, 0f));

        // Local velocity is rotated into world space by the body's yaw before moving.
        cc.Move(transform.rotation * velocity * Time.deltaTime);

        if (!wasGrounded && cc.isGrounded)
        {
            if (velocity.y < -3.5f || hasJumped)
            {
                if (hasJumped)
                {
                    hasJumped = false;
                }
            }
        }
        wasGrounded = cc.isGrounded;
    }
}
