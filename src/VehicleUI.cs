/*
 * Runs one truck level: Start applies the saved sound settings, spawns the chosen truck, switches
 * on that level's obstacle set and hands the truck to the pedal buttons, steering wheel, camera
 * follower and arrow. A one-second coroutine counts elapsed time until the shared
 * GameConstant.gameFinish flag is set. Each call to the public UpdatePenalty counts a lost load,
 * shrinks the progress bar and ends the run on the fourth loss. LateUpdate watches
 * GameConstant.winner, then saves the star rating, unlocks the next level and shows the win screen
 * once. The result-screen buttons load scenes chosen by their object names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class VehicleUI : MonoBehaviour
{

		private GameObject currentvehicle;
		private RaycastHit hit ;
		public Camera cm;
	private VehicleController vhCtr;
	
	public UILabel dlog ;
	
	private GameObject firstCam;
	private GameObject secondCam;

	public GameObject music, soundAcc, breaksnd, engineSnd, crashSnd, timeOutSnd,levelUpSnd,gameFinishSnd, containerloss;
	public GameObject scrPanel, crashScr, winnerScr, timeOutScr, loading;
	public GameObject homeBtn,moreGameBtn, MOREGAMEbTN, tryAgainBtn, NextLvlBtn;
	public GameObject[] obsArr;
	
	public UILabel lvlTxt;
	public UILabel popUpLvlTxt;
	public ArrowDirection arrowObj;

	public GameObject[] lightArr;

	bool mouseIsUp = true ;
	
	public UILabel penalty,timerTxt;
	public UIProgressBar progressObj;
	int baseTime = 0;
	public GameObject acci,brk,steer;
	public SmoothFollow smObj;
	
	/// <summary>
	/// Finger ids for the pedal and steering touches, where -1 means no finger; OnApplicationPause
	/// puts the accelerator and brake ids back to -1.
	/// </summary>
	int acciFingId = -1;
	int steerFingId = -1;
	int brkFingId = -1;
 
	/// <summary>
	/// Latches once the win is handled, so LateUpdate runs its win block a single time even though
	/// GameConstant.winner stays true.
	/// </summary>
	bool winSt = false;
	/// <summary>
	/// Grows by 30 with each UpdatePenalty call; a value above 90 ends the run.
	/// </summary>
	int penaltyVal = 0;
	
	static Dictionary<string, int> ax;
	
	/// <summary>
	/// Writes this level's star count into the pipe-separated starData string in PlayerPrefs,
	/// keeping every other level's entry as stored.
	/// </summary>
	void postStarData(int remTime)
	{
		// With no saved data the nine fields stay null and joining a null adds nothing, so a first
		// save at level 3 with three stars looks like "||3||||||".
		string[] starFields = new string[9];
		string strData = PlayerPrefs.GetString("starData");
		if(strData != string.Empty)
		{
			starFields=	strData.Split('|');
			Debug.Log(starFields.Length);
		}
		string val = "0";
		// Stars follow the loads still on the truck: Start sets 6, which gives three stars, 5
		// gives two, 4 gives one and any other count gives zero.
		if(GameConstant.truckObjCount == 4)
		{
			val = "1";
		}
		else if(GameConstant.truckObjCount == 5)
		{
			val = "2";
		}
		else if(GameConstant.truckObjCount == 6)
		{
			val = "3";
		}
		
		string newStarData = string.Empty;
		// Copies each stored field and swaps in the new value at index levelNo-1, e.g. stored
		// "3|0|0" with levelNo 2 and five loads gives "3|2|0"; a level beyond the stored field
		// count gets no slot.
		for(int i=0;i<starFields.Length;i++)
		{
			if(i==GameConstant.levelNo-1)
			{
				newStarData = newStarData + val;
			}
			else
			{
				newStarData = newStarData + starFields[i];
			}
			if(i<starFields.Length-1)
			{
				newStarData = newStarData + "|";
			}
		}
		Debug.Log("result"+ newStarData);
		PlayerPrefs.SetString("starData", newStarData);
	}

	void Start ()
	{
		// Clears the shared result flags left from a previous run, so LateUpdate and the timer
		// start fresh.
		GameConstant.winner = false;
		GameConstant.wl1 = false;
		GameConstant.gameFinish = false;

		UIEventListener.Get(MOREGAMEbTN).onClick += OnBtnClick;
		UIEventListener.Get(homeBtn).onClick += OnBtnClick;
		UIEventListener.Get(NextLvlBtn).onClick += OnBtnClick;
		UIEventListener.Get(tryAgainBtn).onClick += OnBtnClick;
		UIEventListener.Get(moreGameBtn).onClick += OnBtnClick;

		// A saved value of 0 means the setting is off; a missing key also reads as 0.
		if(PlayerPrefs.GetInt("music") == 0)
		{
			music.GetComponent<AudioSource>().enabled = false;
		}
		else{
			music.GetComponent<AudioSource>().enabled = true;
		}
		if(PlayerPrefs.GetInt("snd") == 0)
		{
			soundAcc.GetComponent<AudioSource>().enabled = false;
			breaksnd.GetComponent<AudioSource>().enabled = false;
			engineSnd.GetComponent<AudioSource>().enabled = false;
			crashSnd.GetComponent<AudioSource>().enabled = false;
			timeOutSnd.GetComponent<AudioSource>().enabled = false;
			levelUpSnd.GetComponent<AudioSource>().enabled = false;
			gameFinishSnd.GetComponent<AudioSource>().enabled = false;
			containerloss.GetComponent<AudioSource>().enabled = false;
		}
		else
		{
			soundAcc.GetComponent<AudioSource>().enabled = true;
			breaksnd.GetComponent<AudioSource>().enabled = true;
			engineSnd.GetComponent<AudioSource>().enabled = true;
			crashSnd.GetComponent<AudioSource>().enabled = true;
			timeOutSnd.GetComponent<AudioSource>().enabled = true;
			levelUpSnd.GetComponent<AudioSource>().enabled = true;
			gameFinishSnd.GetComponent<AudioSource>().enabled = true;
			containerloss.GetComponent<AudioSource>().enabled = true;
		}
		engineSnd.GetComponent<AudioSource>().Play();
		GameConstant.finishType = 0;
		// Each run starts with six loads, which postStarData maps to three stars; UpdatePenalty
		// takes one away per loss.
		GameConstant.truckObjCount = 6;
		// Only the obstacle set for the current level is switched on, so obsArr needs an entry for
		// every level number.
		obsArr[GameConstant.levelNo-1].SetActive(true);
		StartCoroutine("timeIEnum");

						// Truck type 0, 1 or 2 picks both the prefab and its matching accelerate
						// clip; any other value leaves currentvehicle null.
						switch (GameConstant.truckType) {
			case 0:
				currentvehicle = (GameObject)Instantiate(Resources.Load ("truck0"));
				soundAcc.GetComponent<AudioSource>().clip =(AudioClip) Instantiate(Resources.Load("vichel_1 sound"));
				break;
						case 1:
				currentvehicle = (GameObject)Instantiate(Resources.Load ("truck1"));
				soundAcc.GetComponent<AudioSource>().clip =(AudioClip) Instantiate(Resources.Load("vichel_2 sound"));
				break;
						case 2:
				currentvehicle = (GameObject)Instantiate(Resources.Load ("truck2"));
				soundAcc.GetComponent<AudioSource>().clip =(AudioClip) Instantiate(Resources.Load("vichel_3 sound"));
				break;
			}


			if (currentvehicle != null) {
				// Places the truck at the start point while keeping the prefab's own height.
				currentvehicle.transform.position = new Vector3 (-2,currentvehicle.transform.position.y, 35.6751F);

				vhCtr = currentvehicle.GetComponent<VehicleController> ();
				
				// The camera target is the truck's child named com, looked up under the spawned
				// instance's own name.
				GameObject comObject = GameObject.Find (currentvehicle.name + "/com");
				Debug.Log(comObject);
				smObj.setTrget(comObject);
				vhCtr.SetAllSound(soundAcc);
				currentvehicle.rigidbody.isKinematic = true;
		}
		// The pedal buttons, the steering wheel and the arrow all receive the same spawned truck.
		acci.GetComponent<ButtonOnPress>().setVechContrl(currentvehicle);
		brk.GetComponent<ButtonOnPress>().setVechContrl(currentvehicle);
		steer.GetComponent<rotateSteer>().updateVechileContl(vhCtr);
		arrowObj.currentVechile = currentvehicle;
		
		StartCoroutine("showBanerCor");
	}
	
	/// <summary>
	/// Waits half a second and then ends with no further work.
	/// </summary>
	IEnumerator showBanerCor()
	{
		yield return new WaitForSeconds(0.5F);
		
	}
	
	/// <summary>
	/// Routes each result-screen button by its GameObject name; retry, next and close all load
	/// loadingPage, and next level works because LateUpdate has already advanced
	/// GameConstant.levelNo.
	/// </summary>
	void  OnBtnClick(GameObject obj){  
		Debug.Log (obj.name);
		switch (obj.name) {
		case "moregame":
			Application.OpenURL ("market://search?q=pub:Sample+Studio");
						break;
		case "tryAgain":
			Application.LoadLevel ("loadingPage");
			break;
		case "nextBtn":
			Application.LoadLevel ("loadingPage");
			break;
		case "mainMenu":
			
			Application.LoadLevel ("menuPage");
			break;
		case "close":
			Application.LoadLevel ("loadingPage");
			break;
		}
	}

	// Update is called once per frame
	void  LateUpdate (){
		if(GameConstant.winner && !winSt)
		{
			winSt = 	true;
			currentvehicle.rigidbody.isKinematic = true;
			GameConstant.gameFinish = true;
			GameConstant.finishType =2;
			GameConstant.wl1 = false;GameConstant.wl2 = false;GameConstant.wl3 = false;
			// Called before levelNo is advanced, so the stars land in the slot of the level just
			// played.
			postStarData(baseTime);
			soundAcc.GetComponent<AudioSource>().enabled = false;
			breaksnd.GetComponent<AudioSource>().enabled = false;
			engineSnd.GetComponent<AudioSource>().enabled = false;
			if(GameConstant.levelNo < 9)
			{
				// The next level is unlocked only when this level is the highest one reached, so
				// replaying an earlier level leaves saved progress alone.
				if(PlayerPrefs.GetInt("level")==GameConstant.levelNo){
					levelUpSnd.GetComponent<AudioSource>().Play();
					PlayerPrefs.SetInt("level",GameConstant.levelNo+1);
				}

				popUpLvlTxt.text = "Level "+GameConstant.levelNo.ToString() +" Complete";
				GameConstant.levelNo++;
				NextLvlBtn.SetActive(true);
				tryAgainBtn.SetActive(false);
			}
			else if(GameConstant.levelNo == 9)
			{
				gameFinishSnd.GetComponent<AudioSource>().Play();
				popUpLvlTxt.text = "Game Finish";
				// Level 9 is the last one, so the counter wraps to 1 for the next load.
				GameConstant.levelNo = 1;
				NextLvlBtn.SetActive(true);
				tryAgainBtn.SetActive(false);
			}
			else
			{
				levelUpSnd.GetComponent<AudioSource>().Play();
			}
			scrPanel.SetActive(true);
			winnerScr.SetActive(true);	
		}
	}
		
	/// <summary>
	/// Adds one and shows it, then after a one-second wait restarts itself unless gameFinish is
	/// set, so the label counts 1, 2, 3 seconds while the run lasts.
	/// </summary>
	IEnumerator timeIEnum()
	{
		baseTime++;
		timerTxt.text = baseTime.ToString();
		yield return new WaitForSeconds(1.0F);
		if(!GameConstant.gameFinish)
		{
			if(baseTime != 0)
			{
				StartCoroutine("timeIEnum");
			}
		}
	}
	
	/// <summary>
	/// Shows the loading panel and forces a garbage collection, then yields on the async load so
	/// the panel is hidden only after the scene finishes loading.
	/// </summary>
	IEnumerator loadScene(string loadscene) {  
		loading.SetActive(true);
		System.GC.Collect ();
		// The Application loads the Scene in the background as the current Scene runs.
		AsyncOperation async = Application.LoadLevelAsync(loadscene);
		
		// Wait until the level finish loading
		
		yield return async;
		loading.SetActive(false);
		
	} 
	
	/// <summary>
	/// Each call adds 30 penalty points and removes one load; after the fourth call penaltyVal is
	/// 120 and the run ends with finishType 3.
	/// </summary>
	public void UpdatePenalty()
	{
		if(!GameConstant.winner)
		{
			penaltyVal = penaltyVal+30;
			GameConstant.truckObjCount--;
			penalty.text = penaltyVal.ToString();	
			containerloss.GetComponent<AudioSource>().Play();
			if(penaltyVal <100)
			{
				// Cuts the bar by 30% of its current value rather than of its full length: 1.0
				// becomes 0.7, then 0.49, then 0.343 over the first three losses.
				progressObj.value = progressObj.value - (progressObj.value * 30/100);
			}
			// Reached only above 90, meaning from the fourth loss on, which stops the driving
			// sounds and shows the time-out screen.
			if(penaltyVal > 90)
			{
			
				soundAcc.GetComponent<AudioSource>().enabled = false;
				breaksnd.GetComponent<AudioSource>().enabled = false;
				engineSnd.GetComponent<AudioSource>().enabled = false;
				timeOutSnd.GetComponent<AudioSource>().Play();
           
				currentvehicle.rigidbody.isKinematic = true;
				GameConstant.gameFinish = true;
				GameConstant.finishType =3;
				scrPanel.SetActive(true);
				timeOutScr.SetActive(true);
			}		
		}

	}
	
	/// <summary>
	/// On pause the throttle goes to 0 and the brake to full, so the truck does not keep
	/// accelerating while the app is in the background.
	/// </summary>
	void OnApplicationPause(bool pause) {
    if (pause) {
		vhCtr.updateVert(0);
			soundAcc.GetComponent<AudioSource>().Stop();
			acciFingId =-1;
			vhCtr.updateBrake(1);
			brkFingId =-1;
    }
	
}

}
