/*
 * Drives one player's character. The Key methods set the walk velocity, facing row and jump
 * request. FixedUpdate applies these to the rigidbody and then clears the walk velocity, while
 * Update picks the idle, move or jump sprite animation. Others pull sprite and camera output
 * through RenderSprite and RenderCamera. A collision with layer 14 runs a timed death sequence
 * that disables the character and calls DungeonGame.PlayerDeath.
 */
using UnityEngine;
using System.Collections;

public class DungeonGameplay : MonoBehaviour, Gameplay {

	Light lightReference;
	BillboardToPoint billboardReference;

	bool isJumpPressed;
	float jumpTimer;
	bool onLand;
	bool isDeath;
	float cameraDistance = 8f;
	float speed = 4f;
	float jumpForce = 5f;
	Vector3 velocityVec = Vector3.zero;
	Vector2 spriteVec = new Vector2(0f, 1f);

	SpriteAnimation currentAnimation;
	SpriteAnimation aniIdle;
	SpriteAnimation aniMove;
	SpriteAnimation aniJump;

	// Private Variables
	Audio scriptAudio;
	Player scriptPlayer;
	DungeonGame scriptDungeonGame;

	void Awake() {
		lightReference = transform.FindChild("light").gameObject.GetComponent<Light>();
		billboardReference = transform.FindChild("billboard").gameObject.GetComponent<BillboardToPoint>();
		// The level is found by its instantiated clone name. DungeonGame.Awake creates these
		// characters, so that object already exists at this point.
		scriptDungeonGame = GameObject.Find("dungeonLevel(Clone)").GetComponent<DungeonGame>();
		aniIdle = new SpriteAnimation(0, 2, 0.5f);
		aniMove = new SpriteAnimation(2, 4, 0.6f);
		aniJump = new SpriteAnimation(6, 1, 1f);
		aniIdle.Start();
		currentAnimation = aniIdle;
		scriptAudio = GameObject.Find("manager").GetComponent<Audio>();
	}

	void Update() {
		if (!isDeath) {
			jumpTimer -= Time.deltaTime;
			// Being airborne wins over movement, and any horizontal input wins over idle.
			if (!onLand) { 				SwitchAnimation(aniJump); }
			else if (velocityVec.x != 0 || velocityVec.z != 0) {	SwitchAnimation(aniMove); }
			else {						SwitchAnimation(aniIdle); }
			// The column returned here reaches the material as _X through RenderSprite.
			spriteVec.x = currentAnimation.Play();
		}
	}

	void FixedUpdate() {
		if (!isDeath) {
			// walk and jump
			Vector3 vec = rigidbody.velocity;
			vec.x = velocityVec.x;
			vec.z = velocityVec.z;
			if (Physics.Raycast(gameObject.transform.position, -Vector3.up, 1f * 0.755f, 1 << 13 /* layer Ground */)) {
				onLand = true;
			} else {
				onLand = false;
			}
			// A jump needs a pending request and ground contact. Setting jumpTimer to 0.1 stops
			// KeyAction from queuing another jump for 0.1 s.
			if (isJumpPressed && onLand) {
				scriptAudio.JumpPlay();
				vec.y = jumpForce;
				isJumpPressed = false;
				jumpTimer = 0.1f;
			}
			rigidbody.velocity = vec;
			// reset
			velocityVec.x = velocityVec.z = 0f;
		}
	}

	void OnCollisionEnter(Collision other) {
		if (other.gameObject.layer == 14) {	//	statica
			GetDamage(0, 0);
		}
	}

	void SwitchAnimation(SpriteAnimation a) {
		if (currentAnimation != a) {
			currentAnimation = a;
			currentAnimation.Start();
		}
	}

	public void SetPlayer(Player player) { scriptPlayer = player; }
	public Player GetPlayer() { return scriptPlayer; }
	public GameObject GetGameobjectIstance() { return gameObject; }
	public Light GetLight() { return lightReference; }
	public BillboardToPoint GetBillboard() { return billboardReference; }

	/// <summary>
	/// spriteVec.y selects the sprite row for facing: 3 up, 1 down, 0 left, 2 right.
	/// </summary>
	public void KeyUp() { velocityVec.z = speed; spriteVec.y = 3f; }
	public void KeyDown() { velocityVec.z = -speed; spriteVec.y = 1f; }
	public void KeyLeft() { velocityVec.x = -speed; spriteVec.y = 0f; }
	public void KeyRight() { velocityVec.x = speed; spriteVec.y = 2f; }
	public void KeyAction() { if (onLand && jumpTimer < 0f) { isJumpPressed = true; } }

	/// <summary>
	/// Starts the death coroutine once; calls while dying are ignored.
	/// </summary>
	public void GetDamage(int tipe, int ammount) { if (!isDeath) { StartCoroutine(DeathCoroutine()); } }
	/// <summary>
	/// Setting isDeath first stops Update and FixedUpdate from overwriting spriteVec.x or velocity.
	/// The sprite then steps through columns 7 to 11 at 0.2 s each, after which the body, light and
	/// billboard are turned off and the death is reported.
	/// </summary>
	IEnumerator DeathCoroutine() {
		scriptAudio.DeathPlay();
		isDeath = true;
		spriteVec.x = 7f;
		yield return new WaitForSeconds(0.2f);
		spriteVec.x = 8f;
		yield return new WaitForSeconds(0.2f);
		spriteVec.x = 9f;
		yield return new WaitForSeconds(0.2f);
		spriteVec.x = 10f;
		yield return new WaitForSeconds(0.2f);
		spriteVec.x = 11f;
		yield return new WaitForSeconds(0.2f);
		collider.enabled = false;
		lightReference.enabled = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		billboardReference.gameObject.SetActive(false);
		scriptDungeonGame.PlayerDeath();
	}

	public void RenderSprite() {
		billboardReference.RenderingReference.renderer.material.SetFloat("_X", spriteVec.x);
		billboardReference.RenderingReference.renderer.material.SetFloat("_Y", spriteVec.y);
	}

	/// <summary>
	/// Places the camera 8 units above and 8 units toward negative z from the character in world
	/// space, leaving its rotation unchanged.
	/// </summary>
	public void RenderCamera(CameraController cam) {
		cam.camera.transform.position = gameObject.transform.position;
		cam.camera.transform.Translate(0f, cameraDistance, -cameraDistance, Space.World);
	}

}
