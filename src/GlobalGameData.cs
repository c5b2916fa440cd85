using UnityEngine;

public static class GlobalGameData {

	// The character that the character select chose for player 1; null while none was chosen.
	public static GameObject Player1Prefab;
}
