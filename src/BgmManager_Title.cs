using UnityEngine;
///ショット設定やオプション設定を組み込んだ新タイトルのスライダー制御スクリプト。

//iPhone
#if UNITY_IPHONE
using FlurryPluginWrapperN;
#endif

public class BgmManager_Title : MonoBehaviour
{

    public AudioSource bgm;
    public AudioSource Se;
    public Slider BgmSlider;
    public Slider SeSlider;
    
    void Start()
    {
        SeSlider.Percentage = PlayerPrefs.GetFloat(SeSlider.SaveName, 1);
        BgmSlider.Percentage = PlayerPrefs.GetFloat("BgmVolume", 1);
    }

    void Update()
    {
        Se.volume = SeSlider.Percentage;
        bgm.volume = BgmSlider.Percentage;



    }

    public void SeShot()
    {
        Se.PlayOneShot(Se.clip);
    }
}
