/*
 * Controls the bike rider through a state machine. The player stays idle until game start sets
 * waitForTap, any key then makes it alive, and falling below deathHeight makes it dead. The dead
 * state raises game end once and then parks in idle. While alive, Update reads jump and duck input
 * into flags, and FixedUpdate turns them into physics: motor torque, a speed clamp, heavier
 * gravity while falling, the jump, the landing sound and in-air leveling. Each physics step also
 * drives the camera and writes the shared distance counter.
 */
using UnityEngine;
public class PlayerController : Ace
{
    public enum playerStates { idle, waitForTap, alive, dead }
    public playerStates currentPlayerState;

    [Space]
    public int maxSpeed = 15;
    public int deathHeight = -3;
    float MovingSpeed = 5f;
    public float JumpMovingSpeed = 4f;
    public float jumpHeight = 1f;

    [Space]
    public WheelCollider backWheel;
    public WheelCollider frontWheel;
    public Vector3 MoveVector;
    Rigidbody bikeRigidBody;
    CameraControler camScript;
    [Header("VelocityMag")]
    public float RigidbodyVelocityMag;
    public Vector3 currentVelocity;
    float JumpingValue;
    public Animator PlayerAnim;
    [Space]
    public float onAirAngularDrag = 10f;
    public float onAirRestRotationSpeed = 6f;
    private float rotationNoise = 20f;

    InputController InputControlScript;
    [Header("Collider")]
    public GameObject CharacterCollider;
    public GameObject PlayerBody;
    public GameObject RagdollBody;
    /// <summary>
    /// Set in Update, then consumed and cleared every FixedUpdate, so a press is dropped if the
    /// back wheel is not grounded on the next physics step.
    /// </summary>
    public static bool canJump;
    public bool isBikeOnHeavyGravity;

    [Space]
    public Material[] CycleMaterials;
    public MeshRenderer CycleRenderer;


    [Space]

    public Transform[] wheels;
    public Transform bikeMeshTrans;

    float jumpStartTime;

    private void Awake() 
    {
        InputControlScript = FindObjectOfType<InputController>();
        RagdollBody.SetActive(false);
        // Infinity means no jump is in progress, so the landing check's elapsed time stays
        // negative until a jump records a real start time.
        jumpStartTime = Mathf.Infinity;

        // The material index comes from PlayerIndex in PlayerPrefs and defaults to 0 when nothing
        // is stored; an index past the array's end throws.
        CycleRenderer.material = CycleMaterials[PlayerPrefs.GetInt("PlayerIndex")];
    }


    public override void OnEnable()
    {
        base.OnEnable();
        AceEvents.OnGameEnd += OnGameEnd;
        AceEvents.OnGameStart += OnGameStart;
        StopLoopSound(LoopSounds.cityAmbientSound);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        AceEvents.OnGameStart -= OnGameStart;
        AceEvents.OnGameEnd -= OnGameEnd;
    }

    void OnGameEnd(object obj, System.EventArgs args) 
    {
        RagdollBody.SetActive(true);
        RagdollBody.transform.parent = null;
        PlayerBody.SetActive(false);
    }

    void OnGameStart(object obj, System.EventArgs args)
    {
        currentPlayerState = playerStates.waitForTap;
    }

    void Start()
    {
        stuntPlayTime = 0;
        bikeRigidBody = GetComponent<Rigidbody>();

        camScript = FindObjectOfType<CameraControler>();
        camScript.target = transform;
    }

    void Update()
    {

        switch (currentPlayerState)
        {
            case playerStates.waitForTap:
                if (Input.anyKey)
                {
                    currentPlayerState = playerStates.alive;
                    PlayLoopSound(LoopSounds.gameplayBg);
                    PlayLoopSound(LoopSounds.CyclePedaling);

                    PlayerAnim.SetTrigger("Pedal");
                }
                break;
            case playerStates.alive:
                deathOnfall();
                OnAlive();

                foreach (Transform wheel in wheels)
                {
                    wheel.Rotate(0, 0, 10);
                }
                break;
            case playerStates.dead:
                // The dead state lasts one frame: it raises game end, stops the loops, plays the
                // death sound and moves to idle, so none of this repeats.
                AceEvents.OnGameEnd(null, null);
                StopLoopSound(LoopSounds.gameplayBg);
                StopLoopSound(LoopSounds.CyclePedaling);
                PlaySingleShotSound(SingleShotSounds.Death);

                currentPlayerState = playerStates.idle;
                break;
        }
    }

    void deathOnfall()
    {
        if (thisTrans.position.y < deathHeight)
        {
            currentPlayerState = playerStates.dead;
            // FixedUpdate stops for the dead, so the global gravity is set back here.
            Physics.gravity = new Vector3(0, -9.81f, 0);
            waitTimeForGameEndUI = 0;
        }
    }

    void OnAlive()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || InputControlScript.swipeUp)
        {
            jumpCount += 1;
            canJump = true;
            InputControlScript.swipeUp = false;
        }

        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || InputControlScript.swipeDown)
        {
            InputControlScript.swipeDown = false;
            PlayerSwipeDown();
        }

        // Perlin noise sampled along time gives a smooth value of about 0 to 1, remapped to -1 to
        // 1 and scaled by rotationNoise (20 when grounded, 5 in the air) to sway the mesh pitch.
        float perlinVal = Mathf.PerlinNoise(0, Time.timeSinceLevelLoad).Remap(0, 1, -1, 1);
        bikeMeshTrans.localEulerAngles = new Vector3(perlinVal * rotationNoise, 0, 0);
    }

    void FixedUpdate()
    {
        if (currentPlayerState != playerStates.alive)
        {
            return;
        }

        currentVelocity = bikeRigidBody.velocity;

        RigidbodyVelocityMag = bikeRigidBody.velocity.magnitude;

        // Below maxSpeed the motor pushes. At or above it, the horizontal speed is set directly:
        // to JumpMovingSpeed while vertical speed exceeds 1, and to maxSpeed otherwise, with z
        // zeroed each time.
        if (RigidbodyVelocityMag < maxSpeed)
        {
            backWheel.motorTorque = 1000 * MovingSpeed;
        }
        else if ((Mathf.Abs(bikeRigidBody.velocity.y) > 1))
        {
            bikeRigidBody.velocity = new Vector3(JumpMovingSpeed, bikeRigidBody.velocity.y, 0);
        }
        else
        {
            bikeRigidBody.velocity = new Vector3(maxSpeed, bikeRigidBody.velocity.y, 0);
        }

        // Falling faster than 0.1 units per second raises gravity from 9.81 to 29.81 so jumps come
        // down quickly; this changes Physics.gravity for every body in the scene.
        if (currentVelocity.y < -.1f) 
        {
            Physics.gravity = new Vector3(0,-29.81f,0);
            isBikeOnHeavyGravity = true;
        }
        else 
        {
            Physics.gravity = new Vector3(0, -9.81f, 0);
            isBikeOnHeavyGravity = false;
        }

        // The 0.3 s gap keeps the back wheel, still touching the ground at takeoff, from counting
        // as a landing. Resetting to Infinity makes the sound play once per jump.
        if (Time.timeSinceLevelLoad - jumpStartTime > .3f && backWheel.isGrounded) 
        {
            jumpStartTime = Mathf.Infinity;
            PlaySingleShotSound(SingleShotSounds.OnLanding);
        }

        if (canJump && backWheel.isGrounded)
        {
            float pitch = thisTrans.localEulerAngles.x;
            // Euler x runs from 0 to 360, so 345 becomes -15. The absolute pitch from 0 to 30 maps
            // to a divisor from 1 to 1.5, so at 15 degrees the divisor is 1.25 and the jump is 80%
            // as high.
            pitch = pitch > 180 ? pitch - 360 : pitch;
            float pitchDivisor = Mathf.Abs(pitch).Remap(0, 30, 1, 1.5f); 
            MoveVector.x = JumpMovingSpeed;
            MoveVector.y = jumpHeight / pitchDivisor;
            bikeRigidBody.velocity = MoveVector;
            // Opposite forces at the front and back wheels add a torque that lifts the nose.
            bikeRigidBody.AddForceAtPosition(31000 * Vector3.up, frontWheel.transform.position);
            bikeRigidBody.AddForceAtPosition(-31000 * Vector3.up, backWheel.transform.position);
            PlaySingleShotSound(SingleShotSounds.Jump);
            jumpStartTime = Time.timeSinceLevelLoad;
        }

        canJump = false;

        FixAngularDrag();
        camScript.LateUpdate();

        // Distance is the x position divided by 10, so x = 250 gives 25.
        DistanceCount = thisTrans.position.x / 10;
    }

    public void PlayerSwipeDown() 
    {
        PlayerAnim.SetTrigger("Duck");
        // Removes the rider's collider while the duck animation plays; the callback restores it
        // after 0.9 s.
        CharacterCollider.SetActive(false);
        InputControlScript.swipeDown = false;
        StartCoroutine(AceHelper.waitThenCallback(0.9f, () =>
         {
             CharacterCollider.SetActive(true);
         }));
        PlaySingleShotSound(SingleShotSounds.Down);
    }

    void FixAngularDrag()
    {
        if (!backWheel.isGrounded && !frontWheel.isGrounded)
        {
            bikeRigidBody.angularDrag = onAirAngularDrag;
            // With both wheels off the ground, high angular drag and a slerp toward yaw 90 level
            // the bike. This runs from FixedUpdate, so deltaTime is the fixed step.
            bikeRigidBody.rotation = Quaternion.Slerp(bikeRigidBody.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * onAirRestRotationSpeed);

            rotationNoise = 5;
        }
        else
        {
            bikeRigidBody.angularDrag = 0.01f;
            rotationNoise = 20;
        }
    }
}
