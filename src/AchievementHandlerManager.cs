/*
 * Reports achievement progress and leaderboard scores through Social. Only a report whose callback
 * answers true sets the matching UserPrefs flag through setAchievementFlag and then saves all
 * progress with UserPrefs.Save. A score report only logs the outcome.
 */
using UnityEngine;

/// <summary>
/// Sits on the object tagged "AchievementHandlerManager" and reports achievements and scores to the
/// games service. A reported achievement sets its UserPrefs flag, so it is not reported again.
/// </summary>
public class AchievementHandlerManager : MonoBehaviour {

	public void ReportNewAchievement (string achievementId, double progress) {
		Social.ReportProgress (achievementId, progress, success => {
			if (success) {
				setAchievementFlag (achievementId);
				UserPrefs.Save ();
			}
		});
	}

	public void reportScore (string leaderboardId, long score) {
		Social.ReportScore (score, leaderboardId, success => Debug.Log ("Score " + score + " reported: " + success));
	}

	/// <summary>
	/// Compares the id against each UserPrefs id in turn and sets the first match only. An id that
	/// matches none sets nothing, but the caller still saves.
	/// </summary>
	void setAchievementFlag (string id) {
		if (id == UserPrefs.honker) UserPrefs.isHonker = true;
		else if (id == UserPrefs.lasher) UserPrefs.islasher = true;
		else if (id == UserPrefs.chauffeur) UserPrefs.ischauffeur = true;
		else if (id == UserPrefs.motorist) UserPrefs.ismotorist = true;
		else if (id == UserPrefs.park5BusesinMuseum) UserPrefs.ispark5BusesinMuseum = true;
		else if (id == UserPrefs.park10BusesinMuseum) UserPrefs.ispark10BusesinMuseum = true;
		else if (id == UserPrefs.park20BusesinMuseum) UserPrefs.ispark20BusesinMuseum = true;
		else if (id == UserPrefs.park40BusesinMuseum) UserPrefs.ispark40BusesinMuseum = true;
		else if (id == UserPrefs.park5BusesinSchool) UserPrefs.ispark5BusesinSchool = true;
		else if (id == UserPrefs.park10BusesinSchool) UserPrefs.ispark10BusesinSchool = true;
		else if (id == UserPrefs.park20BusesinSchool) UserPrefs.ispark20BusesinSchool = true;
		else if (id == UserPrefs.park40BusesinSchool) UserPrefs.ispark40BusesinSchool = true;
		else if (id == UserPrefs.unlock1Bus) UserPrefs.isunlock1Bus = true;
		else if (id == UserPrefs.unlock3Bus) UserPrefs.isunlock3Bus = true;
		else if (id == UserPrefs.unlock5Bus) UserPrefs.isunlock5Bus = true;
	}
}
