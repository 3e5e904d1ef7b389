// Stand-in for the platform plugin (native games services, rating dialog and banners) that the
// host puts on "Settings": it receives what GameCenter and GameSettings send by name and logs
// each call with its argument.
using UnityEngine;

public class PlatformPlugin : MonoBehaviour
{
	void Called(string method, string argument) => Debug.Log("Plugin " + method + (argument == null ? "" : " " + argument));
	public void ReportScoreAndroid(string idAndScore) => Called("ReportScoreAndroid", idAndScore);
	public void ReportProgress(string achievementID) => Called("ReportProgress", achievementID ?? "null");
	public void ReportProgressIncrement(string achievementID) => Called("ReportProgressIncrement", achievementID);
	public void RateDialogPopUp() => Called("RateDialogPopUp", null);
	public void showLeaderBoards() => Called("showLeaderBoards", null);
	public void showAchievements() => Called("showAchievements", null);
	public void ShowSmartBanner() => Called("ShowSmartBanner", null);
	public void HideSmartBanner() => Called("HideSmartBanner", null);
	public void HideInventoryBanner2() => Called("HideInventoryBanner2", null);
	public void HideGalaxyMapBanner() => Called("HideGalaxyMapBanner", null);
}
