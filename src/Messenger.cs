/*
 * Publish-subscribe hub. listeners maps a channel string to a list of GameObjects. Send looks up
 * msg.listenerType and calls SendMessage with msg.functionName on each live object, so any
 * component on it with that method receives the message. Awake keeps the first Messenger in the
 * static instance and use fields, which Message.Send relies on, and destroys the objects of later
 * copies.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable()]
[AddComponentMenu("Library/Messenger")]
public class Messenger : MonoBehaviour
{
	public Hashtable listeners;
	private Hashtable messageTypeCount;
	[NonSerialized()]
	public static Messenger instance;
	[NonSerialized()]
	public static Messenger use;
	public Messenger()
	{
		listeners = new Hashtable();
		messageTypeCount = new Hashtable();
	}
	public void Awake()
	{
		if (instance == null)
		{
			instance = this;
			use = this;
		}
		else
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		UnityEngine.Object.DontDestroyOnLoad(this);
	}
	public void Listen(string listenerType, GameObject go)
	{
		if (object.ReferenceEquals(this.listeners[listenerType], null))
		{
			this.listeners[listenerType] = new ArrayList();
		}
		ArrayList list = (ArrayList)this.listeners[listenerType];
		// Registering the same object twice on one channel adds it only once.
		if (!list.Contains(go))
		{
			list.Add(go);
		}
	}
	public void Listen(string listenerType, Component component)
	{
		Listen(listenerType, component.gameObject);
	}
	public void StopListen(string listenerType, GameObject go)
	{
		ArrayList list = (ArrayList)this.listeners[listenerType];
		if (!object.ReferenceEquals(list, null))
		{
			list.Remove(go);
		}
	}
	public void Send(Message msg)
	{
		ArrayList list = (ArrayList)this.listeners[msg.listenerType];
		if (list != null)
		{
			int i= 0;
			for ( ; i < list.Count; i++)
			{
				GameObject go;
				go = (GameObject)list[i];
				if (go)
				{
					go.SendMessage(msg.functionName, msg, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					// A destroyed listener tests false, so it is removed and i steps back. This
					// keeps the next entry, which shifts into slot i, from being skipped.
					list.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
