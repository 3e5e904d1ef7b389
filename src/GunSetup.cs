/*
 * Spawns the gun whose TrophyDetails name matches the saved selection and puts it in place of a
 * placeholder transform.
 */
using UnityEngine;

[System.Serializable]
public class GunSetup : MonoBehaviour
{
	public GameObject[] guns;
	public Transform gunSpot;
	public virtual void Start()
	{
		// The key is written by GunSelector. The second argument is the gun used when nothing has
		// been saved.
		string gunName = PlayerPrefs.GetString("Selected Gun", "Browning B15 Grade 9");
		print("Gun setup: Selecting " + gunName);
		foreach (var gun in guns)
		{
			TrophyDetails temp = gun.GetComponent<TrophyDetails>();
			// Every entry in guns needs a TrophyDetails component, or this line throws. The break
			// below means only the first match is used.
			if (temp.trophyName == gunName)
			{
				print("Found " + gunName);
				// The copy takes the placeholder's position, rotation, scale and parent, and then
				// the placeholder is destroyed. If no gun matches, the placeholder stays.
				GameObject gunInGame = Instantiate(gun, gunSpot.transform.position, gunSpot.rotation);
				gunInGame.transform.localScale = gunSpot.localScale;
				gunInGame.transform.parent = gunSpot.parent;
				Destroy(gunSpot.gameObject);
				break;
			}
		}
	}
	
	public virtual void Update()
	{
	}
}
