using UnityEngine;

/// <summary>
/// Picks the language on the first launch only: 2 for Chinese and 1 for anything else. It then
/// removes itself.
/// </summary>
public class SetLanguage : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		if (PlayerPrefs.GetInt ("isSetLanguage") != 1) {
			PlayerPrefs.SetInt ("isSetLanguage", 1);

			if (IsChineseSystem ()) {
				PlayerPrefs.SetInt ("Language", 2);
			} else {
				PlayerPrefs.SetInt ("Language", 1);
			}
		}

		Destroy (this);

	}

	/// <summary>
	/// True on a Chinese system, Simplified or Traditional.
	/// </summary>
	public static bool IsChineseSystem () {
		return Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional;
	}

}
