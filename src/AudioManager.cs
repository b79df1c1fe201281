using UnityEngine;

/// <summary>
/// Plays BGM and SE by clip name. The volumes start from PlayerPrefs "BgmVolume" and "SeVolume",
/// which the title sliders save.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> {
	public AudioClip[] BGM;										//BGMのクリップ
	public AudioClip[] SE;										//SEのクリップ
	public string bgmClipName = string.Empty;					//再生中のBGMの名前
	private AudioSource bgmSource;
	private AudioSource seSource;

	protected override void Awake () {
		base.Awake();
		bgmSource = gameObject.AddComponent<AudioSource>();
		seSource = gameObject.AddComponent<AudioSource>();
		bgmSource.volume = PlayerPrefs.GetFloat("BgmVolume", 1);
		seSource.volume = PlayerPrefs.GetFloat("SeVolume", 1);
	}

	public void PlayBGM (string bgmName, bool loop) {
		AudioClip clip = FindClip(BGM, bgmName);
		if (clip == null) {
			return;
		}
		bgmSource.clip = clip;
		bgmSource.loop = loop;
		bgmSource.Play();
		bgmClipName = bgmName;
	}

	public void PlaySE (string seName) {
		AudioClip clip = FindClip(SE, seName);
		if (clip != null) {
			seSource.PlayOneShot(clip);
		}
	}

	public void OnBgmValueChage (float value) {
		bgmSource.volume = value;
	}

	public void OnSEValueChange (float value) {
		seSource.volume = value;
	}

	// An unknown name only warns: sounds are also asked for in the middle of a shot.
	private AudioClip FindClip (AudioClip[] clips, string clipName) {
		if (clips != null) {
			foreach (AudioClip clip in clips) {
				if (clip != null && clip.name == clipName) {
					return clip;
				}
			}
		}
		Debug.LogWarning("AudioClipがありません: " + clipName);
		return null;
	}
}
