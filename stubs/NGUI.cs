// Stand-in for the NGUI interface library: the widgets keep the values the scripts set on them
// and draw nothing; clicks, presses and drags reach the scripts as OnClick, OnPress and OnDrag
// messages sent by the host.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

public class UISprite : MonoBehaviour { public string spriteName; }

public class UIPanel : MonoBehaviour { public float alpha = 1; }

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
}

public class UIRoot : MonoBehaviour { }

public static class NGUITools
{
	/// <summary>Activates or deactivates the object and all its children.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
		foreach (Transform child in go.transform.children) SetActive(child.gameObject, state);
	}
}
