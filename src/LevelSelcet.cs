/*
 * Handles button events for moving between scenes and panels. Selecting a level stores its stage
 * and level, and each load method puts a scene name in Global before opening the Loading scene,
 * which then loads that name. Stage and level are kept both in static fields shared by every
 * instance and in the instance fields s and l, which LoadingGame reads from the EventControoler
 * object.
 */
using UnityEngine;

public class LevelSelcet : MonoBehaviour {

	public static bool openLevelPanel ;
	public static bool openPlayPanel ;
	public static bool isQuit;
	public static bool isMoveNext;
	public Animator anim;

	public static string stage;
	public static string level;
	public static int stageInt;
	public static int levelInt;

	public string s;
	public string l;

	public bool openBomb;
	public bool openStar;
	public bool openLoveOrTime;
	public bool openRandomItem;
	public static bool forRepaintLevel;
	public static string language = "CH";
	public static string pressNow_LevelName = string.Empty;
	public bool isPause;

	public GameObject voiceControll;
	public AudioClip bgmSource;

	public bool isTeachMallItem;
	public int itemTeachIndex;

	/// <summary>
	/// Outside the Start scene, the MusicBox source first gets bgmSource at the saved musicVolume
	/// and normal pitch. timeScale is set back to 1 so a paused game does not stay paused in the
	/// next scene.
	/// </summary>
	public void GotoScene_Satge(){
		if (Application.loadedLevelName != "Start") {
			AudioSource source = GameObject.Find ("MusicBox").GetComponent<AudioSource> ();
			AudioSource voice = GameObject.Find ("soundVD").GetComponent<AudioSource> ();
			source.clip = bgmSource;
			source.volume = PlayerPrefs.GetFloat ("musicVolume");
			source.pitch = 1;

			LevelSelcet.isQuit = true;
		}
		Global.GetInstance().loadName = "Stage" ;
		Application.LoadLevel("Loading");
		Time.timeScale = 1;
	}
	
	
	public void GotoScene_Game(){
		Application.LoadLevel("Game");
	}
	
	
	public void OpenGUI(GameObject ob){
		ob.SetActive(true);
	}
	public void CloseGUI(GameObject ob ){
		ob.SetActive(false);
	}

	public void setLevel(GameObject ob){
		
		pressNow_LevelName = ob.name;
		
		ChangeStageLevelInfo();
	}
	
	
	
	/// <summary>
	/// Stage 1, level 1 goes through the Story scene; every other level goes straight to Game.
	/// </summary>
	public void LoadingGame(){
		if (GameObject.Find ("EventControoler").GetComponent <LevelSelcet> ().s == "1" && GameObject.Find ("EventControoler").GetComponent <LevelSelcet> ().l == "1" ) {
			Global.GetInstance().loadName = "Story" ;
			Application.LoadLevel("Loading");
		} 
		else {
			Global.GetInstance().loadName = "Game" ;
			Application.LoadLevel("Loading");
		}
	}
	public void RePlayGame(){
		AudioSource source = GameObject.Find ("MusicBox").GetComponent<AudioSource> ();
		AudioSource voice = GameObject.Find ("soundVD").GetComponent<AudioSource> ();
		source.clip = bgmSource;
		source.volume = PlayerPrefs.GetFloat ("musicVolume");
		source.pitch = 1;

		Global.GetInstance().loadName = "Game" ;
		Application.LoadLevel("Loading");
	}
	
	
	/// <summary>
	/// A level button named "2-3" gives stage "2", level "3", stageInt 2 and levelInt 3. A name
	/// without '-' or with non-numeric parts throws.
	/// </summary>
	public void ChangeStageLevelInfo(){
		
		string pat = pressNow_LevelName;
		
		string[] splitPat = pat.Split('-');
		stage =  splitPat[0];
		level =  splitPat[1];
		s = stage;
		l = level;
		stageInt = int.Parse (splitPat[0]);
		levelInt = int.Parse (splitPat[1]);
	}



}
