/*
 * Tests the pool, exit, audio, sprite animation and billboard components by registering a scene
 * builder in Host.Scenes, loading it with Host.Load and advancing time with Host.Frame. Pool
 * builds the pool scene most tests start from, Run steps several frames, and Playing counts an
 * Audio component's active sources.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PartsTests {

	/// <summary>
	/// A scene of one pool, set as the inspector would before Awake.
	/// </summary>
	static OPbase Pool(int number, Action<OPbase> set = null, bool withScript = true) {
		OPbase pool = null;
		// The builder runs inside Host.Load, so the pool's fields are set before its Awake; the
		// captured pool is read only after loading.
		Host.Scenes[9] = () => {
			GameObject sample = new GameObject("sample");
			// Leaving the script off gives SampleWithoutOPobjectIsWarnedOf the missing-component
			// case it checks.
			if (withScript) { sample.AddComponent<OPobject>(); }
			pool = new GameObject("pool").AddComponent<OPbase>();
			pool.Sample = sample;
			pool.Number = number;
			if (set != null) { set(pool); }
		};
		Host.Load(9);
		return pool;
	}

	static void Run(int frames) {
		for (int i = 0; i < frames; i++) { Host.Frame(); }
	}

	[Fact]
	public void PoolHandsOutRoundRobinAndParksRemoved() {
		OPbase pool = Pool(3);
		GameObject a = pool.Get(), b = pool.Get(), c = pool.Get();
		// With three objects, a fourth Get wraps round to the first.
		Assert.Equal(new GameObject[] { a, b, c }, pool._ArrayObjects);
		Assert.Same(a, pool.Get(new Vector3(1, 2, 3)));
		Assert.Equal(2f, a.transform.position.y);
		// Removed objects are expected to be deactivated and parked at y -9999, not destroyed.
		pool.Remove(a);
		Assert.False(a.activeSelf);
		Assert.Equal(-9999f, a.transform.position.y);
	}

	[Fact]
	public void TimeRecallStartsAgainOnEachHandOut() {
		OPbase pool = Pool(1, p => { p.RecallBaseOnTime = true; p.RecallTime = 0.5f; });
		for (int round = 0; round < 2; round++) {
			GameObject token = pool.Get();
			// Still out after 24 frames but gone after 26; the second round shows the timer
			// restarts on each Get.
			Run(24);
			Assert.True(token.activeSelf);
			Run(2);
			Assert.False(token.activeSelf);
		}
	}

	[Fact]
	public void DistanceRecallCountsTravelNotTheJumpIntoPlace() {
		OPbase pool = Pool(1, p => { p.RecallBaseOnDistance = true; p.RecallDistance = 2f; });
		for (int round = 0; round < 2; round++) {
			// Round two places the token 50 units away, which must not count toward the recall
			// distance.
			GameObject token = pool.Get(new Vector3(50 * round, 0, 0));
			// Seven steps of 0.25 travel 1.75, under the 2 limit; the extra 0.5 brings it to 2.25
			// and triggers recall.
			for (int i = 0; i < 7; i++) {
				token.transform.Translate(0.25f, 0, 0);
				Host.Frame();
			}
			Assert.True(token.activeSelf);
			token.transform.Translate(0.5f, 0, 0);
			Host.Frame();
			Assert.False(token.activeSelf);
		}
	}

	[Fact]
	public void ExitSpawnsAtItsPlaceAndTurnPushingOnlyWhenAsked() {
		foreach (bool push in new bool[] { true, false }) {
			OPexit exit = null;
			OPbase pool = Pool(2, p => {
				p.Sample.AddComponent<Rigidbody>();
				exit = new GameObject("exit").AddComponent<OPexit>();
				exit.Pool = p;
				exit.AddForce = push;
				exit.Force = 50f;
				exit.transform.position = new Vector3(1, 2, 3);
				// The 90 degree turn about y swings the exit's forward push onto the x axis, so z
				// velocity stays zero.
				exit.transform.Rotate(0, 90, 0);
			});
			exit.Spawn();
			GameObject token = pool._ArrayObjects[0];
			Assert.Equal(new Vector3(1, 2, 3), token.transform.position);
			Assert.Equal(exit.transform.rotation, token.transform.rotation);
			// With AddForce off, the spawned token must not move.
			Assert.Equal(push ? 1f : 0f, token.rigidbody.velocity.x, 3);
			Assert.Equal(0f, token.rigidbody.velocity.z, 3);
		}
	}

	[Fact]
	public void SampleWithoutOPobjectIsWarnedOf() {
		// The warning is caught by redirecting standard error, and the old writer is restored even
		// if loading throws.
		TextWriter before = Console.Error;
		StringWriter error = new StringWriter();
		Console.SetError(error);
		try {
			Pool(1, null, false);
		} finally {
			Console.SetError(before);
		}
		Assert.Contains("Missing script OPobject on Sample", error.ToString());
	}

	internal static int Playing(Audio audio, string kind) {
		// Reads a private AudioSource array by field name through reflection.
		AudioSource[] sources = (AudioSource[]) typeof(Audio).GetField(kind, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audio);
		return Array.FindAll(sources, s => s.isPlaying).Length;
	}

	[Fact]
	public void SoundsBeyondTheSourcesAreDropped() {
		Program.Setup();
		Audio audio = null;
		Host.Scenes[9] = () => { audio = new GameObject("audio").AddComponent<Audio>(); };
		Host.Load(9);
		for (int i = 0; i < 3; i++) { audio.CoinPlay(); }
		audio.DeathPlay();
		audio.DeathPlay();
		Run(10);
		// Extra sounds beyond the available sources are dropped, so counts stay at three coins and
		// two death sounds.
		audio.CoinPlay();
		audio.DeathPlay();
		Assert.Equal(3, Playing(audio, "Coins"));
		Assert.Equal(2, Playing(audio, "Death"));
		// After 16 more frames every source has finished.
		Run(16);
		Assert.Equal(0, Playing(audio, "Coins"));
		Assert.Equal(0, Playing(audio, "Death"));
	}

	[Fact]
	public void SpriteAnimationPicksTheFrameOfItsTime() {
		SpriteAnimation animation = new SpriteAnimation(8, 4, 1f);
		animation.Start();
		int frame = 0;
		// After 80 calls, Play is expected to return frame 10.
		for (int i = 0; i < 80; i++) { frame = animation.Play(); }
		Assert.Equal(10, frame);
	}

	[Fact]
	public void BillboardFacesTheFarPoint() {
		GameObject billboard = null;
		Host.Scenes[9] = () => {
			billboard = new GameObject("billboard");
			billboard.transform.position = new Vector3(5, 1, 3);
			billboard.AddComponent<BillboardToPoint>();
		};
		Host.Load(9);
		// One frame lets the billboard turn; its forward is expected at (0, 0.707, -0.707).
		Host.Frame();
		Vector3 forward = billboard.transform.forward;
		Assert.Equal(0f, forward.x, 3);
		Assert.Equal(0.707f, forward.y, 3);
		Assert.Equal(-0.707f, forward.z, 3);
	}
}
