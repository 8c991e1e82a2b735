/*
 * Plays sound effects by index into soundEffects and starts or stops the music, but only while the
 * saved "Sound" setting is "On"; an unset setting counts as off.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioClip[] soundEffects;
	public AudioSource soundEffectSource;
	public AudioSource bgmSource;

	// Use this for initialization
	void Start () {
		BGMPlayer(true);
	}

	public void SoundPlay(int n){
		if(PlayerPrefs.GetString("Sound") == "On"){
			soundEffectSource.PlayOneShot(soundEffects[n]);
		}
	}

	public void BGMPlayer(bool playFlg){
		if(PlayerPrefs.GetString("Sound") == "On"){
			if(playFlg){
				bgmSource.Play();
			}else{
				bgmSource.Stop();
			}
		}
	}
}
