/*
 * Gives each player camera its own GUI overlay, sized to that camera. SetGui instantiates the gui
 * prefab and moves its coin icon, coin text and four keyboard icons onto layer CameraId + 8. It
 * also adds the layer named "Gui" plus CameraId to this camera's culling mask. SetGui must run
 * before the keyboard methods, which index KeyboardTextures.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public int CameraId;
	[HideInInspector] public bool isKeyboardTextureActive;
	public GuiReference Gui;
	public GUITexture TextureCoin;
	public GUIText TextCoin;
	public GUITexture[] KeyboardTextures;
	int GuiLayerOffset = 8;
	float GuiPixelOffset = 0.1f;

	public void SetGui() {
		// The & 31 keeps the shift count within an int's 32 bits.
		camera.cullingMask |= 1 << (LayerMask.NameToLayer("Gui" + CameraId.ToString()) & 31);

		GameObject go = (GameObject) Instantiate(Resources.Load("gui"));
		Gui = go.GetComponent<GuiReference>();
		TextureCoin = Gui.CoinTexture;
		TextCoin = Gui.CoinText;
		KeyboardTextures = new GUITexture[4];
		KeyboardTextures[0] = Gui.Keyboard1Texture;
		KeyboardTextures[1] = Gui.Keyboard2Texture;
		KeyboardTextures[2] = Gui.Keyboard3Texture;
		KeyboardTextures[3] = Gui.Keyboard4Texture;

		// The icon side is a tenth of the camera's pixel height, e.g. 72 px for a 720-pixel
		// camera. The text starts just right of the icon and uses that same number as its font
		// size.
		int offset = (int) (camera.pixelHeight * GuiPixelOffset);
		TextureCoin.gameObject.layer = CameraId + GuiLayerOffset;
		TextureCoin.pixelInset = new Rect(0, 0, offset, offset);
		TextCoin.gameObject.layer = CameraId + GuiLayerOffset;
		TextCoin.pixelOffset = new Vector2(offset, 0);
		TextCoin.fontSize = offset;
		KeyboardTextures[0].gameObject.layer = CameraId + GuiLayerOffset;
		KeyboardTextures[1].gameObject.layer = CameraId + GuiLayerOffset;
		KeyboardTextures[2].gameObject.layer = CameraId + GuiLayerOffset;
		KeyboardTextures[3].gameObject.layer = CameraId + GuiLayerOffset;
	}

	public void SetCameraRect(Rect rect) {
		camera.rect = rect;
	}

	/// <summary>
	/// Hides every icon, then shows only icon i, which must be 0 to 3.
	/// </summary>
	public void EnableKeyboardTexture(int i) {
		for (int j = 0; j < KeyboardTextures.Length; j++) {
			KeyboardTextures[j].enabled = false;
		}
		KeyboardTextures[i].enabled = true;
		isKeyboardTextureActive = true;
	}

	public void DisablekeyboardTexture() {
		for (int j = 0; j < KeyboardTextures.Length; j++) {
			KeyboardTextures[j].enabled = false;
		}
		isKeyboardTextureActive = false;
	}

}
