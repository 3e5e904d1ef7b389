/*
 * When a position message arrives, this places and turns the object for a numbered shooting
 * position, then asks for the camera to be re-centred.
 */
using UnityEngine;

[System.Serializable]
public class Gameplay : MonoBehaviour
{
	public Vector3 startPosition;
	public bool shouldMovePosition;
	public Gameplay()
	{
		// Values saved in the inspector can replace these defaults after construction.
		startPosition = new Vector3(0, 0, 4);
		shouldMovePosition = true;
	}
	
	public virtual void Start()
	{
		Messenger.instance.Listen("position",this);
		new MessageSetPosition(1);
		
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void _SetPosition (MessageSetPosition msg)
	{
		if (shouldMovePosition)
		{
			// Every call first resets the object to startPosition, so each turn starts from the
			// same spot. Positions outside 1 to 8 get only this reset and keep the old rotation.
			transform.position = startPosition;
			int position = msg.position;
			switch (position)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				// Positions 1 to 4 turn 24 degrees per step: position 1 gives 72 and position 4
				// gives 0. Positions 5 to 7 mirror this with -24, -48 and -72.
				Vector3 angle = new Vector3(0, 24 * (4-position), 0);
				Quaternion rot = transform.localRotation;
				rot.eulerAngles = angle;
				transform.localRotation = rot;
				break;
				case 5:
				case 6:
				case 7:
				Vector3 angle2 = new Vector3(0, -24 * (position-4), 0);
				Quaternion rot2 = transform.localRotation;
				rot2.eulerAngles = angle2;
				transform.localRotation = rot2;
				break;
				case 8:
				Vector3 angle3 = new Vector3(0, 0, 0);
				Quaternion rot3 = transform.localRotation;
				rot3.eulerAngles = angle3;
				transform.localRotation = rot3;
				// Position 8 faces straight ahead from a point further along z.
				transform.position = new Vector3(0, 0, 16.2f);
				break;
			}
		}
		
		// This is sent even when shouldMovePosition is false.
		new MessageCenterCamera();
		
	}
}
