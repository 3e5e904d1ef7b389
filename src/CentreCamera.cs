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
		// Fixed pixel rect that is not scaled to screen size; it resets rotation to identity.
		if (GUI.Button(new Rect(((float)590),((float)470),((float)350),((float)150)), "Center"))
		{
			((Component)this).transform.rotation = Quaternion.Euler(((float)0),((float)0),((float)0));
		};
	}

	public virtual void Main()
	{
	}
}
