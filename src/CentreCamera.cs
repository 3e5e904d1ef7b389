/*
 * Draws a fixed Center button that resets this object's rotation to identity when clicked.
 */
using System;
using UnityEngine;

[Serializable()]
public class CentreCamera : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(590, 470, 350, 150), "Center"))
		{
			transform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}

	public virtual void Main()
	{
	}
}
