/*
 * Moves a first-person character: the mouse turns and tilts it, movement keys walk it relative to
 * its facing, gravity pulls it down, and holding E sets Repairing.Now. Start fetches the
 * CharacterController and Repairing it relies on.
 */
using UnityEngine;

public class Controllable : MonoBehaviour
{
    public float speed = 6f;
    public float jumpSpeed = 8f;
    public float gravity = 20f;
    private CharacterController characterController;
    private Vector3 moveDirection = Vector3.zero;
    public float sensitivity = 15f;
    public float minimumY = -60F;
    public float maximumY = 60F;
    /// <summary>
    /// Pitch is stored here because localEulerAngles.x wraps into 0 to 360 and would defeat the
    /// clamp.
    /// </summary>
    private float rotationY;
    private Repairing repairing;

    void Start()
    {
        this.characterController = this.GetComponent<CharacterController>();
        this.repairing = this.GetComponent<Repairing>();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontalRotation = this.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivity;
        this.rotationY += Input.GetAxis("Mouse Y") * sensitivity;
        this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
        this.transform.localEulerAngles = new Vector3(-this.rotationY, horizontalRotation, 0);

        if (characterController.isGrounded)
        {
            this.moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

            Quaternion projectionRotation = Quaternion
                .LookRotation(Vector3.Normalize(new Vector3(this.transform.forward.x, 0, this.transform.forward.z)), Vector3.up);
            moveDirection = projectionRotation * this.moveDirection;

            moveDirection = Vector3.Normalize(this.moveDirection) * this.speed;
        }

        // Downward speed builds up each airborne frame and resets when grounded input rebuilds
        // moveDirection with y at 0.
        moveDirection.y -= this.gravity * Time.deltaTime;
        this.characterController.Move(this.moveDirection * Time.deltaTime);
        this.repairing.Now = Input.GetKey("e");
    }
}
