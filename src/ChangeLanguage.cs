/*
 * Fills the UI Text on this object with the row for myCode from the comma-separated Language asset
 * in Resources. It uses the saved language's column, font and font size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLanguage : MonoBehaviour {

	string[][] LanguageData;

	Font[] font = new Font[2];
	int Code;

	public int myCode;
	public int[] fontSize;

	void Awake(){
		//讀取
		TextAsset ReadString =Resources.Load("Language",typeof(TextAsset))as TextAsset;
		string[] lines = ReadString.text.Split ('\n'); 

		// 讀取Csv，依照逗點區隔
		LanguageData = new string[lines.Length ][];        
		for(int i = 0 ; i < lines.Length ; i++)
			LanguageData[i] = lines[i].Split(','); 

		font [0] = Resources.Load ("Font/EN", typeof(Font)) as Font;
		font [1] = Resources.Load ("Font/CN", typeof(Font)) as Font;
	}

	// Use this for initialization
	void Start () {
		SetLanguage ();
	}

	public void SetLanguage(){

		string text = string.Empty;
		// None saved yet (0) reads as 1, English, so no index below is -1.
		int type = Mathf.Max (PlayerPrefs.GetInt ("Language"), 1);

		// Row 0 and the last split line are never read. Code stays 0, so the first column holds
		// the id, and a later matching row overwrites an earlier one. If no row matches, the text
		// is set to empty.
		for (int z = 1; z < LanguageData.Length-1; z++) {

			if (myCode == int.Parse (LanguageData[z] [Code])) {
				text = LanguageData [z] [type];
			}
		}
			
		// Language 1 takes font[0] (Font/EN) and fontSize[0]; language 2 takes font[1] (Font/CN)
		// and fontSize[1].
		gameObject.GetComponent <Text> ().fontSize =	fontSize[type-1];
		gameObject.GetComponent <Text> ().font = font[type-1];
		gameObject.GetComponent <Text> ().text = text;
	}
}
