/*
 * Button hooks that show or hide the SkullSkill object.
 */
using UnityEngine;

public class SkullSkillController : MonoBehaviour {

	public GameObject SkullSkill;

	public void OpenSkullSkill(){
		SkullSkill.SetActive (true);
	}

	public void CloseSkullSkill(){
		SkullSkill.SetActive (false);
	}
}
