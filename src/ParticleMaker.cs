/*
 * Spawns effect prefabs at fixed world positions for bubble feedback, text popups, shield breaks
 * and hits. Callers choose the prefab by a string and the place by an index.
 */
using UnityEngine;

public class ParticleMaker : MonoBehaviour {

	public GameObject YesBubble;
	public GameObject NoBubble;
	public GameObject Nowbubble;
	public GameObject elementBubble;
	public GameObject Critical;
	public GameObject Weak;
	public GameObject shieldBreak;
	public GameObject hit;
	public GameObject hitHeal;

	private float moveX = 1.07f;
	private float PosY = 0.66f;

	float[] AllhitHealPosX = new float[] { -2.09f,-1.09f,0,0.75f,2.28f};
	float AllhitHealPosY = 1.48f;


	public void CreateParticle(int posIndex, string whichParticle){
		Vector3 CreatePos = new Vector3 ();

		// Index 0 gives x = -2.14, 1 gives -1.07, 2 gives 0 and 3 gives 1.07. Index 4 and every
		// other value, negatives included, fall through to 2.14.
		if (posIndex == 0) {
			CreatePos = new Vector3 (moveX * -2, PosY, 0);
		} else if (posIndex == 1) {
			CreatePos = new Vector3 (-moveX, PosY, 0);
		} else if (posIndex == 2) {
			CreatePos = new Vector3 (0, PosY, 0);
		} else if (posIndex == 3) {
			CreatePos = new Vector3 (moveX, PosY, 0);
		} else {
			CreatePos = new Vector3 (moveX * 2, PosY, 0);
		}

		// Any name other than Yes, No or Element spawns nothing.
		if (whichParticle == "Yes") {
			Instantiate (YesBubble, CreatePos, Quaternion.identity);
		} else if (whichParticle == "No") {
			Instantiate (NoBubble, CreatePos, Quaternion.identity);
		} else if (whichParticle == "Element") {
			Instantiate (elementBubble, CreatePos, Quaternion.identity);
		}
	}

	public void CreateNowBubbleParticle(Transform tmpGameobject){
		GameObject tmpObj = Instantiate (Nowbubble) as GameObject;

		// Parenting the bubble and then zeroing its localPosition puts it exactly on the given
		// transform, so it moves with that transform.
		tmpObj.transform.parent = tmpGameobject;
		tmpObj.transform.localPosition = Vector3.zero;
	}

	public void CreateTextParticle(string particleName){
		if (particleName == "Critical") {
			Vector3 createPos = new Vector3 (6.3f, 13f, 0);
			Instantiate (Critical, createPos, Quaternion.identity);

		} else if (particleName == "Weak") {
			Vector3 createPos = new Vector3 (-6.3f, 13f, 0);
			Instantiate (Weak, createPos, Quaternion.identity);
		}

	}

	public void CreateShieldBreakParticle(int PosIndex){
		Vector3 createPos = Vector3.zero;

		// Indices 1 to 3 step 0.33 along x at height 1.4; any other index leaves the effect at the
		// world origin.
		if (PosIndex == 1) {
			createPos = new Vector3 (1.85f, 1.4f, 0f);
		} else if (PosIndex == 2) {
			createPos = new Vector3 (2.18f, 1.4f, 0);
		} else if (PosIndex == 3) {
			createPos = new Vector3 (2.51f, 1.4f, 0);
		}
		Instantiate (shieldBreak, createPos, Quaternion.identity);
	}
	public void CreateHitParticle(string whichSkill){
		// PriestHit spawns a heal hit at each of the five fixed x positions. Each spawned prefab
		// must carry HitAnimation, which receives the skill name.
		if (whichSkill == "PriestHit") {
				for(int i=0;i<AllhitHealPosX.Length;i++){
					Vector3 createPos = new Vector3(AllhitHealPosX[i],AllhitHealPosY,0);
					GameObject hitObject = Instantiate (hitHeal, createPos, Quaternion.identity) as GameObject;
					HitAnimation hAni = hitObject.GetComponent<HitAnimation> ();
					hAni.SetAnimation (whichSkill);
				}
				
		} else {
				// Any other skill spawns one hit at a random point with x from -1.23 to 1.27 and y
				// from 3.04 to 4.21.
				Vector3 createPos = new Vector3 (Random.Range (-1.23f, 1.27f), Random.Range (3.04f, 4.21f), 0);
				 GameObject hitObject = Instantiate (hit, createPos, Quaternion.identity) as GameObject;
				 HitAnimation hAni = hitObject.GetComponent<HitAnimation> ();
				 hAni.SetAnimation(whichSkill);
			}
	}

}
