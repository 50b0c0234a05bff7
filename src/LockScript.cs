/*
 * Lets other code hide this object by deactivating it through NGUITools.
 */
using UnityEngine;

public class LockScript : MonoBehaviour {
	public void HideMe() {
		NGUITools.SetActive(gameObject, false);
	}
}
