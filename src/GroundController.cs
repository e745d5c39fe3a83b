/*
 * Holds the match scene's state in a Unity component: fields for the ball, batsman, runner,
 * bowler, wicket keeper, fielders, umpire, stumps, cameras, trails and input flags, many of them
 * private with no initializer. Awake stores the component in the static instance field, so other
 * code can reach it without a scene search. stopAllAnimations halts whichever Animation references
 * are filled in. SetEndlessMode writes wicket counts into the static CONTROLLER settings, and two
 * accessors hand out the bat collider and the tracked ball angle. ballOnboundaryLine and instance
 * are static, so their values belong to the class, not to any one component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GroundController : MonoBehaviour {
	/// <summary>
	/// Public, so Unity serializes it and other scripts can write it; it starts at 0 unless the
	/// Inspector sets a value.
	/// </summary>
	public int action;

	private bool playIntro;
	/// <summary>
	/// Unlike battingBy, this has no initializer, so it stays null, not an empty string, until
	/// assigned.
	/// </summary>
	private string bowlingBy;
	private string battingBy = "user";
	/// <summary>
	/// Being static, this flag is shared by every GroundController and is not reset when a new
	/// component is created, only when the script domain reloads.
	/// </summary>
	public static bool ballOnboundaryLine = false;
	/// <summary>
	/// Multiplying degrees by this gives radians: 90 * DEG2RAD ≈ 1.5708. It holds Mathf.Deg2Rad in
	/// an instance field rather than a constant.
	/// </summary>
	private float DEG2RAD = Mathf.Deg2Rad;
	/// <summary>
	/// This is the reverse of DEG2RAD: 1.5708 * RAD2DEG ≈ 90. The two values must stay
	/// reciprocals, or a converted angle will drift when converted back.
	/// </summary>
	private float RAD2DEG = Mathf.Rad2Deg;

	/// <summary>
	/// This and the other GameObject and Transform fields in this block are private with no
	/// SerializeField, so Unity does not fill them from the Inspector; each stays null until code
	/// assigns it.
	/// </summary>
	private GameObject ball;
	private TrailRenderer ballTrail;
	private Transform ballTransform;
	private GameObject ballRayCastReferenceGO;
	private Transform ballRayCastReferenceGOTransform;
	private GameObject ballOriginGO;
	private GameObject ballTimingOrigin;
	private Vector3 ballInitPosition;
	private float ballRadius = 0.05f;
	private int ballNoOfBounce;
	private float ballProjectileAngle = 270f;
	private float ballProjectileAnglePerSecond;
	private float ballAngle;
	private float ballAngleForLegSideOffSideTracking;
	private float ballProjectileHeight = 2.3f;
	private float ballBatMeetingHeight;
	private float ballTimingFirstBounceDistance;
	private GameObject ballTimingFirstBounce;
	private GameObject ballCatchingSpot;
	private float ballPreCatchingDistance;
	/// <summary>
	/// This starts as string.Empty rather than null, so string comparisons and Length checks on it
	/// are safe before any ball is bowled.
	/// </summary>
	private string ballStatus = string.Empty;
	private string ballResult = string.Empty;
	private bool pauseTheBall;
	private bool applyBallFiction;
	private int currentBallNoOfRuns;
	/// <summary>
	/// Public and true by default, so the Inspector value, if changed there, replaces this initial
	/// true.
	/// </summary>
	public bool isTimeToShowAd = true;
	private float timeBetweenBalls;
	private float stayStartTime;
	private GameObject ballSpotAtCreaseLine;
	private GameObject ballSpotAtStump;
	private float shortestBallPickupDistance;
	public bool ballReleased;

	private float throwingFirstBounceDistance;
	private float horizontalSpeed = 22f;

	private float swingProjectileAnglePerSecond;
	private float swingProjectileAngle;
	private float swingValue;
	private float currentBallStartTime;
	private bool swingingBall;
	private float ballHitTiming;

	private string shotPlayed = string.Empty;
	private string batsmanAnimation = string.Empty;
	/// <summary>
	/// The initializer reads CONTROLLER.BatsmanHand once, when the component is constructed; later
	/// changes to that static do not reach this field unless code copies them again.
	/// </summary>
	private string currentBatsmanHand = CONTROLLER.BatsmanHand;
	private float animationFPS = 25f;

	private GameObject batsman;
	private GameObject batsmanSkin;
	private GameObject dummyBall;
	private GameObject batCollider;
	private GameObject leftLowerLegObject;
	private GameObject rightLowerLegObject;
	private GameObject leftUpperLegObject;
	private GameObject rightUpperLegObject;
	private GameObject leftShoeObject;
	private GameObject rightShoeObject;
	private GameObject upperBodyObject;
	private GameObject leftShoeRef;
	private GameObject RightShoeRef;
	private GameObject stump1Collider;
	private GameObject batsmanExit;

	private MeshCollider stadiumCollider;
	private GameObject RHBatsmanMaxBowlLimitGO;
	private GameObject RHBatsmanMinBowlLimitGO;
	private GameObject LHBatsmanMaxBowlLimitGO;
	private GameObject LHBatsmanMinBowlLimitGO;
	private bool lbwAppeal;
	private bool LBW;
	private float batsmanInitXPos;
	private Vector3 RHBatsmanInitPosition;
	private Vector3 LHBatsmanInitPosition;
	private GameObject LHBatsmanInitSpot;
	private string currentBowlerType = "fast";
	private int currentBowlerSpinType = 2;
	private string currentBowlerHand = "right";
	private string postBattingStumpFielderDirection;
	private string postBattingWicketKeeperDirection = string.Empty;
	private string bowlerSide = "right";
	private bool squareLegGlance;
	private GameObject shotActivationMinLimit;
	private GameObject shotActivationMaxLimit;
	private bool canMakeShot;
	private bool batsmanTriggeredShot;
	private bool batsmanMadeShot;
	private bool batsmanCanMoveLeftRight;
	private bool batsmanOnLeftRightMovement;
	private GameObject RHBatsmanBackwardLimit;
	private GameObject RHBatsmanForwardLimit;
	private GameObject LHBatsmanBackwardLimit;
	private GameObject LHBatsmanForwardLimit;
	private GameObject RHBMinWideLimit;
	private GameObject LHBMaxWideLimit;
	private float batsmanWaitSeconds = 0.2f;
	private float bowlerWaitSeconds = 0.5f;
	private float batsmanStep = 0.3f;
	private Animation BatsmanAnim;
	private Animation RunnerAnim;
	private Animation BowlerAnim;
	private Animation WicketKeeperAnim;
	private Animation Fielder10Anim;
	private Animation Stump1Anim;
	private Animation MainUmpireAnim;
	private string bowlerAnim = string.Empty;
	private string idleAnim = "New_Idle1";
	private string stumpAnim;

	private float optimalShotTime;
	private float batReachingTimeForOptimalShotLength;
	private float optimalShotActivationTime;

	private GameObject wicketKeeper;
	private GameObject wicketKeeperBall;

	private Vector3 wicketKeeperInitPosition4RHBFast;
	private Vector3 wicketKeeperInitPosition4LHBFast;
	private Vector3 wicketKeeperInitPosition4RHBSpin;
	private Vector3 wicketKeeperInitPosition4LHBSpin;

	private string wicketKeeperStatus = string.Empty;
	private GameObject wicketKeeperStraightBallStumping;
	private GameObject wicketKeeperLegSideBallStumping;
	private GameObject wicketKeeperOffSideBallStumping;

	private float wicketKeeperAdjacentLength;
	private float wicketKeeperHypotenuse;
	private float wicketKeeperOppositeLength;
	private float wicketKeeperThetaBtwAdjAndHyp;
	private float wicketKeeprMaxCatchingDistance = 1.75f;

	private bool wicketKeeperIsActive;
	private bool wicketKeeperCatchingAnimationSelected;
	private float wicketKeeperCatchingFrame;
	private string wicketKeeperAnimationClip;

	private float distanceBtwBallAndCollectingPlayerWhileThrowing;

	private GameObject bowler;
	private GameObject[] bowlerSkin;
	private GameObject bowlerBall;
	private GameObject bowlerFastInit;
	private GameObject bowlerSpinInit;
	private float spinValue;
	private GameObject hideBowlingInterfaceSpot;
	private bool hideBowlingInterface;
	private bool userBowlerCanMoveBowlingSpot;
	private bool userBowlingSpotSelected;
	private GameObject userBowlingMinLimit;
	private GameObject userBowlingMaxLimit;

	private GameObject fielder10;
	private GameObject[] fielder10Skin;
	private GameObject fielder10Ball;
	private GameObject bowlingSpotGO;
	private GameObject fielder10FastInit;
	private GameObject fielder10SpinInit;
	private string fielder10Action = string.Empty;
	private BowlingSpot bowlingSpotScript;
	private float ballSpotLength;
	private bool canActivateBowler;
	private bool canAutoActivateBowler;

	private GameObject fielderStraightBallStumping;
	private GameObject fielderLegSideBallStumping;
	private GameObject fielderOffSideBallStumping;

	private int noOfFielders = 9;
	public bool fieldRestriction;
	private bool stopTheFielders;

	/// <summary>
	/// fielder, fielderBall, fielderInitPosition, fielderAngle, fielderDistance,
	/// fielderBallDiffInAngle and fielderChasePoint all have 10 slots, so one index addresses
	/// matching entries across them.
	/// </summary>
	private GameObject[] fielder = new GameObject[10];
	private GameObject[] fielderBall = new GameObject[10];
	private float fielderThrowElapsedTime;
	/// <summary>
	/// This array has 11 slots, one more than the other per-fielder arrays, so its indices do not
	/// line up one-to-one with theirs past index 9.
	/// </summary>
	private GameObject[] fielderSkin = new GameObject[11];
	/// <summary>
	/// Vector3 and float are value types, so every slot here starts as a zero vector or 0f, not
	/// null, until written.
	/// </summary>
	private Vector3[] fielderInitPosition = new Vector3[10];
	private float[] fielderAngle = new float[10];
	private float[] fielderDistance = new float[10];
	private float[] fielderBallDiffInAngle = new float[10];
	private float groundRadius = 68.2f;
	private float fielderSpeed = 7f;
	public bool showShadows = true;
	/// <summary>
	/// Both lists start empty; their Count grows only as entries are added.
	/// </summary>
	private List<GameObject> ShadowsArray = new List<GameObject>();
	private List<GameObject> ShadowRefArray = new List<GameObject>();
	private GameObject shadowHolder;
	private GameObject[] fielderChasePoint = new GameObject[10];
	// New Fielder Logic
	private Vector3[] fieldRestriction1FielderPosition = new Vector3[10];
	/// <summary>
	/// Each of these ten arrays holds 10 Vector3 slots that start at Vector3.zero, so an unfilled
	/// slot reads as the world origin rather than failing.
	/// </summary>
	private Vector3[] fieldRestriction2FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction3FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction4FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction5FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction6FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction7FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction8FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction9FielderPosition = new Vector3[10];
	private Vector3[] fieldRestriction10FielderPosition = new Vector3[10];

	/// <summary>
	/// These two lists start empty; their names suggest they are filled together, but nothing here
	/// enforces that they keep equal lengths.
	/// </summary>
	private List<int> activeFielderNumber = new List<int>();
	private List<string> activeFielderAction = new List<string>();
	private GameObject fielderToCatchTheBall;
	private string pickingupAnimationToPlay = string.Empty;
	private bool slipFielderWarmUpAction;
	private bool slipFielder2WarmUpAction;

	//Boundary
	private float boundaryFenceHeight = 1.2f;
	private string boundaryAction = string.Empty;
	private int canBe4or6 = 6;
	private int prevSixDist;

	//Environment
	private GameObject mainUmpire;

	//Runner
	private GameObject runner;
	private GameObject RHBNonStickerRunningSpot;
	private GameObject RHBStickerRunningSpot;
	private GameObject runnerStickerRunningSpot;
	private GameObject runnerNonStickerRunningSpot;
	private GameObject nonStickerNearCreaseSpot;
	private GameObject stickerNearCreaseSpot;
	private float batsmanRunningAngle;
	private float runnerRunningAngle;
	private Vector3 runnerInitPosition;
	private GameObject nonStickerReachSpot;
	private GameObject stickerReachSpot;
	private bool runOut;
	private bool takingRun;
	private bool isRunOut;
	private float stickerSpeed;
	private float nonStickerSpeed;
	private string stickerStatus;
	private string nonStickerStatus;
	private GameObject sticker;
	private GameObject nonSticker;
	private float stickerRunningAngle;
	private float nonStickerRunningAngle;
	/// <summary>
	/// This array has twelve entries, indices 0 to 11.
	/// </summary>
	private string[] CSKSpecialSoundArray = new string[] { "CSK/Option1", "CSK/Option2", "CSK/Option3", "CSK/Option4", "CSK/Option5", "CSK/Option6", "CSK/Option7", "CSK/Option8", "CSK/Option9", "CSK/Option10", "CSK/Option11", "CSK/Option12" };
	/// <summary>
	/// Starting at -1 puts this outside the 0 to 11 range of the array above, so it cannot be used
	/// as an index until it is assigned.
	/// </summary>
	private int specialSoundIndex = -1;
	/// <summary>
	/// Vector3 is a struct, so BatColliderCurrentSize holds its own copy of the easy values;
	/// changing the current size later leaves BatColliderEasySize and BatColliderHardSize
	/// untouched.
	/// </summary>
	private Vector3 BatColliderEasySize = new Vector3 (0.0085f, 0.01f, 0.0085f);
	private Vector3 BatColliderHardSize = new Vector3 (0.005f, 0.01f, 0.005f);
	private Vector3 BatColliderCurrentSize = new Vector3 (0.0085f, 0.01f, 0.0085f);
	private float batInCurrFrame;
	private bool playedUltraSlowMotion;
	private int bufferFrame = 3;
	private float batToBallConnectLength = 1.5f;

	private Camera mainCamera;
	public CameraSystem cameraSystem;
	public GameObject wicketKeeperBody;
	public GameObject wicketKeeperCap;
	public GameObject wicketKeeperKneePad;
	public Material alphaNull;
	public Material nonAlpha;
	private GameObject stump1;

	private GameObject stump1Crease;
	private GameObject stump2Crease;
	private GameObject stump1Spot;
	private GameObject stump2Spot;
	private GameObject outOfPitch;
	private bool mainCameraOnTopDownView;
	public Camera rightSideCamera;
	public Camera leftSideCamera;
	public Camera straightCamera;
	public Camera sixDistanceCamera;
	public Camera ultraMotionCamera;
	public Camera introCamera;
	public Camera blastEffectCamera;
	public Camera BowledReplayCamera;
	private GameObject introCameraPivot;
	private float introRotationSpeed = 5f;
	private GameObject groundCenterPoint;
	private GameObject stadiumGO;
	private GameObject cameraFlashReferences;
	public GameObject CameraFlashPrefab;

	/// <summary>
	/// Assigned in Awake; if two GroundController components run Awake, the one that runs last
	/// wins.
	/// </summary>
	public static GroundController instance;

	private Transform batsmanRefPoint;

	private bool upArrowKeyDown;
	private bool downArrowKeyDown;
	private bool leftArrowKeyDown;
	private bool rightArrowKeyDown;
	private bool touchDeviceShotInput;
	private bool powerShot;
	private bool takeRun;
	private bool canTakeRun;
	private GameModel interfaceConnector;
	private bool LateAttempt;
	private bool waitForCommentary;
	private bool playShotCommentary;
	private string battingTeam;
	private string bowlingTeam;

	private float ballSpinningSpeedInX;
	private float ballSpinningSpeedInZ;

	private bool wideBall;
	private bool noBall;
	private bool freeHit;
	private bool wideBallChecked;

	private float shotExecutionTime;
	private float topDownViewStartTime;
	private float topDownViewZoomingSecs;
	private bool cameraToKeeper;
       
	private bool perfectShot;
	private Vector2 prevMousePos;
       
	private float BallPickTime, BallHitTime;
       
	private bool ballInline;

	private bool slipShot;
	private bool ballOverTheFence;
       
	private bool ballBoundaryReflection;

	private bool userWillBeFrustrated;

	//Effect
	public Transform BallHitEffect;
	public Transform groundEffect;

	private GameObject ninjaSlice;
	private bool mouseDownD;

	//Ball Trail
	public Xft.XWeaponTrail weaponTrail;
	public TrailRenderer newBallTrail;
	private bool isTrailOn;
	private GameObject fielder10FocusGObjToCollectTheBall;
	private GameObject ballConnectToTheBatGO;
       
	private bool playingInTouchDevice;
       
	public WeaponTrail leftSwipe;
	public Xft.XWeaponTrail xLeftSwipe;

	private GameObject swipeHighlight;
	private bool canSwipeNow;

	public Mesh batsmanHighPolyMesh;
	public Mesh batsmanLowPolyMesh;
	private bool highEndDevice;

	public GameObject[] FielderHaedBone;
	public GameObject BowlerHeadBone;
	public GameObject Fielder10HeadBone;
	public GameObject BatsmanHeadBone;
	public GameObject RunnerHeadBone;
	public GameObject Fielder10Hair;
	public GameObject BowlerHair;
	public GameObject BatsmanHair;
	public GameObject RunnerHair;

	public GameObject positionTxtHandler;
	public GameObject positionTxtPanel;
	public TweenAlpha alphaTweenPosition;

	public float angleVarFromGameModel;

	/// <summary>
	/// Reading Renderer.material gives this trail its own material instance, so setting the colour
	/// does not change other renderers that share the asset. ballTrail has no initializer, so it
	/// must be assigned before this call, or a NullReferenceException is thrown.
	/// </summary>
	private void EnableNewBallTrail ()
	{
		ballTrail.material.color = Color.white;
		newBallTrail.enabled = true;
	}

	protected AnimationController animationController;
       
	private float ballToBatsmanDistance;

	/// <summary>
	/// The field stays public and serialized, but Unity hides it in the Inspector, so its value can
	/// only be set from code or carried in saved scene data.
	/// </summary>
	[HideInInspector]
	public bool checkForRollOnce;



	////////////////////////////////////////CUSTOM METHODS/////////////////////////////////////////////

#region "Awake callbacks"
	void Awake ()
	{
		// Setting this in Awake makes the reference available before any Start method runs, so
		// other scripts can use GroundController.instance from their own Start.
		instance = this;
	}

	/// <summary>
	/// Building a new array on each call gathers the six references for one loop.
	/// UnityEngine.Object's overloaded != also skips components that were destroyed. Stump1Anim is
	/// not in the list, so this call does not stop it.
	/// </summary>
	public void stopAllAnimations()
	{
		// The players' animations are set by match play; until then they are unset.
		foreach (Animation anim in new Animation[] { BatsmanAnim, RunnerAnim, BowlerAnim, WicketKeeperAnim, Fielder10Anim, MainUmpireAnim })
		{
			if (anim != null)
			{
				anim.Stop();
			}
		}
	}

	/// <summary>
	/// Only the two static CONTROLLER values change here: the current wickets return to 0 and the
	/// total becomes 2, whatever they held before; no field of this component is touched.
	/// </summary>
	public void SetEndlessMode(){
		CONTROLLER.currentMatchWickets = 0;
		CONTROLLER.totalWickets = 2;
	}

	/// <summary>
	/// GameObject is a reference type, so the caller gets the same object this component uses, and
	/// any change made through it, such as resizing or disabling, affects the collider here too.
	/// </summary>
	public GameObject ReturnBatCollider()
	{
		return batCollider;
	}

	/// <summary>
	/// This returns ballAngleForLegSideOffSideTracking, not the ballAngle field, so the two can
	/// differ, and callers get only the tracking value.
	/// </summary>
	public float ReturnBallAngle()
	{
		return ballAngleForLegSideOffSideTracking;
	}
	#endregion
}
