/*
 * Saves a gun button's label text as the chosen gun, which GunSetup reads when a scene starts.
 */
using UnityEngine;

[System.Serializable]
public class GunSelector : MonoBehaviour
{
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void SelectGun()
	{
		// GetComponentInChildren also checks this object itself and takes the first Text it finds.
		string gun = GetComponentInChildren<UnityEngine.UI.Text>().text;
		PlayerPrefs.SetString("Selected Gun", gun);
	}
}
