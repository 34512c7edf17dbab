/*
 * Almost freezes game time on enable, then plays the clip by hand from real time at about double
 * speed; once a non-looping clip ends, it hides the object and sets time scale back to 1.
 */
using UnityEngine;
using System.Collections;

public class SlowMotionController : MonoBehaviour {
	
	public AnimationClip aniClip;
	
	//LOW SPEED BEFORE STARTUP
	private void OnEnable(){
		
		// Everything on game time nearly stops, so the clip is driven by realtimeSinceStartup
		// below instead.
		Time.timeScale = 0.00001f;
		StartCoroutine( Play(aniClip.name, false ,OnComplete));
	}
	
	private void OnComplete(){
		gameObject.SetActive(false);
		Time.timeScale = 1;
	}
	
	IEnumerator Play(string clipName , bool useTimeScale, System.Action onComplete ){
		
		if(!useTimeScale){
			
			AnimationState _currState = animation[clipName];
			bool isPlaying = true;
			float _progressTime = 0;
			float _timeAtLastFrame = 0;
			float _timeAtCurrentFrame = 0;
			float deltaTime = 0;
			
			animation.Play(clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;
			float playSpeed = 2f;
			// Gives 1.99, so a 1 s clip ends after about 0.5 s of real time.
			playSpeed = (playSpeed-0.01f);//slower with less value; faster with more value
			
			//LOW SPEED AFTE PLAY ANIMATION
			while(isPlaying){
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;
				_progressTime += deltaTime * playSpeed;
				
				_currState.normalizedTime = _progressTime / _currState.length;
				animation.Sample();
				
				if(_progressTime >= _currState.length){
					if(_currState.wrapMode != WrapMode.Loop){
						isPlaying = false;
					}else{
						// Looping clips restart from zero and never reach onComplete.
						_progressTime = 0.0f;
					}
				}
				yield return new WaitForEndOfFrame();
			}
			yield return null;
			
			if(onComplete != null){
				onComplete();
			}
		}else{
			animation.Play(clipName);
		}
	}
}
