using UnityEngine;

/// <summary>
/// A pickup that falls into the arena: Coin, CameraSwapper, KeyboardSwapper.
/// </summary>
public interface Item {
}
