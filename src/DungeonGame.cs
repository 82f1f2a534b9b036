/*
 * Runs the dungeon round. Awake takes three pool exits from the Manager, places four
 * DungeonGameplay prefabs at (±25, 1, ±25) and lays out a disc of pillars. Each frame the play
 * radius shrinks by one unit per second from 40, and pillars outside it sink. Coins, camera
 * swappers and keyboard swappers spawn in a ring up to 5 units wide just inside the radius. The
 * fourth PlayerDeath call reloads the level.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonGame : MonoBehaviour, Game {

	Gameplay[] Gameplays;
	OPexit coinPoolExit;
	OPexit cameraSwapperPoolExit;
	OPexit keyboardSwapperPoolExit;
	float coinTimer;
	float cameraSwapperTimer;
	float keyboardSwapperTimer;
	float pillarSinkTimer;
	float startRange;
	float currentRange;
	int listPillarsCounter;
	int deathCounter;
	Vector3 poolExitReturnPos = new Vector3(0f, 11f, 0f);
	float coinSpawnTime = 0.1f;
	float cameraSwapperSpawnTime = 5f;
	float keyboardSwapperSpawnTime = 5f;
	float pillarSinkTime = 0.05f;
	public List<GameObject> listPillars;

	void Awake() {
		// Starting at half the period puts keyboard swappers out of step with camera swappers: the
		// first keyboard swapper comes at 2.5 s, the first camera swapper at 5 s.
		keyboardSwapperTimer = keyboardSwapperSpawnTime * 0.5f;
		currentRange = startRange = 40f;
		coinPoolExit = GameObject.Find("manager").GetComponent<Manager>().CoinPoolExit;
		cameraSwapperPoolExit = GameObject.Find("manager").GetComponent<Manager>().CameraSwapperPoolExit;
		keyboardSwapperPoolExit = GameObject.Find("manager").GetComponent<Manager>().KeyboardSwapperPoolExit;
		Gameplays = new DungeonGameplay[4];
		for (int i = 0; i < 4; i++) {
			GameObject go = (GameObject) Instantiate(Resources.Load("dungeon/dungeonGameplay"), Vector3.zero, Quaternion.identity);
			Gameplays[i] = go.GetComponent<DungeonGameplay>();
		}
		float spawnoffset = 25f;
		((DungeonGameplay) Gameplays[0]).gameObject.transform.position = new Vector3(spawnoffset, 1, spawnoffset);
		((DungeonGameplay) Gameplays[1]).gameObject.transform.position = new Vector3(-spawnoffset, 1, spawnoffset);
		((DungeonGameplay) Gameplays[2]).gameObject.transform.position = new Vector3(spawnoffset, 1, -spawnoffset);
		((DungeonGameplay) Gameplays[3]).gameObject.transform.position = new Vector3(-spawnoffset, 1, -spawnoffset);
		InitPillar();
	}

	void Update() {
		// The radius stops shrinking once it reaches zero, about 40 seconds in.
		if (currentRange > 0f) { currentRange -= Time.deltaTime; }

		// Sink Pillar
		pillarSinkTimer += Time.deltaTime;
		if (pillarSinkTimer > pillarSinkTime) {
			pillarSinkTimer -= pillarSinkTime;
			// Each 0.05 s tick checks up to 20 pillars. A wrap-around counter spreads the scan of
			// the whole list over several ticks instead of one frame.
			for (int i = 0; i < 20; i++) {
				if (listPillars.Count > 0) {
					// The modulo wraps the counter back into range after removals have shortened
					// the list.
					listPillarsCounter %= listPillars.Count;
					GameObject obj = listPillars[listPillarsCounter % listPillars.Count];
					listPillarsCounter ++;
					// Pillars outside the current radius sink and leave the list, so each sinks
					// only once; the next pillar then stands at the same index.
					if (Vector3.Distance(obj.transform.position, Vector3.zero) > currentRange) {
						Sink(obj);
						listPillars.Remove(obj);
						listPillarsCounter --;
					}
				}
			}
		}

		// Coin Spawn
		coinTimer += Time.deltaTime;
		// Subtracting the period instead of zeroing the timer keeps the leftover time, so long
		// frames do not lower the average rate. Here that is four coins per 0.1 s, about 40 a
		// second.
		if (coinTimer > coinSpawnTime) {
			coinTimer -= coinSpawnTime;
			for (int i = 0; i < 4; i++) {
				SpawnCoin();
			}
		}

		// Camera Swapper Spawn
		cameraSwapperTimer += Time.deltaTime;
		if (cameraSwapperTimer > cameraSwapperSpawnTime) {
			cameraSwapperTimer -= cameraSwapperSpawnTime;
			SpawnCamera();
		}

		// Keyboard Swapper Spawn
		keyboardSwapperTimer += Time.deltaTime;
		if (keyboardSwapperTimer > keyboardSwapperSpawnTime) {
			keyboardSwapperTimer -= keyboardSwapperSpawnTime;
			SpawnKeyboard();
		}
	}

	public Gameplay[] GetGameplays() { return Gameplays; }

	public void PlayerDeath() {
		// Deaths are counted without regard to which player died, and the fourth call ends the
		// game.
		if (++deathCounter >= 4) { EndGame(); }
	}

	public void EndGame() {
		Application.LoadLevel(Application.loadedLevel);
	}

	void InitPillar() {
		listPillars = new List<GameObject>();
		Vector3 pos = Vector3.zero;
		pos.y = -3;
		// The object is lowered by 3 units, the same as pos.y, for the distance test, and raised
		// back afterward.
		gameObject.transform.Translate(0, -3, 0);
		int max = (int) startRange;
		// Candidates lie on a 2-unit grid from -40 to 40 on x and z. With this object at the
		// origin, (40, 0) is kept and (40, 2) is not, since its distance is about 40.05.
		for (int i = -max; i <= max; i += 2) {
			for (int j = -max; j <= max; j += 2) {
				pos.x = i;
				pos.z = j;
				if (Vector3.Distance(pos, gameObject.transform.position) <= startRange) {
					listPillars.Add((GameObject) Instantiate(Resources.Load("dungeon/dungeonPillar"), pos, Quaternion.identity));
				}
			}
		}
		gameObject.transform.Translate(0, 3, 0);
	}

	void Sink(GameObject obj) {
		Animation ani = obj.GetComponent<Animation>();
		ani.wrapMode = WrapMode.Once;
		ani.Play();
	}

	void SpawnCoin() {
		coinPoolExit.gameObject.transform.position = poolExitReturnPos;
		coinPoolExit.gameObject.transform.Rotate(0, Random.Range(0f, 360f), 0);
		// A random yaw followed by a move along local z places the exit at a random angle from
		// poolExitReturnPos. The distance falls between currentRange - 5 (not below 0) and
		// currentRange, e.g. 30 to 35 when the range is 35.
		coinPoolExit.gameObject.transform.Translate(0, 0, Random.Range(Mathf.Max(0f, currentRange - 5), currentRange));
		coinPoolExit.Spawn();
	}

	void SpawnCamera() {
		cameraSwapperPoolExit.gameObject.transform.position = poolExitReturnPos;
		cameraSwapperPoolExit.gameObject.transform.Rotate(0, Random.Range(0f, 360f), 0);
		cameraSwapperPoolExit.gameObject.transform.Translate(0, 0, Random.Range(Mathf.Max(0f, currentRange - 5), currentRange));
		cameraSwapperPoolExit.Spawn();
	}

	void SpawnKeyboard() {
		keyboardSwapperPoolExit.gameObject.transform.position = poolExitReturnPos;
		keyboardSwapperPoolExit.gameObject.transform.Rotate(0, Random.Range(0f, 360f), 0);
		keyboardSwapperPoolExit.gameObject.transform.Translate(0, 0, Random.Range(Mathf.Max(0f, currentRange - 5), currentRange));
		keyboardSwapperPoolExit.Spawn();
	}

}
