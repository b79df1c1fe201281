using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen out over the interval, loads the scene, then fades back in. A call made while
/// a fade runs is ignored, so a double tap loads once.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager> {
	private float fadeAlpha;									//画面を覆う暗さ 0:透明 1:真っ黒
	private bool isFading;

	public void LoadLevel (string scene, float interval) {
		if (isFading) {
			return;
		}
		StartCoroutine(TransScene(scene, interval));
	}

	private IEnumerator TransScene (string scene, float interval) {
		isFading = true;
		for (float time = 0; time < interval; time += Time.deltaTime) {
			fadeAlpha = time / interval;
			yield return 0;
		}
		fadeAlpha = 1;
		Application.LoadLevel(scene);
		yield return 0;
		for (float time = 0; time < interval; time += Time.deltaTime) {
			fadeAlpha = 1 - time / interval;
			yield return 0;
		}
		fadeAlpha = 0;
		isFading = false;
	}
}
