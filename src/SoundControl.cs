using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class SoundControl : MonoBehaviour {
		
	AudioSource audioSource;
	
	float volume = 1.0f;
	
	// Use this for initialization
	void Start () {		
		audioSource = GetComponent<AudioSource>();
	}
	
	bool isStarted = false;
	
	// The clip loaded by the last play or playShot; it is released when the next one is loaded.
	AsyncOperationHandle<AudioClip> loadHandle;
	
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
		// completes last decides which clip is playing. A stop before then keeps it silent.
		if (loadHandle.IsValid()) Addressables.Release(loadHandle);
		loadHandle = Addressables.LoadAssetAsync<AudioClip>(fname);
		loadHandle.Completed += clip => {
			if (!isStarted) return;
			audioSource.loop = loop;
			audioSource.volume = volume;
			audioSource.clip = clip.Result;
			audioSource.Play();
		};

	}
	
	public void playShot(string fname) {
		
		stop();
		
		isStarted = true;
			
		if (loadHandle.IsValid()) Addressables.Release(loadHandle);
		loadHandle = Addressables.LoadAssetAsync<AudioClip>(fname);
		loadHandle.Completed += clip => {
			if (!isStarted) return;
			audioSource.loop = false;
			audioSource.volume = volume;
			// PlayOneShot does not replace clip, so playSystem would still replay whatever clip
			// was set before.
			audioSource.PlayOneShot(clip.Result);
		};

	}

	public void playSystem() {
		
		stop();
		
		isStarted = true;
					
		audioSource.loop = false;
		audioSource.volume = volume;
		audioSource.Play();
			
	}
	
	/// <summary>
	/// 停止
	/// </summary>
	public void stop() {
		
		// Stop is only issued after play, playShot or playSystem has started, which also avoids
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
