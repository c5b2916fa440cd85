using UnityEngine;

public class PlayerSpawnPoint : MonoBehaviour {

	// Add your default player prefab here.
	public GameObject defaultPlayerPrefab;
	public GameObject Env;
	// Use this for initialization
	void Awake () {
		Env.SetActive (true);
		// Only the chosen character gets a SetPortrait call; the default prefab spawns without
		// one.
		if (GlobalGameData.Player1Prefab) {
			loadPlayer (GlobalGameData.Player1Prefab);
			// 로딩된 그 캐릭터의 초상화 불러오기
			GameObject.FindObjectOfType <PlayerPortrait>().SetPortrait();
		} else if (defaultPlayerPrefab) {
			loadPlayer (defaultPlayerPrefab);
		} else {
			Debug.Log ("Please assign a default player prefab in the " + 
				" playerSpawnPoint");
		}
	}

	private void loadPlayer(GameObject playerPrefab) {
		GameObject player = Instantiate(playerPrefab);
		// Only position comes from this spawn point; rotation stays as the prefab's.
		player.transform.position = transform.position;
	}
}
