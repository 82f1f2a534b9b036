/*
 * Holds one key binding: four directions, an action key, and a keyboard number the constructor
 * leaves at zero.
 */
using UnityEngine;

public class KeyboardSet {
	public KeyCode Up;
	public KeyCode Down;
	public KeyCode Right;
	public KeyCode Left;
	public KeyCode Action;
	public int KeyboardNumber;

	public KeyboardSet(KeyCode up, KeyCode down, KeyCode right, KeyCode left, KeyCode action) {
		Up = up;
		Down = down;
		Right = right;
		Left = left;
		Action = action;
	}
}
