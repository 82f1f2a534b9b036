/*
 * Sets up a four-player split-screen session in which players' keyboards and cameras can be
 * swapped. Awake builds four key sets, four cameras in the screen quadrants, four players and a
 * dungeon level. It then links player i to keyboard i, camera i and gameplay i. Keyboards are
 * linked before cameras because connecting a camera reads the player's key-set number. Swaps
 * exchange references between two Player objects, and keyboard swaps also refresh each camera's
 * key-set picture. Escape quits and F5 reloads the scene.
 */
using System;
using UnityEngine;
using System.Collections;

public class Manager : MonoBehaviour {
	
	public OPbase CoinPool;
	public OPexit CoinPoolExit;
	public OPbase CameraSwapperPool;
	public OPexit CameraSwapperPoolExit;
	public OPbase KeyboardSwapperPool;
	public OPexit KeyboardSwapperPoolExit;

	[HideInInspector] public Game CurrentGame;
	[HideInInspector] public KeyboardSet[] Keyboards;
	[HideInInspector] public Player[] Players;
	[HideInInspector] public CameraController[] CameraControllers;
	
	Rect[] cameraAnchors;
	
	//START FUNCTIONS
	//BASICS START FUNCTIONS
	void Awake() {
		// Exit points not set in the Inspector are instantiated from Resources and pointed at the
		// matching pool.
		if(CoinPoolExit == null) {
			CoinPoolExit = ((GameObject)Instantiate(Resources.Load("coinExit"))).GetComponent<OPexit>();
			CoinPoolExit.Pool = CoinPool;
		}
		if(CameraSwapperPoolExit == null) {
			CameraSwapperPoolExit = ((GameObject)Instantiate(Resources.Load("cameraSwapExit"))).GetComponent<OPexit>();
			CameraSwapperPoolExit.Pool = CameraSwapperPool;
		}
		if(KeyboardSwapperPoolExit == null) {
			KeyboardSwapperPoolExit = ((GameObject)Instantiate(Resources.Load("KeyboardSwapExit"))).GetComponent<OPexit>();
			KeyboardSwapperPoolExit.Pool = KeyboardSwapperPool;
		}
		
		// Normalized viewport rects with y measured from the bottom: index 0 is top-left, 1
		// top-right, 2 bottom-left and 3 bottom-right; camera i gets rect i.
		cameraAnchors = new Rect[4];
		cameraAnchors[0] = new Rect(0.0f, 0.5f, 0.5f, 0.5f);
		cameraAnchors[1] = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
		cameraAnchors[2] = new Rect(0.0f, 0.0f, 0.5f, 0.5f);
		cameraAnchors[3] = new Rect(0.5f, 0.0f, 0.5f, 0.5f);
		
		//1 -> creation of keyboards
		SetKeyboards();
		//2 -> CameraControllers -> cameras (instantianate 4 camera from pre)
		SetCameraControllers();
		//3 -> Players -> players (instantianate 4 players from pre)
		SetPlayers();
		//4 -> CurrentLevel -> levels (instantianate l level from pre)
		GameObject game = ((GameObject)Instantiate(Resources.Load("dungeon/dungeonLevel"), Vector3.zero, Quaternion.identity));
		// The level prefab must carry a DungeonGame whose GetGameplays returns at least four
		// entries, read later by BaseGameplayPlayerConnection.
		CurrentGame = game.GetComponent<DungeonGame>();
		//5 -> connection of KeyboardSet -> players
		BaseKeyboardPlayerConnection();
		//6 -> connection of CameraController -> players
		BaseCameraPlayerConnection();
		//7 -> connection of Gameplay -> players
		BaseGameplayPlayerConnection();
	}
	
	//UPDATE FUNCTIONS
	//BASICS UPDATE FUNCTIONS
	void Update () {
		// GetKey is true on every frame the key is held, not just the first.
		if(Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
		if(Input.GetKey(KeyCode.F5)) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	//DEDBUG
	public Player GetGameplayRelativePlayer(GameObject obj) {
		// Returns the player whose gameplay owns obj; when none matches, it returns a random
		// player rather than null, since integer Random.Range excludes 4 and so picks 0 to 3.
		for(int i = 0;i < 4;i++) {
			if(Players[i].currentGameplay.GetGameobjectIstance() == obj) {
				return Players[i];
			}
		}
		return Players[UnityEngine.Random.Range(0, 4)];
	}
	
	//HELPER FUNCTIONS
	//PUBLIC
	public void SwapDifferentPlayerCamera(Player player) {
		// PlayerId is 1-based, so id is the caller's array index; the caller is excluded and two
		// other players exchange cameras.
		int id = player.PlayerId - 1;
		int rndm1 = UnityEngine.Random.Range(0, 4);
		
		// A single step with wraparound moves rndm1 off the caller; for example, id 3 and rndm1 3
		// step to 4, which wraps to 0.
		if(rndm1 == id) {
			rndm1++;
			if(rndm1 >= 4) {rndm1 = 0;}
		}
		
		int rndm2 = UnityEngine.Random.Range(0, 4);
		
		// This loops because rndm2 may need to skip both id and rndm1; for example, id 1, rndm1 2
		// and rndm2 1 step to 2 and then 3. With four players, one free index always remains.
		while(rndm2 == id || rndm2 == rndm1) {
			rndm2++;
			if(rndm2 >= 4) {rndm2 = 0;}
		}
		
		SwapCameras(Players[rndm1], Players[rndm2]);
	}
	
	public void SwapDifferentPlayerKeyboard(Player player) {
		// Uses the same selection as SwapDifferentPlayerCamera but exchanges key sets.
		int id = player.PlayerId - 1;
		int rndm1 = UnityEngine.Random.Range(0, 4);
		
		if(rndm1 == id) {
			rndm1++;
			if(rndm1 >= 4) {rndm1 = 0;}
		}
		
		int rndm2 = UnityEngine.Random.Range(0, 4);
		
		while(rndm2 == id || rndm2 == rndm1) {
			rndm2++;
			if(rndm2 >= 4) {rndm2 = 0;}
		}
		
		SwapKeyboards(Players[rndm1], Players[rndm2]);
	}
	
	/// <summary>
	/// Only the Player references change and each camera keeps its viewport, so the two players'
	/// views trade screen quadrants.
	/// </summary>
	void SwapCameras(Player a, Player b) {
		CameraController temp = a.currentCameraController;
		a.currentCameraController = b.currentCameraController;
		b.currentCameraController = temp;
	}
	
	/// <summary>
	/// Calling this twice on the same pair restores the original key sets and pictures.
	/// </summary>
	void SwapKeyboards(Player a, Player b) {
		KeyboardSet temp = a.currentKeyboardSet;
		a.currentKeyboardSet = b.currentKeyboardSet;
		b.currentKeyboardSet = temp;
		//sync current keyboard visual with players
		a.currentCameraController.EnableKeyboardTexture(a.currentKeyboardSet.KeyboardNumber);
		b.currentCameraController.EnableKeyboardTexture(b.currentKeyboardSet.KeyboardNumber);
	}
	
	/// <summary>
	/// Swaps now and swaps the same pair back after timeToSwap seconds; the reswap exchanges
	/// whatever the two players hold at that moment.
	/// </summary>
	void SwapAndReswapCameras(Player a, Player b, float timeToSwap) {
		CameraController temp = a.currentCameraController;
		a.currentCameraController = b.currentCameraController;
		b.currentCameraController = temp;
		
		StartCoroutine(coroutineSwapAndReswapCameras(a, b, timeToSwap));
	}
	
	IEnumerator coroutineSwapAndReswapCameras(Player a, Player b, float timeToSwap) {
		// WaitForSeconds counts scaled time, so a lowered Time.timeScale delays the reswap.
		yield return new WaitForSeconds(timeToSwap);
		
		SwapCameras(a, b);
	}
	
	/// <summary>
	/// Keyboard counterpart of SwapAndReswapCameras; the key-set pictures are refreshed on both
	/// swaps.
	/// </summary>
	void SwapAndReswapKeyboards(Player a, Player b, float timeToSwap) {
		KeyboardSet temp = a.currentKeyboardSet;
		a.currentKeyboardSet = b.currentKeyboardSet;
		b.currentKeyboardSet = temp;
		//sync current keyboard visual with players
		a.currentCameraController.EnableKeyboardTexture(a.currentKeyboardSet.KeyboardNumber);
		b.currentCameraController.EnableKeyboardTexture(b.currentKeyboardSet.KeyboardNumber);
		
		StartCoroutine(coroutineSwapAndReswapKeyboards(a, b, timeToSwap));
	}
	
	IEnumerator coroutineSwapAndReswapKeyboards(Player a, Player b, float timeToSwap) {
		yield return new WaitForSeconds(timeToSwap);
		
		SwapKeyboards(a, b);
	}
	
	//PRIVATE
	void SetKeyboards() {
		// KeyboardNumber equals the array index and selects which key-set picture a camera shows.
		Keyboards = new KeyboardSet[4];
		Keyboards[0] = new KeyboardSet(KeyCode.W, KeyCode.S, KeyCode.D, KeyCode.A, KeyCode.LeftShift);
		Keyboards[0].KeyboardNumber = 0;
		Keyboards[1] = new KeyboardSet(KeyCode.I, KeyCode.K, KeyCode.L, KeyCode.J, KeyCode.Space);
		Keyboards[1].KeyboardNumber = 1;
		Keyboards[2] = new KeyboardSet(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightShift);
		Keyboards[2].KeyboardNumber = 2;
		Keyboards[3] = new KeyboardSet(KeyCode.Keypad8, KeyCode.Keypad5, KeyCode.Keypad6, KeyCode.Keypad4, KeyCode.Keypad0);
		Keyboards[3].KeyboardNumber = 3;
	}
	
	void SetCameraControllers() {
		CameraControllers = new CameraController[4];
		
		for(int i = 0;i<4;i++) {
			// Each camera gets CameraId i+1 and quadrant i, which needs cameraAnchors to be filled
			// first, as Awake does.
			GameObject cc = ((GameObject)Instantiate(Resources.Load("camera")));
			cc.name = "camera" + (i+1).ToString();
			
			CameraControllers[i] = cc.GetComponent<CameraController>();
			CameraControllers[i].CameraId = i + 1;
			CameraControllers[i].SetCameraRect(cameraAnchors[i]);
			CameraControllers[i].SetGui();
		}
	}
	
	void SetPlayers() {
		Players = new Player[4];
		
		for(int i = 0;i < 4;i++) {
			// PlayerId is i+1; the swap methods subtract 1 to get back the array index.
			GameObject p = ((GameObject)Instantiate(Resources.Load("player")));
			p.name = "player" + (i+1).ToString();
			
			Players[i] = p.GetComponent<Player>();
			Players[i].PlayerId = i + 1;
		}
		
		// These colors are applied to each gameplay's light and billboard in OnConnectToGameplay.
		Players[0].PlayerColor = new Color(0.5f, 0.0f, 0.0f, 1.0f);
		Players[1].PlayerColor = new Color(0.0f, 0.5f, 0.0f, 1.0f);
		Players[2].PlayerColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
		Players[3].PlayerColor = new Color(0.5f, 0.5f, 0.0f, 1.0f);
	}
	
	void BaseCameraPlayerConnection() {
		for(int i = 0;i < 4;i++) {
			// OnConnectToCamera reads currentKeyboardSet, so BaseKeyboardPlayerConnection must run
			// before this.
			Players[i].currentCameraController = CameraControllers[i];
			Players[ i ].OnConnectToCamera();
		}
	}
	
	void BaseGameplayPlayerConnection() {
		for(int i = 0;i < 4;i++) {
			// GetGameplays is called on every iteration, and its array needs at least four
			// entries.
			Players[i].currentGameplay = CurrentGame.GetGameplays()[i];
			Players[i].OnConnectToGameplay();
		}
	}
	
	void BaseKeyboardPlayerConnection() {
		for(int i = 0;i < 4;i++) {
			Players[i].currentKeyboardSet = Keyboards[i];
			Players[i].OnConnectToKeyboard();
		}
	}
}
