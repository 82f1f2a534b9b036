/*
 * Drives one player's gameplay each frame. Update turns held keys from the current key set into
 * gameplay calls. LateUpdate renders the gameplay's sprite and camera view and shows the coin
 * count. Manager assigns and swaps the camera and key set, so either can change between frames.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour {
	
	public int Coins;
	public int PlayerId;
	public Color PlayerColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	
	[HideInInspector] public CameraController currentCameraController;
	[HideInInspector] public Gameplay currentGameplay;
	[HideInInspector] public KeyboardSet currentKeyboardSet;
	
	//UPDATE FUNCTIONS
	void Update () {
		if(currentKeyboardSet != null && currentGameplay != null) {
			CheckInput();
		}
	}
	
	void LateUpdate () {
		if(currentGameplay != null && currentCameraController != null) {
			currentGameplay.RenderSprite();
			currentGameplay.RenderCamera(currentCameraController);
		}
		if(currentCameraController != null) {
			currentCameraController.TextCoin.text = Coins.ToString();
		}
	}
	
	//HELPER FUNCTIONS
	//PUBLIC
	public void OnConnectToCamera() {
		// Requires currentKeyboardSet to be assigned before the camera is connected.
		currentCameraController.EnableKeyboardTexture(currentKeyboardSet.KeyboardNumber);
	}
	public void OnConnectToGameplay() {
		currentGameplay.SetPlayer(this);
		currentGameplay.GetLight().color = PlayerColor;
		currentGameplay.GetBillboard().RenderingReference.renderer.material.color = PlayerColor;
	}
	public void OnConnectToKeyboard() {
	}
	
	//PRIVATE
	void CheckInput() {
		bool pressed = false;
		
		//direction
		if(Input.GetKey(currentKeyboardSet.Right) == true) {
			currentGameplay.KeyRight();
			pressed = true;
		} else if(Input.GetKey(currentKeyboardSet.Left) == true) {
			currentGameplay.KeyLeft();
			pressed = true;
		}
		
		if(Input.GetKey(currentKeyboardSet.Up) == true) {
			currentGameplay.KeyUp();
			pressed = true;
		} else if(Input.GetKey(currentKeyboardSet.Down) == true) {
			currentGameplay.KeyDown();
			pressed = true;
		}
		//action
		if(Input.GetKey(currentKeyboardSet.Action) == true) {
			currentGameplay.KeyAction();
			pressed = true;
		}
		
		// Any handled key hides the key-set picture, which SwapKeyboards shows again.
		if(pressed == true && currentCameraController != null && currentCameraController.isKeyboardTextureActive == true) {
			currentCameraController.DisablekeyboardTexture();
		}
	}
}
