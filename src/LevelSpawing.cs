/*
 * Builds the scene for the current session from static UserPrefs values: Start may request an
 * interstitial ad, spawns one level or free-mode episode prefab, and in free driving mode also
 * creates a parking lot marker held in a static field. Later trigger calls move that marker to the
 * next entry of UserPrefs.parkinglotArray, indexed by how many cars are parked. The prefab choice
 * depends entirely on UserPrefs values read at call time, so they must be set before Start runs.
 */
using UnityEngine;

[System.Serializable]
public class LevelSpawing : MonoBehaviour {

	//1 - episode 1
	public Transform episodeOneFreeMode;
	//2 - episode 2
	public Transform episodeTwoFreeMode;
	/// <summary>
	/// Instantiated only in free driving mode; that copy becomes the static parkingLot.
	/// </summary>
	public Transform parkingLotPrefab;

	/// <summary>
	/// Static, so it holds the most recently created marker and is shared by every instance; it
	/// stays null unless Start ran in free driving mode, and onTriggerParkingPositionFreeMode
	/// dereferences it.
	/// </summary>
	[System.NonSerialized]
	public static Transform parkingLot;

	/// <summary>
	/// Twenty-four prefabs used twice: level n from 0 to 23 uses levelPrefabs(n+1), and level n
	/// from 24 to 47 reuses levelPrefabs(n-23).
	/// </summary>
	public Transform levelPrefabs1;
	public Transform levelPrefabs2;
	public Transform levelPrefabs3;
	public Transform levelPrefabs4;
	public Transform levelPrefabs5;
	public Transform levelPrefabs6;
	public Transform levelPrefabs7;
	public Transform levelPrefabs8;
	public Transform levelPrefabs9;
	public Transform levelPrefabs10;
	public Transform levelPrefabs11;
	public Transform levelPrefabs12;
	public Transform levelPrefabs13;
	public Transform levelPrefabs14;
	public Transform levelPrefabs15;
	public Transform levelPrefabs16;
	public Transform levelPrefabs17;
	public Transform levelPrefabs18;
	public Transform levelPrefabs19;
	public Transform levelPrefabs20;
	public Transform levelPrefabs21;
	public Transform levelPrefabs22;
	public Transform levelPrefabs23;
	public Transform levelPrefabs24;

	// Use this for initialization
	public void Start () {

		// The request is skipped when everything is unlocked or ads are ignored; only a load
		// request is made here.
		if(UserPrefs.unlockAllCheck == false && UserPrefs.isIgnoreAds == false){
			Debug.Log("++++ <<<Initialize Interstital Ad>>>> +++++");
			MoPubAndroid.requestInterstitalAd(UserPrefs._interstitialAdUnitId);
		}

		// spawnNextLevel also reads UserPrefs.isFreeDrivingMode, so in free mode this spawns an
		// episode prefab rather than a numbered level.
		spawnNextLevel();

        if(UserPrefs.isFreeDrivingMode){
            // Spawned at the origin with no rotation, then turned 270 degrees about X and 90 about
            // Y; later moves change only its position, so this orientation is kept.
            parkingLot = Instantiate (parkingLotPrefab, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0)) as Transform;
            parkingLot.Rotate (new Vector3 (270, 90, 0));
        }
	}

	// Update is called once per frame
	public void Update () {

	}

	/// <summary>
	/// Spawns at most one prefab at or near the origin and keeps no reference to it; in free mode
	/// an episode other than 1 or 2, or otherwise a level outside 0 to 47, spawns nothing.
	/// </summary>
	public void spawnNextLevel(){
        if(UserPrefs.isFreeDrivingMode == true){
           if(UserPrefs.currentEpisode == 1)
                Instantiate (episodeOneFreeMode, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
           else if(UserPrefs.currentEpisode == 2) 
                Instantiate (episodeTwoFreeMode, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
        }else{
            Debug.Log("Current Level " + UserPrefs.currentLevel);
		// Levels 0 to 23 map one to one onto the prefabs, all unrotated except level 1, turned 180
		// degrees about Y. Levels 24 to 35 sit 0.01 units higher and levels 36 to 47 at the
		// origin; for example level 30 gives 30 - 23 = 7, so levelPrefabs7 at (0, 0.01, 0).
		if(UserPrefs.currentLevel == 0)
			Instantiate (levelPrefabs1, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 1)
			Instantiate (levelPrefabs2, new Vector3 (0, 0, 0), Quaternion.Euler (0, 180, 0));
		else if(UserPrefs.currentLevel == 2)
			Instantiate (levelPrefabs3, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 3)
			Instantiate (levelPrefabs4, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 4)
			Instantiate (levelPrefabs5, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 5)
			Instantiate (levelPrefabs6, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 6)
			Instantiate (levelPrefabs7, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 7)
			Instantiate (levelPrefabs8, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 8)
			Instantiate (levelPrefabs9, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 9)
			Instantiate (levelPrefabs10, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 10)
			Instantiate (levelPrefabs11, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 11)
			Instantiate (levelPrefabs12, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 12)
			Instantiate (levelPrefabs13, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 13)
			Instantiate (levelPrefabs14, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 14)
			Instantiate (levelPrefabs15, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 15)
			Instantiate (levelPrefabs16, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 16)
			Instantiate (levelPrefabs17, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 17)
			Instantiate (levelPrefabs18, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 18)
			Instantiate (levelPrefabs19, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 19)
			Instantiate (levelPrefabs20, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 20)
			Instantiate (levelPrefabs21, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 21)
			Instantiate (levelPrefabs22, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 22)
			Instantiate (levelPrefabs23, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 23)
			Instantiate (levelPrefabs24, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 24)
			Instantiate (levelPrefabs1, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 25)
			Instantiate (levelPrefabs2, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 26)
			Instantiate (levelPrefabs3, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 27)
			Instantiate (levelPrefabs4, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 28)
			Instantiate (levelPrefabs5, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 29)
			Instantiate (levelPrefabs6, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 30)
			Instantiate (levelPrefabs7, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 31)
			Instantiate (levelPrefabs8, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 32)
			Instantiate (levelPrefabs9, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 33)
			Instantiate (levelPrefabs10, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 34)
			Instantiate (levelPrefabs11, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 35)
			Instantiate (levelPrefabs12, new Vector3 (0, 0.01f, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 36)
			Instantiate (levelPrefabs13, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 37)
			Instantiate (levelPrefabs14, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 38)
			Instantiate (levelPrefabs15, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 39)
			Instantiate (levelPrefabs16, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 40)
			Instantiate (levelPrefabs17, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 41)
			Instantiate (levelPrefabs18, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 42)
			Instantiate (levelPrefabs19, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 43)
			Instantiate (levelPrefabs20, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 44)
			Instantiate (levelPrefabs21, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 45)
			Instantiate (levelPrefabs22, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 46)
			Instantiate (levelPrefabs23, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
		else if(UserPrefs.currentLevel == 47)
			Instantiate (levelPrefabs24, new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0));
        }

	}

    /// <summary>
    /// Episode 1 goes to the episode 1 method and any other value, including 0, to the episode 2
    /// method; both bodies are empty, so this call changes nothing.
    /// </summary>
    public void onTriggerParkingPosition(){
        if(UserPrefs.currentEpisode == 1)
            setParkingLotPositionsForEpisode1();
        else
            setParkingLotPositionsForEpisode2();
    }

    public void onTriggerParkingPositionFreeMode(){
            // Once noOfParkedCars reaches the array length the marker stays where it last was; a
            // negative count would pass this check and throw when indexing.
            if(UserPrefs.noOfParkedCars < UserPrefs.parkinglotArray.Length){
                Vector3 position = UserPrefs.parkinglotArray[UserPrefs.noOfParkedCars];
                Debug.Log("Vector 3 " + UserPrefs.parkinglotArray[UserPrefs.noOfParkedCars]);                
                // The three assignments set x, y and z in turn, each keeping the other two, so
                // together they move the marker exactly onto the array entry; an entry of (5, 0,
                // -12) ends at (5, 0, -12) whatever the old position.
                parkingLot.position = new Vector3 (position.x, parkingLot.position.y, parkingLot.position.z);
                parkingLot.position = new Vector3 (parkingLot.position.x, position.y, parkingLot.position.z);
                parkingLot.position = new Vector3 (parkingLot.position.x, parkingLot.position.y, position.z);
            }
    }

	public void setParkingLotPositionsForEpisode1(){
	}

	public void setParkingLotPositionsForEpisode2(){
	}
}
