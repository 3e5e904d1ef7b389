using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the alpha of a GUIText or a GUITexture; TextFade reaches it through Fade.use.
/// </summary>
[Serializable]
public class Fade : MonoBehaviour
{
	[NonSerialized]
	public static Fade use;
	public virtual void Awake()
	{
		use = this;
	}
	public virtual IEnumerator Alpha(GUIText target, float from, float to, float time)
	{
		return Alpha(() => target.color, c => target.color = c, from, to, time);
	}
	public virtual IEnumerator Alpha(GUITexture target, float from, float to, float time)
	{
		return Alpha(() => target.color, c => target.color = c, from, to, time);
	}
	/// <summary>
	/// Eases the alpha from one value to the other over time seconds, then sets it exactly.
	/// </summary>
	private IEnumerator Alpha(Func<Color> getColor, Action<Color> setColor, float from, float to, float time)
	{
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			Color c = getColor();
			c.a = Mathf.Lerp(from, to, Mathf.SmoothStep(0, 1, t / time));
			setColor(c);
			yield return null;
		}
		Color end = getColor();
		end.a = to;
		setColor(end);
	}
}
