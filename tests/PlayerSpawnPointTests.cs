/*
 * Checks PlayerSpawnPoint's Awake against a fresh inactive Env and a portrait Image for each test.
 * The spawned player is read back as the newest GameObject.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerSpawnPointTests {
	readonly GameObject env = new GameObject ("Env");
	readonly Image portrait = new GameObject ("Portrait").AddComponent<Image>();

	public PlayerSpawnPointTests () {
		env.SetActive (false);
		portrait.gameObject.AddComponent<PlayerPortrait>();
	}

	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject (name);
		prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name + " portrait" };
		return prefab;
	}

	/// <summary>
	/// Sets the global choice and sends Awake as the engine would. Awake must activate Env on every
	/// call, even when nothing spawns.
	/// </summary>
	GameObject Awake (GameObject chosen, GameObject defaultPrefab) {
		GlobalGameData.Player1Prefab = chosen;
		GameObject spawnObject = new GameObject ("SpawnPoint");
		spawnObject.transform.position = new Vector3 { x = 3, z = -2 };
		PlayerSpawnPoint spawnPoint = spawnObject.AddComponent<PlayerSpawnPoint>();
		spawnPoint.defaultPlayerPrefab = defaultPrefab;
		spawnPoint.Env = env;
		spawnObject.SendMessage ("Awake");
		Assert.True (env.activeSelf);
		// The spawn object is the newest GameObject unless Awake instantiated a clone after it.
		return GameObject.FindObjectOfType<GameObject>();
	}

	[Fact]
	public void AwakeSpawnsTheChosenCharacterWithItsPortrait () {
		GameObject player = Awake (Prefab ("Knight"), Prefab ("Default"));
		// The clone takes the prefab's name plus "(Clone)" and sits at the spawn point's position
		// (3, 0, -2).
		Assert.Equal ("Knight(Clone) (3, 0, -2)", player.name + " " + player.transform.position);
		Assert.Equal ("Knight portrait", portrait.sprite.name);
	}

	[Fact]
	public void AwakeFallsBackToTheDefaultPrefabThenLogs () {
		GameObject player = Awake (null, Prefab ("Default"));
		Assert.Equal ("Default(Clone) (3, 0, -2)", player.name + " " + player.transform.position);
		Assert.Null (portrait.sprite);

		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Assert.Equal ("SpawnPoint", Awake (null, null).name);
		// With no prefab at all nothing spawns, and Awake logs through Debug.Log, which writes to
		// Console.
		Assert.StartsWith ("Please assign a default player prefab", output.ToString ());
	}
}
