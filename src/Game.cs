/*
 * Level contract; Manager takes one Gameplay per player from GetGameplays.
 */
using UnityEngine;

public interface Game {
	Gameplay[] GetGameplays();
	
	void EndGame();
}
