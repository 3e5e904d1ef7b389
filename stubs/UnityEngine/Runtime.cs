// Stand-in for the script runtime libraries the converted scripts import (Boo.Lang.Runtime,
// UnityScript.Lang), which no package registry serves: the few helpers the scripts call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int UnboxInt32(object value) => Convert.ToInt32(value);
		public static long UnboxInt64(object value) => Convert.ToInt64(value);
	}
}

namespace UnityScript.Lang
{
	/// <summary>The script language's dynamic array: a list built from its items.</summary>
	public class Array : ArrayList
	{
		public Array(params object[] items) : base(items) { }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value) => ((IEnumerable)value).GetEnumerator();
		/// <summary>Writes a loop variable back into its collection; transforms need nothing written.</summary>
		public static void Update(IEnumerator enumerator, object value) { }
	}
}
