/*
 * Spawns damage and heal number popups from prefabs at fixed positions, each rotated like the
 * object named Boss found in Awake. The amount is written into the popup's child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateDamageText : MonoBehaviour 
{
	public Transform damageTransform;

	public GameObject DamagePrefab;
	public GameObject HealDamagePrefab;
	public GameObject EnemyDamagePrefab;

	void Awake()
	{
		damageTransform = GameObject.Find ("Boss").transform;
	}

	public void CreateDamagePopup(int damage, string Element)
	{
		GameObject tmpTextPopup = (GameObject)Instantiate(DamagePrefab, new Vector3(-1f, 145.0f, 0), damageTransform.rotation);
		tmpTextPopup.GetComponentInChildren<Text>().text = damage.ToString();
	}

	public void PopupEnemyDamage(int damage)
	{
		// Enemy and heal popups share a lower spawn point than CreateDamagePopup's.
		GameObject tmpTextPopup = (GameObject)Instantiate(EnemyDamagePrefab, new Vector3(0f, 85.0f, 0), damageTransform.rotation);
		tmpTextPopup.GetComponentInChildren<Text>().text = damage.ToString();
	}

	public void PopupHealDamage(int damage)
	{
		GameObject tmpTextPopup = (GameObject)Instantiate(HealDamagePrefab, new Vector3(0f, 85.0f, 0), damageTransform.rotation);
		tmpTextPopup.GetComponentInChildren<Text>().text = damage.ToString();
	}
}
