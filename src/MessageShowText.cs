/*
 * Sends text with its fade-out delay and fade time, and optionally a texture, to the _ShowText
 * method of "showText" listeners. Both forms start row at 0 and set every field before Send.
 */
using System;
using UnityEngine;

[Serializable()]
public class MessageShowText : Message
{
	public string text;
	public int fadeOutDelay;
	public int fadeTime;
	public Texture texture;
	public int row;
	public MessageShowText(string text, int fadeOutDelay, int fadeTime, Texture image) : base("showText", false)
	{
		this.row = 0;
		this.texture = image;
		this.text = text;
		this.fadeOutDelay = fadeOutDelay;
		this.fadeTime = fadeTime;
		Send();
	}
	/// <summary>
	/// Without an image argument, texture keeps its default null.
	/// </summary>
	public MessageShowText(string text, int fadeOutDelay, int fadeTime) : base("showText", false)
	{
		this.row = 0;
		this.text = text;
		this.fadeOutDelay = fadeOutDelay;
		this.fadeTime = fadeTime;
		Send();
	}
}
