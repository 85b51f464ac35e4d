/*
 * As soon as the Loading scene starts, a coroutine loads, asynchronously, the scene whose name was
 * put in Global's loadName.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	private float time;
	private int nowFram= 0;
	//asynchronous
	AsyncOperation async;
	
	private int progress = 0;
	float fps = 10f;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene() 
	{
		async = Application.LoadLevelAsync(Global.GetInstance().loadName);
		yield return async;
	}

}
