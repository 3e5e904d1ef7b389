/*
 * Checks that the Messenger hands each message only to objects registered under its name, calling
 * the handler named after the message, and drops objects that were destroyed. Each test rebuilds
 * the scene with Fresh, registers Listener components and sends messages just by constructing
 * them. The tests run one at a time because they share static engine and Messenger state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Listener : MonoBehaviour
{
	public List<string> got = new List<string>();
	public void _ScorePoints(MessageScorePoints msg) { got.Add("points " + msg.points); }
	public void _GameMode(MessageGameMode msg) { got.Add("mode " + msg.gameMode); }
}

public class MessengerTests
{
	/// <summary>An empty scene with a Messenger.</summary>
	static void Fresh()
	{
		Engine.Reset();
		Engine.echo = false;
		// Messenger.instance is read right after this, so the new component has to set it.
		Messenger.instance = null;
		new GameObject("Messenger").AddComponent<Messenger>();
	}

	static Listener Make(string name)
	{
		var go = new GameObject(name);
		return go.AddComponent<Listener>();
	}

	[Fact]
	public void Messages_reach_each_listening_object_once_by_type_and_handler_name()
	{
		Fresh();
		Listener a = Make("a"), b = Make("b"), other = Make("other");
		Messenger.instance.Listen("score", a);
		// The component and its GameObject go under one name, yet a expects a single delivery, so
		// both count as one object.
		Messenger.instance.Listen("score", a.gameObject);
		Messenger.instance.Listen("score", b);
		Messenger.instance.Listen("gameMode", other);
		new MessageScorePoints(3);
		new MessageGameMode(1);
		new MessageSkeetsHit(2);
		Assert.Equal(new[] { "points 3" }, a.got);
		Assert.Equal(new[] { "points 3" }, b.got);
		Assert.Equal(new[] { "mode 1" }, other.got);
	}

	[Fact]
	public void Destroyed_listeners_are_pruned_and_the_next_one_still_gets_the_message()
	{
		Fresh();
		Listener gone = Make("gone"), next = Make("next");
		Messenger.instance.Listen("score", gone);
		Messenger.instance.Listen("score", next);
		Object.Destroy(gone.gameObject);
		// The frame lets the Destroy take effect before the message is sent.
		Engine.Frame();
		new MessageScorePoints(1);
		Assert.Empty(gone.got);
		Assert.Equal(new[] { "points 1" }, next.got);
		Assert.Single((System.Collections.ArrayList)Messenger.instance.listeners["score"]);
	}
}
