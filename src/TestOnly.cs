/*
 * Stripped-down bike physics. Every FixedUpdate drives the back wheel, damps and levels the bike
 * while airborne, applies a jump once Update has flagged a key press and the back wheel is
 * grounded, then steps the camera.
 */
using UnityEngine;

public class TestOnly : MonoBehaviour {

    public WheelCollider backWheel;
    public WheelCollider frontWheel;
    Rigidbody bikeRigidBody;
    CameraControler camScript;
    [Space]
    public float MovingSpeed = 6f;
    public float jumpSpeed = 8f;
    public float gravity = 20f;
    bool canJump;
    [Space]
    public float onAirAngularDrag = 10f;
    [Space]
    public Transform bikeMeshTrans;
    [Space]
    public float onAirRotationSlerpSpeed = 20f;
    // Use this for initialization
    void Start ()
    {
        bikeRigidBody = GetComponent<Rigidbody>();
        camScript = FindObjectOfType<CameraControler>();
        camScript.target = transform;
    }

    // Update is called once per frame
    void Update ()
    {

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W)) 
        {
            canJump = true;
        }
        float perlinVal = Mathf.PerlinNoise(0, Time.timeSinceLevelLoad).Remap(0, 1, -1, 1);
        bikeMeshTrans.localEulerAngles = new Vector3(perlinVal * 20, 0, 0);
    }

    void FixedUpdate() 
    {
        backWheel.motorTorque = 1000 * MovingSpeed;

        FixAngularDrag();


        if (canJump && backWheel.isGrounded)
        {
            canJump = false;

            // Acceleration mode ignores mass. The push goes up and forward with twice as much up
            // as forward, (8, 16, 0) at jumpSpeed 8, and it lasts one physics step.
            bikeRigidBody.AddForce(new Vector3(1,2,0) * jumpSpeed , ForceMode.Acceleration);

            // FixAngularDrag runs before this in each step, so the raised drag lasts only until
            // the next step resets it to 10 in the air or 0.01 on the ground.
            bikeRigidBody.angularDrag = onAirAngularDrag * 10;
        }

        camScript.LateUpdate();
    }

    void FixAngularDrag()
    {
        if (!backWheel.isGrounded && !frontWheel.isGrounded)
        {
            bikeRigidBody.angularDrag = onAirAngularDrag;
            bikeRigidBody.rotation = Quaternion.Slerp(bikeRigidBody.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * onAirRotationSlerpSpeed);
        }
        else
        {
            bikeRigidBody.angularDrag = 0.01f;
        }
    }
}
