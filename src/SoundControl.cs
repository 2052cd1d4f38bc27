using UnityEngine;
using UnityEngine.AddressableAssets;

public class SoundControl : MonoBehaviour {
		
	AudioSource audioSource;
	
	float volume = 1.0f;
	
	// Use this for initialization
	void Start () {		
		audioSource = GetComponent<AudioSource>();
	}
	
	bool isStarted = false;
	
	/// <summary>
	/// 再生
	/// </summary>
	/// <param name="fname">Addressablesのアドレス</param>
	public void play(string fname, bool loop) {
		
		// The previous clip is stopped at once; the new clip starts only when its asset load
		// completes.
		stop();
		
		isStarted = true;
			
		// The load is asynchronous, so two quick calls can finish out of order; the one that
		// completes last decides which clip is playing.
		Addressables.LoadAssetAsync<AudioClip>(fname).Completed += clip => {
			audioSource.loop = loop;
			audioSource.volume = volume;
			audioSource.clip = clip.Result;
			audioSource.Play();
		};

	}
	
	public void playShot(string fname) {
		
		stop();
		
		isStarted = true;
			
		Addressables.LoadAssetAsync<AudioClip>(fname).Completed += clip => {
			audioSource.loop = false;
			audioSource.volume = volume;
			// PlayOneShot does not replace clip, so playSystem would still replay whatever clip
			// was set before.
			audioSource.PlayOneShot(clip.Result);
		};

	}

	public void playSystem() {
		
		stop();
					
		audioSource.loop = false;
		audioSource.volume = volume;
		audioSource.Play();
			
	}
	
	/// <summary>
	/// 停止
	/// </summary>
	public void stop() {
		
		// Stop is only issued after play, playShot or nothing else has started, which also avoids
		// touching audioSource before Start has run.
		if (isStarted==true) {
			//再生するソースを止める
			audioSource.Stop();
		}
		
		isStarted = false;
		
	}
	
	public void setVolume(float vol) {
		volume = vol;
		// Before Start runs there is no source yet; the stored volume is applied at the next play.
		if (audioSource!=null) {
			audioSource.volume = volume;
		}
	}
	
	public bool isPlay() {
		return audioSource.isPlaying;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
