/*
 * Holds one GUI overlay's coin icon, coin text and four keyboard icons.
 */
using UnityEngine;

public class GuiReference : MonoBehaviour {

	public GUITexture CoinTexture;
	public GUIText CoinText;
	public GUITexture Keyboard1Texture;
	public GUITexture Keyboard2Texture;
	public GUITexture Keyboard3Texture;
	public GUITexture Keyboard4Texture;

}
