/*
 * Tracks which of three wanted posters is selected, by ordinal, with 0 meaning none, and shows or
 * hides the shared confirm UI.
 */
using UnityEngine;

public class WantedPostersManager : MonoBehaviour
{
	public WantedPoster wp1;
	public WantedPoster wp2;
	public WantedPoster wp3;

	public int nowWantedPosterOrdinal;

	public GameObject YesNoUI;

    public void OffWantedPoster()
    {
        if (nowWantedPosterOrdinal == 1)
        {
            // PlayBackward itself calls SetAllActiveOff, so the reset below repeats that work. An
            // ordinal outside 1 to 3 goes straight to the reset.
            wp1.PlayBackward();
        }
        else if (nowWantedPosterOrdinal == 2)
        {
            wp2.PlayBackward();
        }
        else if (nowWantedPosterOrdinal == 3)
        {
            wp3.PlayBackward();
        }
        
        nowWantedPosterOrdinal = 0;

		PlayerAndLevelSaveData.gm.SelectedLevelName = string.Empty;

		SetAllActiveOff ();
    }

	public void SetAllActive() {
		YesNoUI.SetActive (true);
	}

	public void SetAllActiveOff() {
		YesNoUI.SetActive (false);

		nowWantedPosterOrdinal = 0;

		PlayerAndLevelSaveData.gm.SelectedLevelName = string.Empty;
	}
}
