// Stand-in for the engine's web requests (UnityEngine.WWW, WWWForm): a request goes to the handler
// the host registered for the address's host name, and is done on the next frame; with none
// registered it ends with an error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		public Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string name, string value) { fields[name] = value; }
		public void AddField(string name, int value) { fields[name] = value.ToString(); }
	}

	public class WWW
	{
		/// <summary>Handlers by host name: given the path and the form fields, they answer the body.</summary>
		public static Dictionary<string, Func<string, Dictionary<string, string>, string>> services =
			new Dictionary<string, Func<string, Dictionary<string, string>, string>>();
		public string text = "";
		public string error;
		readonly int doneFrame;
		public bool isDone => Engine.frameCount >= doneFrame;

		public WWW(string url, WWWForm form)
		{
			doneFrame = Engine.frameCount + 1;
			var uri = new Uri(url);
			if (services.TryGetValue(uri.Host, out var handler)) text = handler(uri.AbsolutePath, form.fields);
			else error = "Cannot resolve destination host: " + uri.Host;
		}
	}
}
