/*
 * A fieldless notice sent on construction, which calls _SceneDidStart on "sceneDidStart"
 * listeners.
 */
using System;

[Serializable()]
public class MessageSceneDidStart : Message
{
	public MessageSceneDidStart() : base("sceneDidStart")
	{
	}
}
