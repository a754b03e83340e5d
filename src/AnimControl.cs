using UnityEngine;

/// <summary>
/// Drives the avatar's legacy Animation component. PlayAnima(index) maps 0, 1 and 2 onto the three
/// states, and any other index plays nothing.
/// </summary>
public class AnimControl  {

	private enum ANIMASTATE{
		DEFAULT,
		RANDOM,
		WOLK
	}
	private ANIMASTATE animastate;
	private UnityEngine.Animation anima;

	bool trigger = false;

	/// <summary>
	/// Default this instance.
	/// </summary>
	private void DefaultAnima(){
	
		anima.CrossFade("Ideal0");
		anima.wrapMode = WrapMode.Loop;
	
	}
	/// <summary>
	/// Randoms this instance.
	/// </summary>
	private void RandomAnima(){
		// Acts only while nothing is playing, so calling it every frame does not keep restarting
		// the cross-fade.
		if (!anima.isPlaying) {
			if (trigger) {
				anima.CrossFade ("Ideal0");
			} else {
				anima.CrossFade ("Ideal1");
			}
			trigger = !trigger;
			anima.wrapMode = WrapMode.Loop;
		}
	}

	private void WolkAnima(){
		anima.CrossFade ("wolk");
		anima ["wolk"].speed = 1.2f;
		anima.wrapMode = WrapMode.PingPong;
	}
	/// <summary>
	/// Plaies the Main animation.
	/// </summary>
	/// <param name="_anim">Animation.</param>
	/// <param name="index">Index.</param>
	public void PlayAnima(UnityEngine.Animation _anim,int index){
	
		// Keeps the component for later PlayAnima(int) calls, so this overload must run before the
		// int-only one.
		anima = _anim;
		PlayAnima (index);
	
	}
	/// <summary>
	/// Plaies the animation.
	/// </summary>
	/// <param name="index">Index.</param>
	public void PlayAnima(int index){
	
		switch ((ANIMASTATE)index) {
			case ANIMASTATE.DEFAULT:
				DefaultAnima ();
				break;
			case ANIMASTATE.RANDOM:
				RandomAnima ();
				break;
			case ANIMASTATE.WOLK:
				WolkAnima ();
				break;
		}
	}
	
}
