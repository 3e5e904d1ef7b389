/*
 * At start this sets the spread angle that all shotguns share, and higher accuracy gives a smaller
 * angle.
 */
using UnityEngine;

[System.Serializable]
public class GunProperties : MonoBehaviour
{
	public int gunAccuracy;
	private float accuracyToOffset;
	public GunProperties()
	{
		gunAccuracy = 3;
		accuracyToOffset = 3f;
	}
	
	public virtual void Start()
	{
		// This is float division: accuracy 3 gives 1, 6 gives 0.5, and 0 gives infinity instead of
		// an exception.
		Shotgun.gunOffsetAngle = accuracyToOffset / gunAccuracy;
	}
	
	public virtual void Update()
	{
	}
}
