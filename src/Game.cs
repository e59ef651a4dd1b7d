/*
 * Runs one timed parking level. Each frame it counts timeLeft down, shows it as mm:ss, switches
 * the parked and not-parked sprites, and sets the result message. OutOfTime, the public Crashed,
 * and NextLevel (called while carParked is true) each stop the countdown and turn on setTimer.
 * After timerDelay seconds, Update then reloads the scene or loads the next one. Start looks up
 * the UI objects by name, and Update uses them every frame.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	UISprite parkingNo;
	UISprite parkingYes;
	UILabel lblTime;
	UILabel lblMessage;

	
	bool restartLevel;
	bool nextLevel;
	bool setTimer;
	float timer;
	public float timerDelay;
	public float timeLeft;
	int min,sec;
			
			
	
	bool runTimer = true;
	public GUISkin skin;
	
	bool outOfTime;
	bool crashed;
	GameObject carObject;
	
	public bool carParked;
	
	Car carScript;

	bool help;

	GameObject uiRoot;
	
	void Awake(){

	}
	
	// Use this for initialization
	void Start () {


		SA_Singleton <UM_AdManager>.instance.Init();


		uiRoot = GameObject.Find("UI Root");

		parkingNo = GameObject.Find("ParkingNo").GetComponent<UISprite>();
		parkingYes = GameObject.Find("ParkingYes").GetComponent<UISprite>();
		lblTime = GameObject.Find("LblTime").GetComponent<UILabel>();
		lblMessage = GameObject.Find("LblMessage").GetComponent<UILabel>();

		
	}
	
	// Update is called once per frame
	void Update () {
		// These use the value from before this frame's decrement. For example, a timeLeft of 125.7
		// casts to 125, which gives min 2 and sec 5.
		min = (int)timeLeft / 60;
		sec = (int)timeLeft % 60;


		if (runTimer ){
			if (timeLeft > 0){
				timeLeft -= 1 * Time.deltaTime;
			}else{
				// OutOfTime clears runTimer, so this branch runs only once.
				timeLeft = 0;
				OutOfTime();
			}
		}
		
		
		
		// If both flags are set, restartLevel is checked first, so the restart wins.
		if (setTimer){
			if (timer < timerDelay){
				timer += 1 * Time.deltaTime;
			}else{
				timer = 0;
				if (restartLevel){
					RestartLevel();
				}
				else if (nextLevel){
					LoadNewLevel();
				}
			}
		}
		
		
		// carParked stays true, so NextLevel runs every frame until the level is lost; its soundsucces
		// guard keeps the ad and sound to once per scene load.
		if (carParked && !crashed && !outOfTime){
			NextLevel();
		}
		
		
		// This reloads at once without waiting for timerDelay, and RestartLevel also requests an
		// interstitial ad.
		if (Input.GetKeyDown(KeyCode.R)){
			RestartLevel();
		}
		
		if (Input.GetKeyUp (KeyCode.F1)){
			if (help){
				help = false;
			}else{
				help = true;
			}
		}
		
		lblTime.text = FormatTime();
		
		if (!carParked){
			parkingNo.enabled = true;
			parkingYes.enabled = false;
		}else{
			parkingNo.enabled = false;
			parkingYes.enabled = true;
		}

		// The crash message takes priority over the out-of-time message. If neither is set, the
		// text is left as it is.
		if (crashed){
			lblMessage.text = "Crashed! Try Again.";
		}else if(outOfTime){
			lblMessage.text = "Out Of Time! Try Again.";
		}
		
		
		if (nextLevel && !crashed){
			lblMessage.color = Color.green;
			lblMessage.text = "Congratulations!";
		}
	}
	
	/// <summary>
	/// The car is found by the "car" tag, so an object with that tag and a Car component must
	/// exist.
	/// </summary>
	public void OutOfTime(){
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;

		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		carScript.OutOfTime();
	}
	
	bool soundcrashed;
	/// <summary>
	/// The gameover sound plays only on the first call, but the flags are set on every call.
	/// </summary>
	public void Crashed(){
		if (!soundcrashed){
			AudioClip clip = (AudioClip)Resources.Load("gameover", typeof(AudioClip));
			AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, 0.1f);
			soundcrashed = true;
		}
		crashed = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	bool soundsucces;
	/// <summary>
	/// Every call repeats SetCompleted and Car.Clear. Only the ad and the sound are guarded.
	/// </summary>
	public void NextLevel(){
		if (!soundsucces){
			SA_Singleton <UM_AdManager>.instance.StartInterstitialAd();
			AudioClip clip = (AudioClip)Resources.Load("success", typeof(AudioClip));
			AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, 0.1f);
			soundsucces = true;
		}
		nextLevel = true;
		setTimer = true;
		runTimer = false;
		
		// The key is built from the scene build index, so index 3 gives "Level 3".
		MadLevelManager.MadLevelProfile.SetCompleted("Level " + Application.loadedLevel, true);
		
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		carScript.Clear();
	}
	
	public void RestartLevel(){
		
		SA_Singleton <UM_AdManager>.instance.StartInterstitialAd();
		// This reloads the current scene by build index.
		Application.LoadLevel(Application.loadedLevel);		
	}
	
	public void LoadNewLevel(){
		if(MadLevelManager.MadLevel.HasNext()){
			// This loads the next build index. When HasNext is false, it goes to "Level Select"
			// instead.
			Application.LoadLevel(Application.loadedLevel + 1);
		}else{
			MadLevelManager.MadLevel.LoadLevelByName("Level Select");
		}
	}
	void OnGUI(){

	}
	
	/// <summary>
	/// Each part is padded to two digits, so min 1 and sec 7 give "01:07".
	/// </summary>
	string FormatTime(){
		string time;
		if (min < 10){
			time = "0" + min.ToString() + ":";
		}else{
			time = min.ToString() + ":";
		}
		
		if (sec < 10){
			time = time + "0" + sec.ToString();
		}else{
			time = time + sec.ToString();
		}
		
		return time;
	}
}
