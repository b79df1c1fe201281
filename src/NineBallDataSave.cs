using UnityEngine;

public class NineBallDataSave : MonoBehaviour {

	public NumberOfPeopleButton NumberOfPeopleButton;
	public DesignButton DesignButton;
	public NewTitleMaster TitleMaster;
	
	public NineBallDataSave() {
	}
	
	public void GameStart() {
		// Does nothing unless the title master's Switch flag is set, so presses while it is off
		// are ignored.
		if (this.TitleMaster.Switch) {
			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
	        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
			// Both selections go into PlayerPrefs before the scene load so they persist past the
			// scene change.
			PlayerPrefs.SetInt("Design", this.DesignButton.StageDate);
			PlayerPrefs.SetInt("People", this.NumberOfPeopleButton.PeopleDate);
	        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("NineBall", 0.5f);
			
		}
	
	}
}
