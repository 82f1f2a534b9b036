/*
 * Maps elapsed time to a looping frame index; for example, offset 4, 8 frames and 1 second at
 * timer 0.3 gives 4 + (int)(0.3/0.125) = 6.
 */
using UnityEngine;

public class SpriteAnimation {
	
	public int SpriteOffset;
	public int Frames;
	public float AnimationLenght;
	
	float timerOffset;
	float timer;
	
	//Initializations
	
	public SpriteAnimation(int offset, int frames, float lenght) {
		SpriteOffset = offset;
		Frames = frames;
		AnimationLenght = lenght;
		
		timerOffset = lenght / Frames;
	}
	
	public int Play() {
		timer += Time.deltaTime;
		return SpriteOffset + (int)(( timer % AnimationLenght ) / timerOffset);
	}
	
	public void Start() {
		timer = 0.0f;
	}
	
}
