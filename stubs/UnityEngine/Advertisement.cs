// Stand-in for the ad service (UnityEngine.Advertisements): no ad is ever ready, and Show does
// nothing.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() => false;
		public static void Show() { }
	}
}
