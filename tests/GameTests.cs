/*
 * Drives the whole game through the stub engine. Begin reseeds Random, registers the assets and
 * loads level 0 afresh. Each test then holds keys for some frames through Host.Frame and checks
 * players, cameras, pickups and pillars. The engine's tables are static, so each test starts from
 * Begin or Program.Run; both rebuild the scene and drop any routines and contacts an earlier test
 * left. At 0.02 s a frame, 50 frames make one second of game time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// What a round does, each part on the scene that start/ builds, with frames run and keys held.
/// </summary>
public class GameTests {

	static Manager Begin() {
		// A fixed seed makes every Random.Range call give the same values on each run, so
		// positions and picks repeat.
		UnityEngine.Random.seed = 1;
		// AddAsset overwrites by path and the layer names are set again, so calling Setup once per
		// test adds no duplicates.
		Program.Setup();
		Host.Load(0);
		return GameObject.Find("manager").GetComponent<Manager>();
	}

	/// <summary>
	/// With no keys given, keys is an empty array, so the frames run with nothing held.
	/// </summary>
	static void Run(int frames, params KeyCode[] keys) {
		for (int i = 0; i < frames; i++) { Host.Frame(keys); }
	}

	static GameObject Avatar(Player player) { return player.currentGameplay.GetGameobjectIstance(); }

	static Material Sprite(Player player) { return player.currentGameplay.GetBillboard().RenderingReference.renderer.material; }

	static int Playing(Manager manager, string kind) { return PartsTests.Playing(manager.GetComponent<Audio>(), kind); }

	/// <summary>
	/// Spawns a pickup through its pool's own exit just above the avatar, and lets it land there.
	/// </summary>
	static void Drop(OPexit exit, Player player) {
		// Centres 1 apart with box heights 1.5 and 0.5 give an overlap of (1.5 + 0.5) / 2 - 1 = 0,
		// inside the 0.001 margin, so the pickup meets the avatar from its first steps.
		exit.transform.position = Avatar(player).transform.position + new Vector3(0, 1, 0);
		exit.Spawn();
		Run(10);
	}

	[Fact]
	public void RoundStartsWithEverythingJoined() {
		Manager m = Begin();
		KeyCode[,] keys = {
			{ KeyCode.W, KeyCode.S, KeyCode.D, KeyCode.A, KeyCode.LeftShift },
			{ KeyCode.I, KeyCode.K, KeyCode.L, KeyCode.J, KeyCode.Space },
			{ KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightShift },
			{ KeyCode.Keypad8, KeyCode.Keypad5, KeyCode.Keypad6, KeyCode.Keypad4, KeyCode.Keypad0 } };
		Color[] colors = { new Color(0.5f, 0, 0, 1), new Color(0, 0.5f, 0, 1), new Color(0, 0, 0.5f, 1), new Color(0.5f, 0.5f, 0, 1) };
		for (int i = 0; i < 4; i++) {
			Player p = m.Players[i];
			KeyboardSet k = p.currentKeyboardSet;
			Assert.Equal(new KeyCode[] { keys[i, 0], keys[i, 1], keys[i, 2], keys[i, 3], keys[i, 4] }, new KeyCode[] { k.Up, k.Down, k.Right, k.Left, k.Action });
			CameraController cam = p.currentCameraController;
			Assert.Same(m.CameraControllers[i], cam);
			// Viewport y counts from the bottom: player 1 gets (0, 0.5) top left, player 2 (0.5,
			// 0.5), player 3 (0, 0) and player 4 (0.5, 0).
			Assert.Equal(new Rect(i % 2 * 0.5f, i < 2 ? 0.5f : 0f, 0.5f, 0.5f), cam.camera.rect);
			Assert.Equal(54, cam.TextCoin.fontSize);
			// Setup names layers 9 to 12 Gui1 to Gui4, so camera i's coin text lies on Gui(i + 1).
			Assert.Equal(i + 9, cam.TextCoin.gameObject.layer);
			Assert.Equal(i, Array.FindIndex(cam.KeyboardTextures, t => t.enabled));
			Assert.Equal(i + 1, p.PlayerId);
			Assert.Equal(colors[i], p.PlayerColor);
			Assert.Same(p, p.currentGameplay.GetPlayer());
			Assert.Equal(colors[i], p.currentGameplay.GetLight().color);
			Assert.Equal(colors[i], Sprite(p).color);
			// No frame has run yet. Player 1 stands at (25, 1, 25), player 2 at (-25, 1, 25),
			// player 3 at (25, 1, -25) and player 4 at (-25, 1, -25).
			Assert.Equal(new Vector3(i % 2 == 0 ? 25 : -25, 1, i < 2 ? 25 : -25), Avatar(p).transform.position);
		}
		int inside = 0;
		// Grid points 2 apart within radius 40: (40, 0) counts, but (40, 2) does not, since 1604 >
		// 1600.
		for (int x = -40; x <= 40; x += 2) {
			for (int z = -40; z <= 40; z += 2) { inside += x * x + z * z <= 1600 ? 1 : 0; }
		}
		Assert.Equal(inside, ((DungeonGame) m.CurrentGame).listPillars.Count);
	}

	[Fact]
	public void KeysMoveAndJumpTheirAvatar() {
		Manager m = Begin();
		Player p = m.Players[0];
		// The avatars settle before anything is measured.
		Run(20);
		Vector3 start = Avatar(p).transform.position;
		Run(50, KeyCode.D);
		Vector3 moved = Avatar(p).transform.position;
		// 50 frames make one second, so the avatar must move 3.5 to 4.1 units in that second.
		Assert.InRange(moved.x - start.x, 3.5f, 4.1f);
		Assert.Equal(start.z, moved.z);
		Assert.Equal(new Vector3(-25, start.y, 25), Avatar(m.Players[1]).transform.position);
		Assert.False(p.currentCameraController.isKeyboardTextureActive);
		Assert.True(m.Players[1].currentCameraController.isKeyboardTextureActive);
		Assert.Equal(2f, Sprite(p).GetFloat("_Y"));
		Assert.InRange(Sprite(p).GetFloat("_X"), 2f, 5f);
		// The camera keeps 8 above and 8 behind the avatar on z.
		Assert.Equal(moved + new Vector3(0, 8, -8), p.currentCameraController.transform.position);
		Run(5, KeyCode.LeftShift);
		Assert.Equal(1, Playing(m, "Jumps"));
		Run(25, KeyCode.LeftShift);
		Assert.True(Avatar(p).transform.position.y > start.y + 0.5f);
		Assert.Equal(6f, Sprite(p).GetFloat("_X"));
		// The jump clip lasts 0.5 s, which is 25 frames. Thirty frames after the jump it has
		// stopped.
		Assert.Equal(0, Playing(m, "Jumps"));
		Run(60);
		Assert.Equal(start.y, Avatar(p).transform.position.y, 3);
		Assert.InRange(Sprite(p).GetFloat("_X"), 0f, 1f);
	}

	[Fact]
	public void ArenaShrinksAndItsOuterPillarsSink() {
		Manager m = Begin();
		List<GameObject> pillars = ((DungeonGame) m.CurrentGame).listPillars;
		List<GameObject> all = new List<GameObject>(pillars);
		Assert.All(all, p => Assert.True(p.GetComponent<Animation>().isPlaying && p.GetComponent<Animation>().wrapMode == WrapMode.Once));
		// 500 frames make 10 s.
		Run(500);
		Assert.All(pillars, p => Assert.InRange(Vector3.Distance(p.transform.position, Vector3.zero), 0f, 34f));
		Assert.All(all.FindAll(p => Vector3.Distance(p.transform.position, Vector3.zero) <= 30f), p => Assert.Contains(p, pillars));
		Assert.True(pillars.Count < all.Count);
	}

	[Fact]
	public void CoinTouchedIsScoredAndOneOnStaticGeometryIsNot() {
		Manager m = Begin();
		Run(20);
		Drop(m.CoinPoolExit, m.Players[0]);
		Assert.Equal(1, m.Players[0].Coins);
		Assert.Equal("1", m.CameraControllers[0].TextCoin.text);
		Assert.Equal(1, Playing(m, "Coins"));
		// The floor's top is at -9 and the coin's half height is 0.25, so the coin starts 0.25
		// above the contact point. Under gravity it falls that far in about 16 frames, within the
		// 20 run. The point (60, 60) lies outside the pillar disc and away from every avatar.
		m.CoinPoolExit.transform.position = new Vector3(60, -8.5f, 60);
		m.CoinPoolExit.Spawn();
		GameObject coin = m.CoinPool._ArrayObjects[(m.CoinPool._iCounter - 1) % m.CoinPool.Number];
		Run(20);
		Assert.False(coin.activeSelf);
		Assert.Equal(-9999f, coin.transform.position.y);
		Assert.Equal(1, m.Players[0].Coins + m.Players[1].Coins + m.Players[2].Coins + m.Players[3].Coins);
	}

	[Fact]
	public void CameraSwapperSwapsTwoOtherPlayers() {
		Manager m = Begin();
		Run(20);
		Drop(m.CameraSwapperPoolExit, m.Players[0]);
		Assert.Same(m.CameraControllers[0], m.Players[0].currentCameraController);
		// The picker keeps its camera, and exactly two other players end up with one that is not
		// their own.
		Assert.Equal(2, Array.FindAll(m.Players, p => p.currentCameraController != m.CameraControllers[p.PlayerId - 1]).Length);
		Assert.False(m.CameraSwapperPool._ArrayObjects[0].activeSelf);
	}

	[Fact]
	public void KeyboardSwapperSwapsTwoOtherPlayersKeySets() {
		Manager m = Begin();
		Run(20);
		Drop(m.KeyboardSwapperPoolExit, m.Players[0]);
		Assert.Same(m.Keyboards[0], m.Players[0].currentKeyboardSet);
		Player[] moved = Array.FindAll(m.Players, p => p.currentKeyboardSet != m.Keyboards[p.PlayerId - 1]);
		Assert.Equal(2, moved.Length);
		foreach (Player p in moved) {
			// The hint shown on each moved player's camera follows its new key set.
			Assert.True(p.currentCameraController.KeyboardTextures[p.currentKeyboardSet.KeyboardNumber].enabled);
			float x = Avatar(p).transform.position.x;
			Run(10, p.currentKeyboardSet.Right);
			Assert.True(Avatar(p).transform.position.x > x);
		}
	}

	[Fact]
	public void AvatarDiesOnStaticGeometry() {
		Manager m = Begin();
		Player p = m.Players[0];
		for (int i = 0; i < 400 && Sprite(p).GetFloat("_X") != 7f; i++) { Host.Frame(KeyCode.D); }
		// The floor's top at -9 plus half the avatar's 1.5 height gives -8.25: the avatar rests on
		// static geometry.
		Assert.Equal(-8.25f, Avatar(p).transform.position.y, 3);
		Assert.Equal(1, Playing(m, "Death"));
		// Lifted as a bounce would, the dying avatar lands on static geometry again: still one death.
		Avatar(p).transform.position += Vector3.up;
		Run(50);
		Assert.Equal(11f, Sprite(p).GetFloat("_X"));
		Assert.False(Avatar(p).GetComponent<Collider>().enabled);
		Assert.False(p.currentGameplay.GetLight().enabled);
		Assert.False(p.currentGameplay.GetBillboard().gameObject.activeSelf);
		// Two more deaths make three, which must not end the round.
		Run(300, KeyCode.J, KeyCode.RightArrow);
		Assert.True(Avatar(m.Players[3]).GetComponent<Collider>().enabled);
		Assert.Same(m, GameObject.Find("manager").GetComponent<Manager>());
	}

	[Fact]
	public void FourthDeathStartsANewRound() {
		Manager m = Begin();
		Run(20);
		m.Players[3].Coins = 2;
		// Player 1 goes right, player 2 left, player 3 right and player 4 left (Keypad4), so all
		// four walk off outward. The coins set to player 4 just before must read zero in the new
		// round.
		Run(150, KeyCode.D, KeyCode.J, KeyCode.RightArrow, KeyCode.Keypad4);
		Run(150);
		Manager next = GameObject.Find("manager").GetComponent<Manager>();
		Assert.NotSame(m, next);
		for (int i = 0; i < 4; i++) {
			Assert.Equal(0, next.Players[i].Coins);
			Assert.True(Avatar(next.Players[i]).GetComponent<Collider>().enabled);
			Vector3 v = Avatar(next.Players[i]).transform.position;
			// Only x and z are compared, since y depends on how far the new avatars have settled.
			Assert.Equal(new Vector3(i % 2 == 0 ? 25 : -25, 0, i < 2 ? 25 : -25), new Vector3(v.x, 0, v.z));
		}
	}

	[Fact]
	public void TypedKeysRunTheGameF5StartsAgainAndEscapeQuits() {
		StringWriter output = new StringWriter();
		// The output holds four pieces: the empty text before the first "after", the screen at 0
		// frames, the screen at 50 frames followed by the Bogus message, and the screen at 51
		// frames after F5 followed by "quit". Escape stops the run, so the final "10" is never
		// read.
		Program.Run(new StringReader("50 D\n1 Bogus\n1 F5\n1 Escape\n10\n"), output);
		string[] screens = output.ToString().Split("after ");
		Assert.Equal(4, screens.Length);
		Assert.Contains("player1 at (28.", screens[2]);
		Assert.Contains("unknown: Bogus; line skipped", screens[2]);
		// Player 1 is back at its start after F5, because the level is rebuilt at the end of that
		// frame.
		Assert.Contains("player1 at (25.0, 1.0, 25.0)", screens[3]);
		Assert.EndsWith("quit\n", screens[3]);
	}
}
