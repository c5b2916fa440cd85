using UnityEngine;
using UnityEngine.UI;

public class PlayerPortrait : MonoBehaviour {

	// Shows the chosen character's sprite on this object's Image.
	public void SetPortrait () {
		GetComponent<Image>().sprite = GlobalGameData.Player1Prefab.GetComponent<SpriteRenderer>().sprite;
	}
}
