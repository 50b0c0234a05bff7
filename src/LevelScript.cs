/*
 * Level-select button: its GameObject name gives a zero-based global level index, which decides
 * whether the lock is hidden, which stars are shown and which level a click starts and logs to
 * analytics.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour 
{

    void Start()
	{
		// Characters 5–6 hold the one-based level number within the episode; e.g. "07" becomes
		// index 6.
		string name = gameObject.name.Substring(5, 2);
		int lvl;
		int.TryParse(name, out lvl);
		lvl--;
		if(UserPrefs.currentEpisode == 2){
			lvl+=UserPrefs.levelsPerEpisode;
		}
		// Indices below unlockedLevels are playable.
		if(lvl < UserPrefs.unlockedLevels)
		{
			LockScript lock_ = gameObject.GetComponentInChildren<LockScript>();
			if(lock_)
				lock_.HideMe();
		}
		
		StarScript star = gameObject.GetComponentInChildren<StarScript>();
		if(star)
		{
			star.setStars(UserPrefs.starsArray[lvl]);	
		}
	}
	
	void OnClick() 
	{
		string name = gameObject.name.Substring(5, 2);
		int lvl;
		int.TryParse(name, out lvl);
		lvl--;
		if(UserPrefs.currentEpisode == 2){
			lvl+=UserPrefs.levelsPerEpisode;
		}
		
		if(lvl < UserPrefs.unlockedLevels)
		{
			UserPrefs.currentLevel = lvl;
			// Level time must be set from the index before the scene loads.
			UserPrefs.currentLevelTime = UserPrefs.levelsTimeArray[UserPrefs.currentLevel];
			if(UserPrefs.currentEpisode == 1){
				Application.LoadLevel("bus_parking1");
			}
			else if(UserPrefs.currentEpisode == 2){
				Application.LoadLevel("Bus_Parking2");
			}
			GA_EventControllerLevel(lvl);
		}
	}
	
	/// <summary>
	/// Back to one-based numbers; only levels 1–4 and multiples of 5 send events, e.g. index 9
	/// sends "Levels:EP1:10".
	/// </summary>
	void GA_EventControllerLevel(int level){
	level++;
	if(level<5){
		GA.API.Design.NewEvent("Levels:EP1:"+level);
	}
	else if(level <= UserPrefs.levelsPerEpisode && level%5 == 0)
	{
			GA.API.Design.NewEvent("Levels:EP1:"+level);
	}
	else{
		level -= UserPrefs.levelsPerEpisode;
		if(level == 1){
			GA.API.Design.NewEvent("Levels:EP2:"+level);
		}
		else if(level%5 == 0){
			GA.API.Design.NewEvent("Levels:EP2:"+level);
		}
	}
	}
}
