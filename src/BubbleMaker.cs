/*
 * Spawns bubble notes and beat markers on a fixed rhythm while the GameController is in the
 * Gameing state. Update starts one spawn coroutine at a time, guarded by isCreateBubbles. Each
 * coroutine clears that flag after its last wait, so the next pattern begins only when the
 * previous one ends. Each step picks at random between a bubble in one lane and one or two empty
 * beats, and every fourth beat also spawns an end line. A cue flag lets a pending cue text appear
 * after a beat.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BubbleMaker : MonoBehaviour 
{
	bool isCreateBubbles;
	bool isCreateEndLine;
	bool isCreateCue = true;
	bool isStartCue;
	public bool isCueText;

	public GameObject BubblePrefab;
	public GameObject endLinePrefab;
	public GameObject cuePercentPrefab;

	int noteSpaceNote;
	/// <summary>
	/// Beat length in seconds. Each pattern waits two of these per beat, so one bubble pattern
	/// takes about 1.194 s.
	/// </summary>
	float notesSpace41 = 0.597f;
	float noteSpace81 = 0.2985f;
	
	Vector3 position1 = new Vector3(-7.6f, -20, 0);
	Vector3 position2 = new Vector3(-3.8f, -20, 0);
	Vector3 position3 = new Vector3(0, -20, 0);
	Vector3 position4 = new Vector3(3.7f, -20, 0);
	Vector3 position5 = new Vector3(7.5f, -20, 0);
	Vector3 endLinePos = new Vector3(0, -20, 0);

	public string cueText = string.Empty;

	public GameController GC;

	public int BossState = 1;

	/// <summary>
	/// Bubble reads this in Start to avoid repeating the last element, then overwrites it. 5
	/// matches no element, so the first bubble is unrestricted.
	/// </summary>
	public int previousElement = 5;

	void Update ()
	{
		if (GC._turnstate == GameController.TurnState.Gameing) 
		{
			if(isCreateBubbles == false)
			{
				isCreateBubbles = true;
				CreateBubbles();
			}

			if (isStartCue == false) 
			{
				isStartCue = true;
				StartCoroutine(WaitAndStartCreateCue(notesSpace41));
			}
			
		}
	}

	void CreateBubbles()
	{
		if (BossState == 2) 
		{
			// Random.Range with ints excludes the upper bound, so this yields 0 to 3. Values 0 to
			// 2 place a bubble in lanes 1 to 3 and 3 gives a single empty beat, so this mode never
			// uses the outer lanes.
			int randomNum = Random.Range(0, 4);
			if (randomNum == 0) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position2, 1));
			}
			else if (randomNum == 1) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position3, 2));
			}
			else if (randomNum == 2) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position4, 3));
			}
			else if (randomNum == 3 || randomNum == 4)
			{
				StartCoroutine (CreateSpaceBubble (notesSpace41, 1));
			}
			else
			{
				StartCoroutine (CreateSpaceBubble (notesSpace41, 2));
			}
		}
		else
		{
			// Yields 0 to 5: lanes 0 to 4, or one empty beat for 5.
			int randomNum = Random.Range(0, 6);
			if (randomNum == 0) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position1, 0));
			}
			else if (randomNum == 1) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position2, 1));
			}
			else if (randomNum == 2) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position3, 2));
			}
			else if (randomNum == 3) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position4, 3));
			}
			else if (randomNum == 4) 
			{
				StartCoroutine (CreateElementBubble (notesSpace41, position5, 4));
			}
			else if (randomNum == 5 || randomNum == 6) 
			{
				StartCoroutine (CreateSpaceBubble (notesSpace41, 1));
			}
			else
			{
				StartCoroutine (CreateSpaceBubble (notesSpace41, 2));
			}
		}
	}

	IEnumerator WaitAndStartCreateCue(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		isCreateCue = false;
	}

	/// <summary>
	/// Spawns the cue popup only when isCueText has been set. The text is consumed and cleared, so
	/// each cue shows once.
	/// </summary>
	void WaitAndCreatCue()
	{
		if (isCueText == true) {
			isCueText = false;
			GameObject tmpCuePercent = Instantiate(cuePercentPrefab, new Vector3(-2.8f, -20, 0), Quaternion.identity) as GameObject;
			tmpCuePercent.GetComponentInChildren<Text>().text = cueText;
			cueText = string.Empty;
		}
		isCreateCue = false;
	}

	IEnumerator CreateElementBubble(float waitTime, Vector3 position, int posIndex)
	{
		//notes signal
		GameObject tmpBubble = Instantiate(BubblePrefab, position, Quaternion.identity) as GameObject;
		CreateEndLine ();
		tmpBubble.GetComponent<Bubble>().PosIndex = posIndex;
		
		yield return new WaitForSeconds(waitTime);
		if (isCreateCue == false) 
		{
			isCreateCue = true;
			WaitAndCreatCue ();
		}
		
		//wait next (other) notes
		yield return new WaitForSeconds (waitTime);
		isCreateBubbles = false;
	}

	IEnumerator CreateSpaceBubble(float waitTime, int severalNotes)
	{
		if (severalNotes == 1) 
		{
			CreateEndLine ();
			
			yield return new WaitForSeconds(waitTime);
			if (isCreateCue == false) 
			{
				isCreateCue = true;
				WaitAndCreatCue ();
			}
			
			//wait next (other) notes
			yield return new WaitForSeconds (waitTime);
			isCreateBubbles = false;
		}
		else if (severalNotes == 2) 
		{
			CreateEndLine ();
			
			yield return new WaitForSeconds(waitTime);
			if (isCreateCue == false) 
			{
				isCreateCue = true;
				WaitAndCreatCue ();
			}
			
			//wait next (other) notes
			yield return new WaitForSeconds(waitTime);
			CreateEndLine ();
			
			yield return new WaitForSeconds(waitTime);
			if (isCreateCue == false) 
			{
				isCreateCue = true;
				WaitAndCreatCue ();
			}
			
			//wait next (other) notes
			yield return new WaitForSeconds(waitTime);
			isCreateBubbles = false;
		}
		
	}

	void CreateEndLine()
	{
		noteSpaceNote += 1;
		// Counts beats. On the fourth call an end line is spawned and the count restarts, so lines
		// appear at beats 4, 8, 12 and so on.
		if (noteSpaceNote == 4) 
		{
			Instantiate (endLinePrefab, endLinePos, Quaternion.identity);
			noteSpaceNote = 0;
		}
	}
}
