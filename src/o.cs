/*
 * Calling GoPro opens an external store page through Application.OpenURL. Start and Update do
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class o : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void GoPro()
	{
		Application.OpenURL(("https://play.google.com/store/apps/details?id=ca.telleren.clayhunter2"));
	}
}
