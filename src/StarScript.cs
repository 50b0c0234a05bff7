/*
 * Sets this object's UISprite to star_1, star_2 or star_3 for 1 to 3 stars; any other number shows
 * star_0, and with no UISprite it only logs.
 */
using UnityEngine;

public class StarScript : MonoBehaviour {
	public void setStars(int num){
		UISprite uiSprite = gameObject.GetComponent<UISprite>();
		if(uiSprite){
			switch (num) {
				case 1 :
					uiSprite.spriteName = "star_1";
					break;
				case 2 :
					uiSprite.spriteName = "star_2";
					break;
				case 3 :
					uiSprite.spriteName = "star_3";
					break;
				default : uiSprite.spriteName = "star_0";
						break;
			}
		}else{
			Debug.Log ("btn not found");
		}

	}
}
