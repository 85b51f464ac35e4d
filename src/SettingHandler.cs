using UnityEngine;
using UnityEngine.UI;

public class SettingHandler : MonoBehaviour
{

	public AudioSource AS;

	public Image music_img, sound_img;

	public Sprite[] music, sound;

	public ChangeLanguage[] setting_Text, ResetAll_Text, CreditAll_Text;

	public GameObject resetCheck_board, credit_board;

	void Awake()
	{
		// Requires an object named "MusicBox" with an AudioSource in the scene.
		AS = GameObject.Find ("MusicBox").GetComponent<AudioSource> ();
	}

	void Start(){
		if (music_img) {
			CheckMusicBtnImage ();
		}
		if (sound_img) {
			CheckSoundBtnImage ();
		}
	}

	public void InitMusic()
	{
		AS.volume = 1;
		if (!AS.isPlaying) {
			AS.Play ();
		}
		PlayerPrefs.SetInt ("isOpenMusic", 0);
	}

	public void InitSound()
	{
		PlayerPrefs.SetInt ("isOpenSound", 0);
	}

	public void LoadMusicSetting()
	{
		// Flag 0 means on; a missing key reads as 0, so music defaults to on.
		if (PlayerPrefs.GetInt ("isOpenMusic") == 0) {
			AS.volume = 1;
			if (!AS.isPlaying) {
				AS.Play ();
			}
		} else {
			AS.volume = 0;
			AS.Stop ();
		}
	}

	private void CheckMusicBtnImage()
	{
		// The flag doubles as the sprite index, so music needs a sprite at 0 (on) and 1 (off).
		music_img.sprite = music [PlayerPrefs.GetInt ("isOpenMusic")];
	}

	private void CheckSoundBtnImage()
	{
		sound_img.sprite = sound [PlayerPrefs.GetInt ("isOpenSound")];
	}

	public void SetMusic()
	{
		if (PlayerPrefs.GetInt ("isOpenMusic") == 0) {
			AS.volume = 0;
			AS.Stop ();
			PlayerPrefs.SetInt ("isOpenMusic", 1);
		} else {
			AS.volume = 1;
			AS.Play ();
			PlayerPrefs.SetInt ("isOpenMusic", 0);
		}
		CheckMusicBtnImage ();
	}

	public void SetSound()
	{
		if (PlayerPrefs.GetInt ("isOpenSound") == 0) {
			PlayerPrefs.SetInt ("isOpenSound", 1);
		} else {
			PlayerPrefs.SetInt ("isOpenSound", 0);
		}
		CheckSoundBtnImage ();
	}

	public void ChangeLanguage()
	{
		if (PlayerPrefs.GetInt ("Language") == 1) {
			PlayerPrefs.SetInt ("Language", 2);
		} else {
			PlayerPrefs.SetInt ("Language", 1);
		}

		// Runs on every call, so on first use or after a reset the system language overrides the
		// toggle above: Chinese systems (Simplified or Traditional too) get 2, others get 1.
		if (PlayerPrefs.GetInt ("isSetLanguage") != 1) {
			PlayerPrefs.SetInt ("isSetLanguage", 1);
			if (SetLanguage.IsChineseSystem ()) {
				PlayerPrefs.SetInt ("Language", 2);
			} else {
				PlayerPrefs.SetInt ("Language", 1);
			}
		}

		foreach (ChangeLanguage c in setting_Text) {
			c.SetLanguage ();
		}
		// Hidden boards are skipped; their texts are refreshed when opened instead.
		if (resetCheck_board.activeSelf) {
			foreach (ChangeLanguage c in ResetAll_Text) {
				c.SetLanguage ();
			}
		}
		if (credit_board.activeSelf) {
			foreach (ChangeLanguage c in CreditAll_Text) {
				c.SetLanguage ();
			}
		}
	}
		
	public void OpenResetUI()
	{
		resetCheck_board.SetActive (true);
		foreach (ChangeLanguage c in ResetAll_Text) {
			c.SetLanguage ();
		}
	}

	public void CloseResetUI()
	{
		if (resetCheck_board) {
			resetCheck_board.SetActive (false);
		}
	}
		
	public void ResetRecord()
	{
		// Deleting everything returns both flags to 0, so the icons show "on" and the music is
		// turned back on to match.
		PlayerPrefs.DeleteAll ();
		LoadMusicSetting ();
		CheckMusicBtnImage ();
		CheckSoundBtnImage ();
		// Called after the wipe so the language falls back to the system default.
		this.ChangeLanguage ();
		// The kept save data still holds the old levels; dropping it lets the next scene's own
		// one, with the default levels, take over.
		if (PlayerAndLevelSaveData.gm != null) {
			Destroy (PlayerAndLevelSaveData.gm.gameObject);
			PlayerAndLevelSaveData.gm = null;
		}
	}

	public void OpenCredittUI()
	{
		credit_board.SetActive (true);
		foreach (ChangeLanguage c in CreditAll_Text) {
			c.SetLanguage ();
		}
	}

	public void CloseCredittUI()
	{
		if (credit_board) {
			credit_board.SetActive (false);
		}
	}

}
