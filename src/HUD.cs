/*
 * Runs the level countdown and the in-game buttons, with one script placed on several objects and
 * each instance choosing its job from its GameObject's name. Only the instance named TimeLabel
 * runs the timer: Start loads the level's time from UserPrefs.levelsTimeArray, and a chain of
 * one-second Invoke calls counts down, declares game over at zero, then waits in timeStop until
 * FixedUpdate adds time back. Button instances route clicks through OnClick, which also passes
 * every click to the camera-control selection. The selection lives in
 * UserPrefs.currentCameraControl as one of the ids TOP to EYE.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	private int totalCarsInLevel;
	/// <summary>
	/// Toggled by the camera button; it is per instance, so only the instance named CameraIBtn
	/// changes it.
	/// </summary>
	private bool isCameraControlPanelVisible = false;

	/// <summary>
	/// Seconds left as the timer keeps them; copied to UserPrefs.currentLevelTime on every tick so
	/// other code sees the same value.
	/// </summary>
	private int timeLeft;
	private UILabel timeLabel;
	private UIPanel cameraControlsPanel;
	private UIImageButton topBtn;
	private UIImageButton centerBtn;
	private UIImageButton bottomBtn;
	private UIImageButton topLeftBtn;
	private UIImageButton topRightBtn;
	private UIImageButton centerLeftBtn;
	private UIImageButton centerRightBtn;
	private UIImageButton bottomLeftBtn;
	private UIImageButton bottomRightBtn;
	private UIImageButton eyeBtn;

	/// <summary>
	/// Sprite names for the eye button and the nine point buttons, in their pressed and unpressed
	/// looks.
	/// </summary>
	private string cameraEyeControlImageNameActive = "Eye_Level_P";
	private string cameraEyeControlImageNameDeactive = "Eye_Level_Up";
	private string cameraSideControlImageNameActive = "Camera_Point_Press";
	private string cameraSideControlImageNameDeactive = "Camera_Point_Up";
	private UIImageButton previousBtn;
	/// <summary>
	/// Camera-control ids stored in UserPrefs.currentCameraControl; switchCameraControlButtons
	/// depends on them running 1 to 10 in button order.
	/// </summary>
	public static int TOP = 1;
	public static int CENTER = 2;
	public static int BOTTOM = 3;
	public static int TOP_LEFT = 4;
	public static int TOP_RIGHT = 5;
	public static int CENTER_LEFT = 6;
	public static int CENTER_RIGHT = 7;
	public static int BOTTOM_LEFT = 8;
	public static int BOTTOM_RIGHT = 9;
	public static int EYE = 10;

	/// <summary>
	/// Runs on every instance, so each one looks up the time label and all camera buttons by tag,
	/// and each one resets the selection to BOTTOM.
	/// </summary>
	void Start(){
		timeLabel = GameObject.FindGameObjectWithTag ("timeLabel").GetComponent<UILabel> ();
		// currentLevel indexes levelsTimeArray directly, so it must lie within the array's bounds.
		UserPrefs.currentLevelTime = UserPrefs.levelsTimeArray[UserPrefs.currentLevel];
		timeLabel.text = "" + UserPrefs.currentLevelTime;
		initializeCameraControlButtons ();
	
		if (gameObject.name.Equals ("TimeLabel")) {
			GA.API.Design.NewEvent("PlayArea:Start");
			InstantiateInvokeMethod();
		}

		// Set without calling switchCameraControlButtons, so no button is highlighted until the
		// panel is first shown.
		UserPrefs.currentCameraControl = HUD.BOTTOM;
	}

	void FixedUpdate(){
		if(gameObject.name.Equals ("TimeLabel") && UserPrefs.isTimeNeedToAdd){
			// This is a one-shot flag, cleared before the time is added. After game over, the time
			// is added to currentLevelTime and the time-over menu is removed; timeStop restarts the
			// countdown, once. In play it goes straight into timeLeft. For example, timeLeft 5 plus 10
			// becomes 15, and the next PLAY tick shows 14.
			UserPrefs.isTimeNeedToAdd = false;
			if(PlayPref.gameState == PlayPref.GameStatus.GAMEOVER){
				UserPrefs.currentLevelTime += (int)UserPrefs.timeToAddAfterThisPark;
				Destroy(GameObject.FindGameObjectWithTag("TimeOver(Clone)"));
			}else{
				timeLeft = timeLeft + (int)UserPrefs.timeToAddAfterThisPark;
			}

		}
	}

	/// <summary>
	/// Starts the chain: each tick schedules the next, so a single countdown runs as long as this
	/// is called once. With 60 seconds the label reads 59 after the first second.
	/// </summary>
	void InstantiateInvokeMethod(){
		timeLeft = UserPrefs.currentLevelTime;
		Invoke ("timeCountDown", 1);
	}

	/// <summary>
	/// Runs once a second. Outside PLAY the count holds, but the tick still reschedules itself, so
	/// a pause freezes the timer without ending the chain.
	/// </summary>
	void timeCountDown(){
		if(PlayPref.gameState == PlayPref.GameStatus.PLAY){
			timeLeft--;
		}
		timeLabel.text = "" + timeLeft;
		UserPrefs.currentLevelTime = timeLeft;
		// At zero the bus is made kinematic so it stops responding to physics, and the chain
		// passes to timeStop instead of scheduling another tick.
		if(UserPrefs.currentLevelTime <= 0){
			if(UserPrefs.isFreeDrivingMode){
				UserPrefs.isTimeoverFreeRide = true;
			}
			GameObject.FindGameObjectWithTag("Bus").rigidbody.isKinematic = true;
			PlayPref.gameState = PlayPref.GameStatus.GAMEOVER;
			Instantiate(Resources.Load("SubMenus/TimeOver"));
			Invoke("timeStop",1);
		}else{
			Invoke ("timeCountDown", 1);
		}
	}

	/// <summary>
	/// Polls each second while no time is left. Once FixedUpdate raises currentLevelTime above
	/// zero, play and the countdown resume from that value, unless the level was completed in the
	/// meantime, in which case the chain just ends.
	/// </summary>
	void timeStop(){
		if(UserPrefs.currentLevelTime <= 0){
			Invoke ("timeStop", 1);
		}else if(PlayPref.gameState != PlayPref.GameStatus.LEVELCOMPLETE){
			PlayPref.gameState = PlayPref.GameStatus.PLAY;
			timeLeft = UserPrefs.currentLevelTime;
			timeLabel.text = "" + timeLeft;
			Invoke ("timeCountDown", 1);
		}
	}

	/// <summary>
	/// Each tag must be on an active object at Start; a failed lookup gives null, and GetComponent
	/// on it then throws.
	/// </summary>
	void initializeCameraControlButtons(){
		cameraControlsPanel = GameObject.FindGameObjectWithTag ("CarSpritePanelHud").GetComponent <UIPanel>();
		topBtn = GameObject.FindGameObjectWithTag ("TopCameraBtn").GetComponent <UIImageButton>();
		centerBtn = GameObject.FindGameObjectWithTag ("CenterCameraBtn").GetComponent <UIImageButton>();
		bottomBtn = GameObject.FindGameObjectWithTag ("BottomCameraBtn").GetComponent <UIImageButton>();
		topLeftBtn = GameObject.FindGameObjectWithTag ("TopLeftCameraBtn").GetComponent<UIImageButton> ();
		topRightBtn = GameObject.FindGameObjectWithTag ("TopRightCameraBtn").GetComponent<UIImageButton> ();
		centerLeftBtn = GameObject.FindGameObjectWithTag ("CenterLeftCameraBtn").GetComponent<UIImageButton> ();
		centerRightBtn = GameObject.FindGameObjectWithTag ("CenterRightCameraBtn").GetComponent<UIImageButton> ();
		bottomLeftBtn = GameObject.FindGameObjectWithTag ("BottomLeftCameraBtn").GetComponent<UIImageButton> ();
		bottomRightBtn = GameObject.FindGameObjectWithTag ("BottomRightCameraBtn").GetComponent<UIImageButton> ();
		eyeBtn = GameObject.FindGameObjectWithTag ("eyeBtn").GetComponent<UIImageButton> ();
	}

	/// <summary>
	/// Which branch runs depends on this object's name. Home opens the level-end menu and pauses
	/// only during play with no menu open; settings freezes the bus and sets STAGE; isMenu and
	/// isSettings keep a second menu from opening on top.
	/// </summary>
	void OnClick(){
		if (gameObject.name.Equals ("HomeIBtn") && !PlayPref.isMenu
		    && PlayPref.gameState == PlayPref.GameStatus.PLAY) {
			Instantiate(Resources.Load("SubMenus/LevelEnd"));
			PlayPref.isMenu = true;
			PlayPref.gameState = PlayPref.GameStatus.PAUSE;
		} else if (gameObject.name.Equals ("CameraIBtn")){
			// Showing the panel re-applies the stored choice so the matching button is
			// highlighted; hiding only sets alpha to 0.
			isCameraControlPanelVisible = !isCameraControlPanelVisible;
			if(isCameraControlPanelVisible){
				cameraControlsPanel.alpha = 1;
				switchCameraControlButtons(UserPrefs.currentCameraControl);
			}else{
				cameraControlsPanel.alpha = 0;
			}
		} else if(gameObject.name.Equals ("SettingIBtn") && PlayPref.gameState == PlayPref.GameStatus.PLAY
		          		&& !PlayPref.isSettings){
			GameObject.FindGameObjectWithTag("Bus").rigidbody.isKinematic = true;
			PlayPref.gameState = PlayPref.GameStatus.STAGE;
			Instantiate(Resources.Load("SubMenus/Settings"));
			PlayPref.isSettings = true;
		}
		
		// Runs after every branch; on objects whose names match no camera button it does nothing.
		checkCameraControlPressed ();
	}
	
	void deactiveAllCameraControls(){
		topBtn.target.spriteName = cameraSideControlImageNameDeactive;
		topBtn.hoverSprite = topBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		centerBtn.target.spriteName = cameraSideControlImageNameDeactive;
		centerBtn.hoverSprite = centerBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		bottomBtn.target.spriteName = cameraSideControlImageNameDeactive;
		bottomBtn.hoverSprite = bottomBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		topLeftBtn.target.spriteName = cameraSideControlImageNameDeactive;
		topLeftBtn.hoverSprite = topLeftBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		topRightBtn.target.spriteName = cameraSideControlImageNameDeactive;
		topRightBtn.hoverSprite = topRightBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		centerLeftBtn.target.spriteName = cameraSideControlImageNameDeactive;
		centerLeftBtn.hoverSprite = centerLeftBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		centerRightBtn.target.spriteName = cameraSideControlImageNameDeactive;
		centerRightBtn.hoverSprite = centerRightBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		bottomLeftBtn.target.spriteName = cameraSideControlImageNameDeactive;
		bottomLeftBtn.hoverSprite = bottomLeftBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		bottomRightBtn.target.spriteName = cameraSideControlImageNameDeactive;
		bottomRightBtn.hoverSprite = bottomRightBtn.normalSprite = cameraSideControlImageNameDeactive;
		
		eyeBtn.target.spriteName = cameraEyeControlImageNameDeactive;
		eyeBtn.hoverSprite = eyeBtn.normalSprite = cameraEyeControlImageNameDeactive;
	}
	
	/// <summary>
	/// Maps the clicked object's name, not its tag, to a camera-control id.
	/// </summary>
	void checkCameraControlPressed () {
		if (gameObject.name == "TopIBtn") {
			switchCameraControlButtons(HUD.TOP);
		} else if (gameObject.name == "TopLeftIBtn") {
			switchCameraControlButtons(HUD.TOP_LEFT);
		} else if (gameObject.name == "TopRightIBtn") {
			switchCameraControlButtons(HUD.TOP_RIGHT);
		} else if (gameObject.name == "CenterIBtn") {
			switchCameraControlButtons(HUD.CENTER);
		} else if (gameObject.name == "CenterLeftIBtn") {
			switchCameraControlButtons(HUD.CENTER_LEFT);
		} else if (gameObject.name == "CenterRightIBtn") {
			switchCameraControlButtons(HUD.CENTER_RIGHT);
		} else if (gameObject.name == "BottomIBtn") {
			switchCameraControlButtons(HUD.BOTTOM);
		} else if (gameObject.name == "BottomLeftIBtn") {
			switchCameraControlButtons(HUD.BOTTOM_LEFT);
		} else if (gameObject.name == "BottomRightIBtn") {
			switchCameraControlButtons(HUD.BOTTOM_RIGHT);
		} else if (gameObject.name == "EyeBtn") {
			switchCameraControlButtons(HUD.EYE);
		}
	}
	
	/// <summary>
	/// Clears every button's look, then marks the one for index. A new choice also sets
	/// UserPrefs.isCameraControlSelected, while picking the current choice again only re-marks it.
	/// The active branches change normalSprite but not hoverSprite, which stays on the unpressed
	/// image. An index outside 1 to 10 that differs from the current one leaves all buttons
	/// unmarked but is still stored.
	/// </summary>
	void switchCameraControlButtons(int index){
		deactiveAllCameraControls ();
		if (UserPrefs.currentCameraControl != index && index == HUD.TOP) {
			topBtn.target.spriteName = cameraSideControlImageNameActive;
			topBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index==HUD.CENTER){
			centerBtn.target.spriteName = cameraSideControlImageNameActive;
			centerBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index==HUD.BOTTOM){
			bottomBtn.target.spriteName = cameraSideControlImageNameActive;
			bottomBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index == HUD.TOP_LEFT){
			topLeftBtn.target.spriteName = cameraSideControlImageNameActive;
			topLeftBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index == HUD.TOP_RIGHT){
			topRightBtn.target.spriteName = cameraSideControlImageNameActive;
			topRightBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index == HUD.CENTER_LEFT){
			centerLeftBtn.target.spriteName = cameraSideControlImageNameActive;
			centerLeftBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index == HUD.CENTER_RIGHT){
			centerRightBtn.target.spriteName = cameraSideControlImageNameActive;
			centerRightBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index == HUD.BOTTOM_LEFT){
			bottomLeftBtn.target.spriteName = cameraSideControlImageNameActive;
			bottomLeftBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index == HUD.BOTTOM_RIGHT){
			bottomRightBtn.target.spriteName = cameraSideControlImageNameActive;
			bottomRightBtn.normalSprite = cameraSideControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl != index && index == HUD.EYE){
			eyeBtn.target.spriteName = cameraEyeControlImageNameActive;
			eyeBtn.normalSprite = cameraEyeControlImageNameActive;
			UserPrefs.isCameraControlSelected = true;
		}else if(UserPrefs.currentCameraControl == index){
			// Re-marks the current choice; the buttons are in id order, from TOP = 1 to EYE = 10.
			UIImageButton currentBtn = new UIImageButton[]{topBtn, centerBtn, bottomBtn, topLeftBtn, topRightBtn, centerLeftBtn, centerRightBtn, bottomLeftBtn, bottomRightBtn, eyeBtn}[index - 1];
			currentBtn.target.spriteName = index == HUD.EYE ? cameraEyeControlImageNameActive : cameraSideControlImageNameActive;
			currentBtn.normalSprite = currentBtn.target.spriteName;
		}
		
		// Stored even when unchanged, so FrontCameraControlScript reads the newest id when it next
		// switches views.
		UserPrefs.currentCameraControl = index;
		print("Hud " + UserPrefs.isCameraControlSelected + " and " + UserPrefs.currentCameraControl);

	}
}
