/*
 * Runs one player character. Each Update checks grounding and fills direction plus the jump and
 * fire flags from a controller, the AI component or the tutorial script. Each LateUpdate turns
 * those into velocity, jumping or flying, shots and animation, then moves the
 * CharacterController2D. Jump and fire are read as edges by comparing each flag with the previous
 * frame's copy, which LateUpdate stores at its end. DoReset returns everything to the start of a
 * round, picks the input source and pauses input; AI players are unpaused after a delay. Flight
 * fuel is tracked in fuelConsumed and mirrored to FlyingController.
 */
using UnityEngine;
using System.Collections;
using InControl;

public class PlayerController : MonoBehaviour {
    public InputDevice virtualController;

    [Header("Player settings")]
    public Player player;

    public float speed = 5;
    /// <summary>
    /// Absolute scale; RotateTo uses the sign of the x scale as the facing.
    /// </summary>
    public float scale = 2;

    private Vector2 direction = Vector2.zero;
    private Vector2 firingDirection = Vector2.zero;

    [Header("Jump settings")]
    public float continuousJumpForce = 35;
    /// <summary>
    /// Gravity in velocity units per second while rising; jumpDownFactor is used while falling, so
    /// a larger value makes falls faster than rises.
    /// </summary>
    public float jumpUpFactor = 0.25f;
    public float jumpDownFactor = 2.5f;
    /// <summary>
    /// Seconds of flight allowed, because fuelConsumed grows by Time.deltaTime while flying.
    /// </summary>
    public float maxFuel = 1;
    public float maxJumpTime = 0.5f;
    private int jumpsLeft;
    
    public float AIStartDelay = 3.0f;

    private bool jumpIsPressed;
    private bool jumpWasPressed;
    private bool fireWasPressed;
    private bool fireIsPressed;
    /// <summary>
    /// Velocity for this frame; UpdateVelocity rebuilds it from the controller's velocity each
    /// frame.
    /// </summary>
    private Vector2 velocity = Vector2.zero;

    public float groundedDistance = 0.2f;

    public float driftFactor = 10;
    /// <summary>
    /// After a fire press, the number of seconds during which a punch keeps being attempted every
    /// frame.
    /// </summary>
    public float maxShootingTime = 0.5f;
    private float shootingTimeLeft;
    /// <summary>
    /// Minimum horizontal stick value that turns the player around.
    /// </summary>
    public float deadZone = 0.2f;

    /// <summary>
    /// While airborne with the ball in range above the punch point, horizontal velocity is
    /// multiplied by this, so the player nearly stops under the ball.
    /// </summary>
    public float ballInRangeVelocityMultiplier = 0.1f;

    [Header("AI settings")]
    public bool isAI;
    private AIinputController AIController;

    [Header("Tunning")]
    public LayerMask groundedLayers;
    /// <summary>
    /// Stick y above this while grounded means looking up, which cancels walking; the AI also uses
    /// it to bound shot angles.
    /// </summary>
    public float lookUpLimit = 0.6f;

    [Header("Prefabs")]
    public GameObject dieParticlesPrefab;
    private ParticleSystem _dieParticles;

    [Header("Flying particles settings")]
    public Vector3 leftRotation = new Vector3(45, 90, 0);
    public Vector3 rightRotation = new Vector3(90, 0, 0);
    public Transform flyParticlesTransform;
    
    [Header("Flying settings")]
    public FlyingController flyController;
    private bool isFlying;
    private float fuelConsumed;

    [Header("Tutorial mode")]
    public bool useAnyController;
    public bool isAutoControlled;

    private Animator anim;
    private Punch punch;
    private BallBounceFromPlayer bouncer;
    private CharacterController2D controller;

    private GameObject ball;
    private Vector2 targetGoalPosition = Vector2.zero;
    private bool isGrounded;
    private bool isPaused;
    private Vector2 initialPosition;
    private Transform punchPoint;
    private bool wasGrounded;

    /// <summary>
    /// Caches components and the Ball-tagged object; with no ball found, Update and LateUpdate do
    /// nothing.
    /// </summary>
    void Start () {
        punchPoint = transform.FindChild("PunchPoint").transform;
        controller = GetComponent<CharacterController2D>();
        anim = GetComponentInChildren<Animator>();
        punch = GetComponentInChildren<Punch>();
        bouncer = GetComponentInChildren<BallBounceFromPlayer>();
        ball = GameObject.FindGameObjectWithTag("Ball");
        initialPosition = transform.position;
        DoReset();
    }

    public void DoReset() {
        SDebug.Log("Resetting player " + gameObject.name);
        // Input is paused before state is cleared, and StopAllCoroutines ends any death sequence
        // in progress.
        DoPause(true);
        jumpIsPressed = false;
        jumpWasPressed = false;
        fireIsPressed = false;
        fireWasPressed = false;
        isFlying = false;
        isDead = false;
        StopAllCoroutines();
        direction = Vector2.zero;
        velocity = Vector2.zero;
        rigidbody2D.velocity = Vector2.zero;

        if (controller == null) controller = GetComponent<CharacterController2D>();
        controller.velocity = Vector2.zero;
        

        if (GameController.Instance != null) {
            transform.position = GameController.Instance.GetInitialPosition(player);
        }
        else {
            transform.position = initialPosition;
        }
        // Player P01 faces right; every other player faces left.
        RotateTo(player == Player.P01 ? 1 : -1);

        if (GameController.Instance != null) {
            targetGoalPosition = GameController.Instance.PositionForPlayerTargetGoal(player);
        }

        if (anim != null) {
            anim.Play("Player_idle");
        }

        flyController.DoReset();
        if (_dieParticles != null)
        {
            _dieParticles.Stop();
            _dieParticles.Clear();
        }
        virtualController = InputController.Instance.GetController(player);
        // A player with no assigned controller becomes AI unless tutorial mode is on; this is
        // recomputed on every reset.
        isAI = virtualController == null && !isAutoControlled && !useAnyController;

        if (isAI)
        {
            SetupAIController();
        }
        if (isAI) {
            // AI players stay paused for AIStartDelay seconds; Invoke finds Unpause by its name as
            // a string.
            Invoke("Unpause", AIStartDelay);
        }
        else {
            DoPause(false);
        }
    }

    private void Unpause() {
        DoPause(false);
    }
	
	void Update () {

        if (ball == null) return;

        // Grounded means a downward ray of length groundedDistance from the pivot hits
        // groundedLayers.
        isGrounded = Physics2D.Raycast(transform.position, -Vector2.up, groundedDistance, groundedLayers);
        UpdateInput();
    }

    void LateUpdate() {
        if (ball == null) return;

        // Order matters: velocity is rebuilt from the controller first, then jumping can overwrite
        // y, fine tuning can damp x, and firing runs before the move.
        UpdateVelocity();
        UpdateJumping();
        UpdateFineTuning();
        UpdateFiring();

        if (Mathf.Abs(direction.x) > deadZone) RotateTo(direction.x);

        // On the landing edge: a sound plays, the animation updates, the bounce check is delayed
        // so the ball is not knocked at touchdown, and flight ends so the fuel gauge starts
        // refilling.
        if (!wasGrounded && isGrounded) {
            AudioController.Instance.PlayRandomGrounded();
            anim.SetBool("inAir", false);
            bouncer.DelayEvaluation();
            StopFlying();

        }

        // The falling animation starts only after two airborne frames in a row, so a single frame
        // off the ground does not trigger it.
        if (!isGrounded && !wasGrounded && !anim.GetBool("inAir")) {
            anim.CrossFade("Player_falling", 0.2f);
            anim.SetBool("inAir", true);
        }

        anim.SetFloat("headUp", direction.y);

        // The move is skipped while time is paused (deltaTime 0).
        if (Time.deltaTime != 0) controller.move(velocity * Time.deltaTime);

        wasGrounded = isGrounded;
        // Storing the current flags as the previous ones is what makes the next frame's edge
        // checks work; every input source writes its flags earlier, in Update.
        fireWasPressed = fireIsPressed;
        jumpWasPressed = jumpIsPressed;
	}

    private void UpdateFineTuning() {
        if (punch.BallInRange(1f) && !isGrounded) {
            if (ball.transform.position.y > punchPoint.transform.position.y) {
                velocity.x *= ballInRangeVelocityMultiplier;
            }
        }
    }

    private void UpdateJumping() {
        UpdateVariableHeightJumping();
    }

    private float jumpTime;
    private bool isDead;
    private bool canVariableJump;
    private void UpdateVariableHeightJumping() {
        // On a fresh press from the ground the player jumps, and fuelConsumed is taken from the
        // gauge, so fuel spent carries over until the gauge refills. On a fresh press in the air,
        // flight starts if fuel remains and the player is not already flying.
        if (jumpIsPressed && !jumpWasPressed) {
            if (isGrounded) {
                jumpsLeft = 1;
                fuelConsumed = flyController.GetFuelConsumed();
                jumpTime = 0; 
                canVariableJump = true;
                TryToJump();
            }
            else if (!isFlying && fuelConsumed < maxFuel) {
                flyController.StartFlying();
                anim.SetBool("isFlying", true);
                isFlying = true;
            }
        }
        else if (jumpIsPressed && jumpWasPressed) {
            if (isFlying)
            {
                // Flight holds height: vertical velocity is zeroed each frame and fuel drains one
                // unit per second. With maxFuel 1, flight lasts one second, and after 0.4 seconds
                // the gauge shows 0.6.
                velocity.y = 0;
                fuelConsumed += Time.deltaTime;
                flyController.UpdateFuel(fuelConsumed / maxFuel);
                if (fuelConsumed >= maxFuel)
                {
                    StopFlying();
                }
            }
            else if (jumpTime < maxJumpTime && canVariableJump)
            {
                jumpTime += Time.deltaTime;
                velocity.y = continuousJumpForce;
            }
        }
        else if (!jumpIsPressed && jumpWasPressed) {
            canVariableJump = false;
            if (isFlying) {
                StopFlying();
            }
        }
    }

    private void StopFlying() {
        isFlying = false;
        anim.SetBool("isFlying", false);
        // Clearing any pending jump trigger keeps the jump animation from firing after flight
        // ends.
        anim.ResetTrigger("jump");
        flyController.StopFlying();
    }

    private void TryToJump()
    {
        // A grounded press sets jumpsLeft to 1 just before this, so each takeoff allows exactly
        // one jump.
        if (jumpsLeft > 0) {
            anim.SetTrigger("jump");
            anim.SetBool("inAir", true);

            velocity.y = continuousJumpForce;

            jumpsLeft--;
            AudioController.Instance.PlayRandomJump();
        }
    }

    private void UpdateInput()
    {
        // direction is cleared every frame, so paused or dead players, and any input source that
        // does not write it, produce no movement.
        direction = Vector2.zero;
        if (isDead || isPaused) {
            return;
        }

        if (isAI)
        {
            UpdateInputFromAI();
        }
        else if (isAutoControlled) 
        {
            UpdateAutoControlled();
        }
        else 
        {
            UpdateInputFromController();
        }
    }

    private void UpdateAutoControlled() 
    {
        if (TutorialController.Instance != null) {
            TutorialController.Instance.UpdateControls(ref direction, ref fireWasPressed, ref fireIsPressed, ref jumpIsPressed, ref jumpWasPressed, isGrounded);
        }
    }


    private void UpdateVelocity()
    {
        velocity = controller.velocity;
        // Looking up above lookUpLimit while grounded cancels walking: stick (0.8, 0.7) with a
        // limit of 0.6 gives 0.
        float desiredDirection = direction.y > lookUpLimit && isGrounded  ? 0 : direction.x;
        // The Lerp factor is deltaTime times driftFactor; at 60 fps with driftFactor 10, about 17%
        // of the gap to target speed closes each frame.
        velocity.x = Mathf.Lerp(velocity.x, desiredDirection * speed, Time.deltaTime * driftFactor);

        if (!isGrounded)
        {
            if (velocity.y > 0)
            {
                velocity.y -= jumpUpFactor * Time.deltaTime;
            }
            else
            {
               velocity.y -= jumpDownFactor * Time.deltaTime;
            }
        }

        anim.SetFloat("direction", desiredDirection);
    }

    private void UpdateFiring() 
    {

        bool shotIsDone = false;
        // On a new fire press, the animation is chosen by the ball's height relative to the punch
        // point, the aim is locked to this frame's direction, and a shooting window opens.
        if (fireIsPressed && !fireWasPressed) 
        {
            float distanceY = ball.transform.position.y - punchPoint.transform.position.y;

            if (distanceY <= 0)
            {
                anim.SetTrigger("fireFoot");
            }
            else 
            {
                anim.SetTrigger("fireHead");
            }
                
            firingDirection = direction;
            shootingTimeLeft = maxShootingTime;
        }

        // Called every frame; TryToShot acts only while the window is open.
        shotIsDone = TryStandardShot();

        // A passive bounce is checked only after the window has closed, when no punch connected
        // this frame and the player is grounded.
        if (!shotIsDone && shootingTimeLeft <= 0 && isGrounded) {
            EvaluateBallBounce();
        }
    }

    private void UpdateInputFromController() 
    {
        if (virtualController != null) {
            direction.x = virtualController.Direction.X;
            direction.y = virtualController.Direction.Y;
            jumpIsPressed = virtualController.Action1.IsPressed;
            fireIsPressed = virtualController.Action3.IsPressed;//Fire Action
        }
        // In tutorial mode the active device overrides anything read above.
        if (useAnyController) {
            direction = InputManager.ActiveDevice.Direction;
            jumpIsPressed = InputManager.ActiveDevice.Action1.IsPressed;
            fireIsPressed = InputManager.ActiveDevice.Action3.IsPressed;//Fire Action
        }
    }

    /// <summary>
    /// Counts down the window and passes the locked firing direction to the punch method. On a hit
    /// the window closes at once, the bounce check is delayed, the game controller is told who
    /// touched the ball, and a sound plays.
    /// </summary>
    private bool TryToShot(System.Func<Vector2, bool> shotMethod) {
        if (shootingTimeLeft > 0) {
            shootingTimeLeft -= Time.deltaTime;
            punch.setIsInAir(!isGrounded);
            if (shotMethod(firingDirection)) {
                bouncer.DelayEvaluation();
                shootingTimeLeft = 0;
                if (GameController.Instance != null) {
                    GameController.Instance.TouchedBall(player);
                }
                AudioController.Instance.PlayRandomFire();
                return true;
            }
        }
        return false;
    }

    private bool DoSuperPunch() {        
        return TryToShot(punch.DoSuperPunch);
    }

    private bool TryStandardShot() {
        return TryToShot(punch.DoNormalPunch);
    }

    private void EvaluateBallBounce() {
        if (ball == null) return;
        // Only human players get passive bounces.
        if (!isAI && !isAutoControlled) {
            bouncer.Evaluate(ball);
        }
    }

    private void RotateTo(float direction) {
        // Flips only when the facing actually changes, so the particle rotation is set once per
        // turn.
        if (direction < 0 && transform.localScale.x > 0) {
            transform.localScale = new Vector3(-scale, scale, scale);
            flyParticlesTransform.localRotation = Quaternion.Euler(leftRotation);
        }
        else if (direction > 0 && transform.localScale.x < 0) {
            transform.localScale = new Vector3(scale, scale, scale);
            flyParticlesTransform.localRotation = Quaternion.Euler(rightRotation);
        }
    }

    public void DoPause(bool pause) {
        isPaused = pause;
    }

    public void ResetForNewScene() {
        ball = GameObject.FindGameObjectWithTag("Ball");
        // The reset is deferred through Invoke with zero delay instead of running inside this
        // call.
        Invoke("DoReset", 0);
    }

    internal void Die() {
        if (!isDead) {
            isDead = true;
            StartCoroutine(DieCoroutine());
        }
    }

    IEnumerator DieCoroutine() {        
        StopFlying();
        // Polls every 0.3 seconds until the player lands before showing the death effect; Update
        // keeps refreshing isGrounded meanwhile.
        while (!isGrounded) {
            yield return new WaitForSeconds(0.3f);
        }
        if (_dieParticles == null) {
            // The death particle object is created once, then reused and recolored to the player's
            // color on each death.
            _dieParticles = ((GameObject)Instantiate(dieParticlesPrefab)).GetComponent<ParticleSystem>();
        }

        GetComponent<PlayerColor>().ColorizeParticles(_dieParticles.gameObject);

        _dieParticles.transform.position = transform.position;
        _dieParticles.Clear();
        _dieParticles.Play();
        anim.SetTrigger("Die");
        yield return null;

    }

    private void UpdateInputFromAI() {
        if (AIController == null) {
            SetupAIController();
        }

        // Every argument is passed by ref, so the AI component writes input straight into this
        // controller's fields.
        AIController.UpdateInputFromAI(ref direction, ref fireWasPressed, ref fireIsPressed, ref jumpIsPressed, ref jumpWasPressed, ref isFlying, ref targetGoalPosition, ref ball, ref punch, ref isGrounded, ref lookUpLimit, ref groundedLayers);

    }

    private void SetupAIController() {
        // Reuses an AIinputController already on the object, or adds one.
        AIController = GetComponent<AIinputController>();
        if (AIController == null) {
            AIController = gameObject.AddComponent<AIinputController>();
        }
    }


}
