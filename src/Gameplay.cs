/*
 * A player's view of the level: Player sends held-key calls each Update, then sprite and camera
 * rendering each LateUpdate.
 */
using UnityEngine;

public interface Gameplay {
	void SetPlayer(Player player);
	Player GetPlayer();
	
	GameObject GetGameobjectIstance();
	Light GetLight();
	BillboardToPoint GetBillboard();
	
	void KeyUp();
	void KeyDown();
	void KeyLeft();
	void KeyRight();
	
	void KeyAction();
	
	void GetDamage(int tipe, int ammount);
	
	void RenderSprite();
	
	void RenderCamera(CameraController cam);
}
