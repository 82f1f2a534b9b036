/*
 * Plays coin, jump and death clips from small pools of AudioSource components on this object, so
 * the same sound can overlap with itself. Awake must build the pools before any play call. Each
 * play method starts the first idle source in its pool.
 */
using UnityEngine;

public class Audio : MonoBehaviour {

	private AudioSource[] Coins;
	private AudioSource[] Jumps;
	private AudioSource[] Death;

	public Audio() {/* default constructor */}

	private void Awake() {
		Coins = new AudioSource[3];
		Coins[0] = InitializeSource("audio/Coin");
		Coins[1] = InitializeSource("audio/Coin");
		Coins[2] = InitializeSource("audio/Coin");

		Jumps = new AudioSource[3];
		Jumps[0] = InitializeSource("audio/Jump");
		Jumps[1] = InitializeSource("audio/Jump");
		Jumps[2] = InitializeSource("audio/Jump");

		Death = new AudioSource[2];
		Death[0] = InitializeSource("audio/Death");
		Death[1] = InitializeSource("audio/Death");
	}

	/// <summary>
	/// Each call adds another AudioSource to this object and loads its clip from the given
	/// Resources path.
	/// </summary>
	private AudioSource InitializeSource(string path) {
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = (AudioClip) Resources.Load(path);
		return source;
	}

	/// <summary>
	/// Sources are tried in order. With all three busy, the call plays nothing, so at most three
	/// coin sounds overlap.
	/// </summary>
	public void CoinPlay() {
		if (!Coins[0].isPlaying) {
			Coins[0].Play();
		} else if (!Coins[1].isPlaying) {
			Coins[1].Play();
		} else if (!Coins[2].isPlaying) {
			Coins[2].Play();
		}
	}

	public void JumpPlay() {
		if (!Jumps[0].isPlaying) {
			Jumps[0].Play();
		} else if (!Jumps[1].isPlaying) {
			Jumps[1].Play();
		} else if (!Jumps[2].isPlaying) {
			Jumps[2].Play();
		}
	}

	public void DeathPlay() {
		if (!Death[0].isPlaying) {
			Death[0].Play();
		} else if (!Death[1].isPlaying) {
			Death[1].Play();
		}
	}

}
