/*
 * Makes a wanted poster clickable. The first click selects it, copies its monster's code, name and
 * stats into the shared save data, shows the manager's confirm UI and plays the forward animation.
 * The next click plays the poster back and clears the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class WantedPoster : MonoBehaviour
{
	private WantedPostersState _wantedpostersstate;
	private Animator _animator;
	public string myMonsterCode = string.Empty;
	public string myMonsterName = string.Empty;
	public int myWantedPosterOrdinal;
	public int myMonsterHP;
	public int myMonsterATK;
	public int myMonsterReward;
	private WantedPostersManager WPM;

	public enum WantedPostersState
	{
		Backward,
		Foward
	}

	void Awake ()
	{
		_animator = gameObject.GetComponent<Animator> ();
		// Requires a GameObject named exactly "Wanted Posters Handler" that has a
		// WantedPostersManager.
		WPM = GameObject.Find ("Wanted Posters Handler").GetComponent<WantedPostersManager> ();
	}

	void OnMouseDown()
	{
		Instantiate (Resources.Load ("Sound/Click_Sound"));

		switch (_wantedpostersstate) 
		{
		case WantedPostersState.Backward:
			PlayFoward ();
			break;
		case WantedPostersState.Foward:
			PlayBackward ();
			break;
		}
	}

	void PlayFoward() {
		// Ordinal 0 means no poster is selected, so this click is ignored while another poster is
		// out. The manager maps ordinals 1 to 3 to its three posters.
		if (WPM.nowWantedPosterOrdinal == 0) 
		{
			WPM.nowWantedPosterOrdinal = myWantedPosterOrdinal;

			PlayerAndLevelSaveData.gm.SelectedLevelName = myMonsterCode;
			PlayerAndLevelSaveData.gm.MonsterName = myMonsterName;
			PlayerAndLevelSaveData.gm.MonsterHP = myMonsterHP;
			PlayerAndLevelSaveData.gm.MonsterATK = myMonsterATK;
			PlayerAndLevelSaveData.gm.MonsterReward = myMonsterReward;

			WPM.SetAllActive();

			_animator.enabled = true;
			_animator.Play ("foward", -1, 0.0f);
			_wantedpostersstate = WantedPostersState.Foward;
		}
	}

	public void PlayBackward ()
	{
		WPM.SetAllActiveOff ();

		_animator.Play ("backward", -1, 0f);
		_wantedpostersstate = WantedPostersState.Backward;
	}
}
