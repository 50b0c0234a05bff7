/*
 * Each BuyBus button runs this script: on Start it shows itself only while its bus, read from
 * UserPrefs.busUnlockArray, is still locked, and on the BuyBus2 button it also starts the ad and
 * analytics services once. A click spends coins through purchase, which unlocks the bus, updates
 * the coin label, checks bus-count achievements and saves. Coin rewards from the ad service are
 * added to the same saved total.
 */
using UnityEngine;

public class BusLockManager : MonoBehaviour 
{
	
	void Start ()
	{

		if(gameObject.name.Equals("BuyBus2"))
		{
			Debug.Log("++++ Display Ads +++++");
			if(!UserPrefs.unlockAllCheck && !UserPrefs.isIgnoreAds && !UserPrefs.isPlayHavenAdsShowFirstTime){
								
				// The flag is set before anything else, so later Start calls skip this block for
				// as long as the flag stays true.
				UserPrefs.isPlayHavenAdsShowFirstTime = true;
				
				MoPubAndroid.reportApplicationOpen ();
				
				Debug.Log("++++ AdsManagerStart +++++");
				
				Upsight.init("YOUR_UPSIGHT_APP_TOKEN", "YOUR_UPSIGHT_APP_SECRET", null);
				Upsight.requestAppOpen ();
				
				// These handlers listen on static events: offered purchases are passed to in-app
				// billing, and rewards become coins.
				UpsightManager.makePurchaseEvent += myMakePurchaseMethod;
				UpsightManager.unlockedRewardEvent += myUnlockedRewardMethod;
				
				//POP up available to see if there is an offer
				Upsight.sendContentRequest("game_launch",true,true,null);
				
				Tapstream.Config config = new Tapstream.Config();
				Tapstream.Create("YOUR_TAPSTREAM_ACCOUNT", "YOUR_TAPSTREAM_SECRET", config); 
				
			}
		}
		
		if(gameObject.name.Equals("BuyBus1"))
		{
			// Each BuyBusN button maps to array index N-1 and hides itself once that bus is
			// unlocked.
			NGUITools.SetActive(gameObject, !UserPrefs.busUnlockArray[0]);
		}
		else if(gameObject.name.Equals("BuyBus2"))
		{
			NGUITools.SetActive(gameObject, !UserPrefs.busUnlockArray[1]);
		}
		else if(gameObject.name.Equals("BuyBus3"))
		{
			NGUITools.SetActive(gameObject, !UserPrefs.busUnlockArray[2]);
		}
		else if(gameObject.name.Equals("BuyBus4"))
		{
			NGUITools.SetActive(gameObject, !UserPrefs.busUnlockArray[3]);
		}
		else if(gameObject.name.Equals("BuyBus5"))
		{
			NGUITools.SetActive(gameObject, !UserPrefs.busUnlockArray[4]);
		}
		else if(gameObject.name.Equals("BuyBus6"))
		{
			NGUITools.SetActive(gameObject, !UserPrefs.busUnlockArray[5]);
		}
		else if(gameObject.name.Equals("BuyBus7"))
		{
			NGUITools.SetActive(gameObject, !UserPrefs.busUnlockArray[6]);
		}

	}
	
	void OnClick()
	{
		
		// BuyBus1 has no case here, so clicking it does nothing.
		if(gameObject.name.Equals("BuyBus2"))
		{
			purchase(100, 1);
		}
		else if(gameObject.name.Equals("BuyBus3"))
		{
			purchase(300, 2);
		}
		else if(gameObject.name.Equals("BuyBus4"))
		{
			purchase(500, 3);
		}
		else if(gameObject.name.Equals("BuyBus5"))
		{
			purchase(1000, 4);
		}
		else if(gameObject.name.Equals("BuyBus6"))
		{
			purchase(1500, 5);
		}
		else if(gameObject.name.Equals("BuyBus7"))
		{
			purchase(2000, 6);
		}
	}

	/// <summary>
	/// For example, with 350 coins, buying BuyBus3 for 300 leaves 50, sets index 2 and hides the
	/// button.
	/// </summary>
	void purchase(int price, int bus_id)
	{
		if(UserPrefs.totalCoins >= price)
		{
			UserPrefs.totalCoins -= price;
			UserPrefs.busUnlockArray[bus_id] = true; //NORMAL

			NGUITools.SetActive(gameObject, false);
			
			GameObject ScoreObj = GameObject.FindGameObjectWithTag("Score");
			UILabel score = ScoreObj.GetComponent<UILabel>();
			score.text = ""+UserPrefs.totalCoins;

			GA.API.Design.NewEvent("CoinCons:BuyBus:Success:" + bus_id);
			AchivementCompleted();
			UserPrefs.Save();
		}
		else
		{
			// The store prefab is loaded only if isStore is not already set, so repeated failed
			// clicks do not open it twice.
			if(!PlayPref.isStore)
			{
				GA.API.Design.NewEvent("CoinCons:BuyBus:Fail:" + bus_id);
				Instantiate(Resources.Load("SubMenus/Store"));

				PlayPref.isStore = true;
				PlayPref.isMenu = true;
			}
		}
	}

	void AchivementCompleted()
	{
		int count=0;
		for(int i=0; i<UserPrefs.busUnlockArray.Length; i++)
		{
			if(UserPrefs.busUnlockArray[i] == true)
				count++;
		}

		Debug.Log("<<<< Number of Buses >>>> " + count);

		// An unlocked count of 2, 4 or 6 reports its achievement unless that achievement's flag is
		// set; other counts report nothing.
		if(count == 2 && !UserPrefs.isunlock1Bus)
		{
			GameObject.FindWithTag("AchievementHandlerManager").GetComponent<AchievementHandlerManager>().ReportNewAchievement(UserPrefs.unlock1Bus, 100);
		}
		else if(count == 4 && !UserPrefs.isunlock3Bus)
		{
			GameObject.FindWithTag("AchievementHandlerManager").GetComponent<AchievementHandlerManager>().ReportNewAchievement(UserPrefs.unlock3Bus, 100);
		}
		else if(count == 6 && !UserPrefs.isunlock5Bus)
		{
			GameObject.FindWithTag("AchievementHandlerManager").GetComponent<AchievementHandlerManager>().ReportNewAchievement(UserPrefs.unlock5Bus, 100);
		}
	}

	void myMakePurchaseMethod(UpsightPurchase purchase)
	{
		if (purchase != null) 
		{   
			GoogleIAB.purchaseProduct (purchase.productIdentifier);
		}
	}
	
	void myUnlockedRewardMethod(UpsightReward reward)
	{
		if (reward != null)
		{
			//reward.name and reward.quantity are available, among other things.  
			UserPrefs.totalCoins = UserPrefs.totalCoins + reward.quantity;
			UserPrefs.Save();

		} 
	}
}
