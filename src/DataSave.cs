using UnityEngine;
///使用場所：タイトル
///　　　　　タイトルからゲーム開始前後の諸所を担当。

//iPhone
#if UNITY_IPHONE
using FlurryPluginWrapperN;
#endif

public class DataSave : MonoBehaviour {

    public NewTitleMaster TitleMaster;

    public PeopleSelectChangeMaster PeopleSelectChangeMaster;
    public ScrollMaster_ButtleSetting ScrollMaster_EightBall;

    public void GameStart()
    {
        if (TitleMaster.Switch == true)
        {
            PeopleSelectChangeMaster.ChangeEnd = true;


            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");

            int ballSelect = 0;
            switch (ballSelect)
            {
                case 0:

                    PlayerPrefs.SetInt("GameTypeNumber", PlayerPrefs.GetInt("GameTypeNumber", 0));
                    PlayerPrefs.SetInt("People", PlayerPrefs.GetInt("NineBall_Player", 0) + 1);

                    if (PlayerPrefs.GetInt("NineBall_Player", 0) + 1 == 1)
                    {
                        PlayerPrefs.SetInt("CPUMode", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("CPUMode", 0);
                    }

                    SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("NineBall", 0.5f);
                  
                    break;

                case 1:

                    if (PlayerPrefs.GetInt("EightBall_Player", 0) + 1 == 2)
                    {
                        ScrollMaster_EightBall.LeftButton_Reset();
                        

                    }

                    PlayerPrefs.SetInt("GameTypeNumber", 1);
                    PlayerPrefs.SetInt("CPUMode", 0);
                    PlayerPrefs.SetInt("People", 2);

                    SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("EightBall", 0.5f);
                    break;

            }
        }
   
    }
	
	// Update is called once per frame
	void Update () {
 
	}
   
}
