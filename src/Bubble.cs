/*
 * Drives one bubble note. On spawn it picks one of five elements that differs from the last
 * element recorded on the shared BubbleMaker, and takes that element's sprite, tag and name. Each
 * frame it rises and may slide sideways to another lane. It removes itself once the GameController
 * leaves the Gameing state. On touching the object named TouchdownPrefab it rewards the Hero or
 * feeds enemy energy, reports its lane for particles, plays a sound and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Bubble : MonoBehaviour 
{
	GameController GMC;
	BubbleMaker BM;

	float moveTopSpeed = 6.0f;
	float moveX = 3.8f;
	float moveHorizontalSpeed = 40.0f;
	float destroyTime = 3.0f;

	bool isMovedR;
	bool isMovedL;
	bool isMoveTop = true;

	Vector3 targetPosition = new Vector3 ();

	public Sprite[] ElementSprite; 
	public int ElementNum;

	/// <summary>
	/// Relative weights for elements 0 to 4. Start walks their running sums 12.5, 25, 37.5, 50,
	/// 62.5, so a roll of 30 lands on element 2.
	/// </summary>
	float[] bubbleChance = { 12.5f, 12.5f, 12.5f, 12.5f, 12.5f };
	string[] Element = { "Wood", "Water", "Fire", "Electric", "Dark" };

	public int PosIndex;
	public int moveTimes;

	public GameObject bubbleSoundEffect;
	public GameObject noBubbleSoundEffect;

	void Awake ()
	{
		GMC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		BM = GameObject.FindGameObjectWithTag("GameController").GetComponent<BubbleMaker>();
	}

	void Start () 
	{
		float allChance = 0.0f;
		for (int i = 0; i < bubbleChance.Length; i++) 
		{
			allChance += bubbleChance[i];
		}

		// The first roll is uniform over 0 to 4. The weighted loop only runs while the pick equals
		// the previous bubble's element, so consecutive bubbles get different elements.
		// BubbleMaker starts previousElement at 5, which matches no index, so the first bubble
		// keeps its first roll.
		ElementNum = Random.Range(0, 5);
		while (ElementNum == BM.previousElement) 
		{
			float random = Random.Range(0.0f, allChance);

			if (random <= bubbleChance[0]) 
			{
				ElementNum = 0;
			}
			else if (random <= bubbleChance[0] + bubbleChance[1]) 
			{
				ElementNum = 1;
			}
			else if (random <= bubbleChance[0] + bubbleChance[1] + bubbleChance[2]) 
			{
				ElementNum = 2;
			}
			else if (random <= bubbleChance[0] + bubbleChance[1] + bubbleChance[2] + bubbleChance[3]) 
			{
				ElementNum = 3;
			}
			else if (random <= bubbleChance[0] + bubbleChance[1] + bubbleChance[2] + bubbleChance[3] + bubbleChance[4]) 
			{
				ElementNum = 4;
			}
		}
		BM.previousElement = ElementNum;
		// ElementSprite needs at least five entries, ordered like the Element array.
		GetComponent<SpriteRenderer>().sprite = ElementSprite[ ElementNum ];
		gameObject.tag = Element [ElementNum];
		name = Element[ElementNum];
	}

	void Update () 
	{
		if (isMoveTop == true) 
		{
			transform.Translate(0f, moveTopSpeed * Time.deltaTime, 0f);
		}
		if (isMovedR == true) 
		{
			transform.Translate(moveHorizontalSpeed * Time.deltaTime, 0f, 0f);
			// The slide can overshoot by up to one frame's step, so x is snapped back to the
			// target before PosIndex shifts by moveTimes lanes.
			if (transform.position.x > targetPosition.x) 
			{
				transform.position = new Vector3(targetPosition.x, transform.position.y, transform.position.z);
				PosIndex += moveTimes;
				isMovedR = false;
			}
		}
		if (isMovedL == true) 
		{
			transform.Translate(-moveHorizontalSpeed * Time.deltaTime, 0f, 0f);
			if (transform.position.x < targetPosition.x) 
			{
				transform.position = new Vector3(targetPosition.x, transform.position.y, transform.position.z);
				PosIndex -= moveTimes;
				isMovedL = false;
			}
		}
		// Any state other than Gameing removes the bubble, even mid-slide.
		if (GMC._turnstate != GameController.TurnState.Gameing) 
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// direction 0 slides right, anything else slides left, by moveTimes lanes of 3.8 units each; for
	/// example 2 lanes from x -3.8 targets x 3.8.
	/// </summary>
	public void ChangePositionX (int direction, int tmpMoveTimes)
	{
		// Kept so Update can shift PosIndex by the same lane count once the slide ends.
		moveTimes = tmpMoveTimes;
		if (direction == 0) 
		{
			//往右移
			isMovedR = true;
			targetPosition = transform.position + new Vector3(moveX * moveTimes, 0.0f, 0.0f);
		}
		else 
		{
			//往左移
			isMovedL = true;
			targetPosition = transform.position + new Vector3(-moveX * moveTimes, 0.0f, 0.0f);
		}
	}

	public void NowBubbleIsMe ()
	{
		GMC.PassNowBubbleIsMe(gameObject.transform);
		// Half alpha marks the bubble reported to GameController; NowBubbleNotMe restores full
		// opacity.
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
	}

	public void NowBubbleNotMe ()
	{
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	}

	void OnTriggerEnter (Collider other)
	{
		if (gameObject.name == "Sword" && other.gameObject.name == "TouchdownPrefab")
		{
			other.gameObject.GetComponent<Hero>().BasicAttack();
			GMC.PassParticlePos(PosIndex, "Yes");
			Instantiate(bubbleSoundEffect, Vector3.zero, Quaternion.identity);
			Destroy(gameObject);
			
		}
		else if (gameObject.name == "Heart" && other.gameObject.name == "TouchdownPrefab") 
		{
			other.gameObject.GetComponent<Hero>().BasicHeal();
			GMC.PassParticlePos(PosIndex, "Yes");
			Instantiate(bubbleSoundEffect, Vector3.zero, Quaternion.identity);
			Destroy(gameObject);
			
		}
		else if (gameObject.name == "Shield" && other.gameObject.name == "TouchdownPrefab") 
		{
			GMC.PassParticlePos(PosIndex, "Yes");
			Instantiate(bubbleSoundEffect, Vector3.zero, Quaternion.identity);
			Destroy(gameObject);
			
		}
		else if (other.gameObject.name == "TouchdownPrefab") 
		{
			// The element tag set in Start must equal the touchdown object's tag to count as a
			// hit. A match adds 1 hero energy and 1 combo; a mismatch adds 1 enemy energy and
			// resets the combo.
			if (gameObject.tag == other.gameObject.tag) 
			{


				other.gameObject.GetComponent<Hero>().AddHeroEnergy(1, Element[ElementNum], PosIndex);
				GMC.PassParticlePos(PosIndex, "Yes");

				Instantiate(bubbleSoundEffect, Vector3.zero, Quaternion.identity);

				GMC.AddCombo(1);
				Destroy(gameObject);
			}
			else 
			{


				GMC.PassParticlePos(PosIndex, "No");

				Instantiate(noBubbleSoundEffect, Vector3.zero, Quaternion.identity);

				GMC.AddEnemyEnergy(1);
				GMC.ResetCombo();
				Destroy(gameObject);
			}
		}
	}

	IEnumerator WaitAndDestroyMe(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}
}
