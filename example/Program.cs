// The start: plays the engine's part for AdsNetwork and PlayerSpawnPoint (see README.md).
using System;
using UnityEngine;
using UnityEngine.UI;

// Ads mode: args[1] must name a RuntimePlatform member, since Enum.Parse throws on anything else.
// Each further argument is one call, run in order after Start.
if (args.Length >= 2 && args[0] == "ads") {
	Application.platform = Enum.Parse<RuntimePlatform> (args[1]);
	GameObject adsObject = new GameObject ("Ads");
	AdsNetwork ads = adsObject.AddComponent<AdsNetwork>();
	AdsNetwork.IncentiveAdReward += () => Console.WriteLine ("IncentiveAdReward raised");
	// SendMessage plays the engine calling Start, and it must come before the calls. Per the
	// tests, Start readies the providers and makes the banner that the banner calls act on.
	adsObject.SendMessage ("Start");
	foreach (string call in args[2..]) {
		switch (call) {
		case "admob": ads.ShowAdmob (); break;
		case "unity": ads.ShowUnity (); break;
		case "chartboost": ads.ShowChartboost (); break;
		case "banner:show": AdsNetwork.ShowAdmobBanner (); break;
		case "banner:hide": AdsNetwork.HideAdmobBanner (); break;
		case "banner:destroy": AdsNetwork.DestroyAdmobBanner (); break;
		default:
			// Any other word is a priority. "reward:unity" passes "unity" to ShowIncentiveAd,
			// because Substring(7) drops the seven-character prefix, while a bare word such as
			// "fb" goes to ShowNonIncentiveAd.
			if (call.StartsWith ("reward:")) {
				AdsNetwork.ShowIncentiveAd (call.Substring (7));
			} else {
				AdsNetwork.ShowNonIncentiveAd (call);
			}
			break;
		}
	}
} else if (args.Length == 3 && args[0] == "spawn") {
	GameObject env = new GameObject ("Env");
	// Env starts inactive so the printed state shows whether Awake turned it on.
	env.SetActive (false);
	Image portrait = new GameObject ("Portrait").AddComponent<Image>();
	portrait.gameObject.AddComponent<PlayerPortrait>();
	GlobalGameData.Player1Prefab = Prefab (args[1]);
	GameObject spawnObject = new GameObject ("SpawnPoint");
	spawnObject.transform.position = new Vector3 { x = 3, z = -2 };
	PlayerSpawnPoint spawnPoint = spawnObject.AddComponent<PlayerSpawnPoint>();
	spawnPoint.defaultPlayerPrefab = Prefab (args[2]);
	spawnPoint.Env = env;
	spawnObject.SendMessage ("Awake");
	// The newest GameObject is the spawned player, if one spawned.
	GameObject player = GameObject.FindObjectOfType<GameObject>();
	Console.WriteLine ("Env active: " + env.activeSelf);
	Console.WriteLine (player == spawnObject ? "No player spawned" : "Player: " + player.name + " at " + player.transform.position);
	Console.WriteLine ("Portrait: " + (portrait.sprite ? portrait.sprite.name : "none"));
} else {
	Console.WriteLine ("usage: ads PLATFORM CALL... | spawn CHOSEN DEFAULT");
	return 2;
}
return 0;

static GameObject Prefab (string name) {
	// "-" gives a null prefab, so "spawn - Knight" tests the fallback to the default and "spawn -
	// -" tests having neither.
	if (name == "-") {
		return null;
	}
	GameObject prefab = new GameObject (name);
	prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name + " portrait" };
	return prefab;
}
