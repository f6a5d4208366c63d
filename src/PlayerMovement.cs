/*
 * Moves the player sideways on the road. Input changes a target lateral offset,
 * deltaXToSplineController, and Move eases the local x position toward it, clamped to plus or
 * minus deltaXLimit. Only the loop that matches updateType does any work. In Update and LateUpdate
 * that work happens only after Start and while playerSplineSpeed is positive, but in FixedUpdate
 * Move runs even at speed zero. In switch mode a press flips the target from side to side and
 * raises speed; otherwise a touch drag or the A/D keys shift the target continuously. OnGameOver
 * disables the component, which stops all three loops.
 */
using UnityEngine;
using DG.Tweening;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;

public class PlayerMovement : MonoBehaviour
{
	public float deltaXToSplineController;

	public float PlayerSplineSpeed 
    {
        get { return playerSplineSpeed; }
        set { playerSplineSpeed = value;}
    }
    float playerSplineSpeed;

	public UpdateType updateType;

	Vector2 touched;
	bool firstTouched;
	bool moved;
	Rigidbody rb;

	bool ready = false;

	CurvySpline spline;
	SplineController splineController;

    float offsetToSplineControllerZ;

    [SerializeField]
    bool switchMode;

    [SerializeField]
    AudioClip speedUpEffect;

    int switchModeTimer;

    [SerializeField]
    float keyboardHorizontalScale = 4;

    [SerializeField]
    float deltaXLimit = 2.4f;
    [SerializeField]
    float touchMoveHorizontalScale = 1;
    [SerializeField]
    float touchMoveHorizontalBaseScreenWidth = 640;

    public float switchModeDeltaX = 1.5f;

    [SerializeField]
    float horizontalMoveSmooth = 6f;

    int switchIntervalFrame = 10;

	void Start ()
	{
		rb = GetComponent<Rigidbody> ();

		ready = true;
		spline = CurvyMainGameController.Instance.roadPath;
        splineController = CurvyMainGameController.Instance.playerSplineController;
        offsetToSplineControllerZ = transform.position.z - splineController.transform.position.z;
	}

    void OnSpawn()
    {
    }

    void OnGameOver()
    {
        this.enabled = false;
    }

	void FixedUpdate ()
	{
		if (updateType == UpdateType.FixedUpdate)
		{
			if (ready && playerSplineSpeed > 0)
				MoveHorizontal ();

			Move ();
		}
	}

	void LateUpdate ()
	{
		if (updateType == UpdateType.LateUpdate && ready && playerSplineSpeed > 0)
		{
			if (ready && playerSplineSpeed > 0)
				MoveHorizontal ();

			Move ();
		}
	}

	void Update ()
	{
		if (updateType == UpdateType.Update && ready && playerSplineSpeed > 0)
		{
			if (ready && playerSplineSpeed > 0)
				MoveHorizontal ();

			Move ();
		}
	}

	void Move ()
	{
        // Clamp example: with a limit of 2.4, a target of 3.0 becomes 2.4 and a target of -5
        // becomes -2.4.
        if (deltaXToSplineController < -1 * deltaXLimit)
            deltaXToSplineController = -1 * deltaXLimit;
        else if (deltaXToSplineController > deltaXLimit)
            deltaXToSplineController = deltaXLimit;

        Vector3 pos = transform.localPosition;
        // The factor is deltaTime times horizontalMoveSmooth and is not capped at 1. For example,
        // with a 0.02 s step and a smooth of 6 the factor is 0.12, so x goes from 0 toward a
        // target of 2 and reaches 0.24.
        pos.x = Mathf.LerpUnclamped(pos.x, deltaXToSplineController, Time.deltaTime * horizontalMoveSmooth);
        transform.localPosition = pos;
    }
    
    void MoveHorizontal()
    {
        if (switchMode)
        {
            // The timer counts calls rather than seconds, so the interval of 10 depends on how
            // often the chosen update loop runs.
            switchModeTimer++;

            if (switchModeTimer >= switchIntervalFrame)
            {
                if (Input.anyKeyDown || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) 
                {
                    AudioManager.PlayEffect(speedUpEffect);
                    CurvyMainGameController.Instance.UpPlayersSpeed();
                    switchModeTimer = 0;
                    // A positive target flips to -switchModeDeltaX, and a zero or negative target
                    // flips to +switchModeDeltaX. With 1.5, the target moves from 1.5 to -1.5 and
                    // back.
                    deltaXToSplineController = deltaXToSplineController > 0 ? -1 * switchModeDeltaX : switchModeDeltaX;
                }
            }

            return;
        }

        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);

            // The first touch seen after the component starts only records its position, so it
            // causes no sideways jump.
            if (t.phase == TouchPhase.Began || !firstTouched)
            {
                touched = t.position;
                firstTouched = true;
                moved = false;
            } 
            else if (t.phase == TouchPhase.Moved)
            {
                moved = true;
                var delta = t.position - touched;
                touched = t.position;
                // The drag is scaled to a screen 640 pixels wide and turned into a per-second rate
                // for this frame. On a screen 1280 wide with a scale of 1, a 100 px drag adds 50
                // units when the touch and frame deltas are equal.
                deltaXToSplineController += touchMoveHorizontalBaseScreenWidth / Screen.width * touchMoveHorizontalScale * delta.x / t.deltaTime * Time.deltaTime;
            }
            else if (t.phase == TouchPhase.Ended) 
            {
                if (!moved)
                {
                    moved = false;
                }
            }
        }
        else if (Input.GetKey(KeyCode.A))
        {	
            // Touch input overrides the keys, and A takes priority over D. Each key moves the
            // target at keyboardHorizontalScale units per second.
            deltaXToSplineController -= keyboardHorizontalScale * Time.deltaTime;
        }
        else if (Input.GetKey(KeyCode.D))
        { 
            deltaXToSplineController += keyboardHorizontalScale * Time.deltaTime;
        }
    }
}
