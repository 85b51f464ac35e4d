using UnityEngine;

/// <summary>
/// Tells whether the device is online: isConnect is true while the internet is reachable.
/// </summary>
public class TestNetwork : MonoBehaviour {

	public bool isConnect;

	void Update () {
		isConnect = Application.internetReachability != NetworkReachability.NotReachable;
	}
}
