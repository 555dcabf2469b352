/*
 * Turns touch and mouse input into player actions and draws an on-screen shoot button and a
 * countdown timer. Awake caches the FPSController, GunHanddle and its Gun before Start runs, and
 * Start then finds scene objects and restarts the timer. Each frame that the static Gamepause flag
 * is false, Update sends button taps and TouchScreenVal input to GunHanddle (shoot, zoom) and
 * FPSController (aim, move, jump). OnGUI works out the time left from the static startTime, which
 * ResetTimer sets.
 */
using UnityEngine;
using System;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Unity adds an FPSController when this component is added, so the GetComponent call in Awake can
/// find one.
/// </summary>
[RequireComponent(typeof (FPSController))]
public class FPSInputController : MonoBehaviour {
  GameObject mobileControls;
	public static bool hideZoomer;
    private Gun _gun;
    private GunHanddle gunHanddle;
    private FPSController FPSmotor;
	public TouchScreenVal touchMove; 
	public TouchScreenVal touchAim;
	public TouchScreenVal touchShoot;
	public TouchScreenVal touchZoom;
	GameObject PlayerN;
	public Texture2D ShootingBt;
	private GUITexture BulletReloadBtn;
	public GUITexture ShootingBtn;
	public GUITexture ZommingBtn;
	private bool isHide;
	public GUITexture healthBar;
	GUITexture closeButton;
	GameObject GunView;
	private GameObject TargetMessage;
	private bool targetmsgbool; 
	private GameObject PausePage;
	private GUITexture Pause_BG;
	private GUITexture Home_BT;
	private GUITexture Reset;
	private GUITexture More_BT;
	private GUITexture PuaseButton;
	/// <summary>
	/// This flag is static, so every instance and other scripts share it. While it is true, Update
	/// ignores all input and OnGUI hides the timer.
	/// </summary>
	public static bool Gamepause = false;
	private GUITexture  Blackpatch;
	private GUITexture CloseBtn;
	private GUITexture timerpatch;
	Vector3 playerPos1;
	Vector3 playerPos1_2;
	Vector3 playerPos1_3;
	Vector3 playerPos1_4;
	Vector3 playerPos1_5;
	Vector3 playerPos1_6;
	Vector3 playerPos1_7;
	Vector3 playerPos1_8;
	Vector3 playerPos1_9;
	Vector3 playerPos1_10;
	Vector3 playerPos2;
	Vector3 playerPos2_2;
	Vector3 playerPos2_3;
	Vector3 playerPos2_4;
	Vector3 playerPos2_5;
	Vector3 playerPos2_6;
	Vector3 playerPos2_7;
	Vector3 playerPos2_8;
	Vector3 playerPos2_9;
	Vector3 playerPos2_10;
	private Font myFont;
	public static float  initTime; public static float startTime;
	private GUIStyle myStyle = new GUIStyle(); 
	int totalTime;
	string timstring;
	public static float restSeconds;
	public static int roundedRestSeconds; 
    private int displaySeconds;
    private int displayMinutes;
	public int countDownSeconds;
    string text;
    
    void Start()
    {
        Debug.Log(this.gameObject.name+" name");
		hideZoomer=false;
		mobileControls =  GameObject.Find("MobileControlls") ;
        Gamepause = false;
		Application.targetFrameRate = 60;

		PlayerN = GameObject.Find ("PlayerN");

        isHide = false;

		GunView = GameObject.Find ("GunView");

		ResetTimer ();
		
    }

    void Awake()
    {
        FPSmotor = GetComponent<FPSController>();
        // GunHanddle must be on this same GameObject, because the Gun lookup on the next line runs
        // on it and its children.
        gunHanddle = GetComponent<GunHanddle>();
        _gun = gunHanddle.GetComponentInChildren<Gun>();
    }

    void ShootActive()
    {
    }

    void ShootInactive()
    {
    }

    void Update()
	{
        if (Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }
        if (!Gamepause)
        {
            // This is set every frame while not paused, so several fingers are read at once.
            Input.multiTouchEnabled = true;

            // Each touch that begins this frame is tested once, at its own position, against the
            // buttons.
            foreach (Touch Firetouch in Input.touches)
            {
                    if (Firetouch.phase == TouchPhase.Began)
                    {
                        if (ShootingBtn.GetScreenRect().Contains(Firetouch.position))
                        {
                            gunHanddle.Shoot();
                        }
                        // This test is separate from the shoot test, so a touch inside both rects
                        // both shoots and zooms.
                        if (ZommingBtn.GetScreenRect().Contains(Firetouch.position))
                        {
                            gunHanddle.Zoom();



                        }
                    }
            }
            Vector2 rotationVector = touchMove.OnDragDirection(true);
            FPSmotor.Aim(rotationVector);
            //Movement
            Vector2 inputVector = touchMove.OnTouchDirection(false);
            // The 2D stick value is laid on the ground plane (x to x, y to z) with zero height, so
            // the stick never moves the player up or down.
            FPSmotor.Move(new Vector3(inputVector.x, 0f, inputVector.y));
            FPSmotor.Jump(Input.GetButton("Jump"));

            // firing
            if (touchShoot.OnTouchPress())
            {
                gunHanddle.Shoot();
            }

            // zooming
            if (touchZoom.OnTouchPress())
            {
                gunHanddle.Zoom();
            }
        }
	}

    /// <summary>
    /// This is static, so other scripts can restart the countdown from the current Time.time.
    /// </summary>
    public static void ResetTimer()
    {
        startTime = Time.time;
    }


	void OnGUI () { 
		if (ShootingBt) {
			
			
			float btsize = Screen.height * 0.158f;
			// The negative factors push the button right of and below the centre. With a height of
			// 1000, btsize is 158, so x = width/2 + 387.1 and y = 500 + 75.5.
			GUI.DrawTexture(new Rect (Screen.width*0.5f - btsize*-2.45f, Screen.height*0.5f - btsize*-0.478f, btsize, btsize), ShootingBt); 
		}
         myStyle.font = myFont;
         myStyle.normal.textColor = Color.cyan;
		 myStyle.fontSize = 35;
		float Timer = Time.time - startTime;
			totalTime = (int)Mathf.Round (initTime-Timer);

			// countDownSeconds is the level's time, set in the scene.
			restSeconds = countDownSeconds- Timer;
			// Rounding up keeps a part-second on screen. For example, 65.3 seconds left becomes
			// 66, which shows as 01:06.
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);
			displayMinutes = roundedRestSeconds / 60;
			displaySeconds = roundedRestSeconds % 60;
			timstring = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
			// The time left is still worked out while paused, but it is only drawn when the game
			// is not paused.
			if (!Gamepause) {
				GUI.Label (new Rect (Screen.width/2.22f, Screen.height/15f, Screen.width/3,Screen.height/3), timstring, myStyle);
            }
	}
		private void MovingControls(Vector2 position)
    {
    }
   
}
