using UnityEngine;
///使用場所：ゲーム内のどこか。
//iPhone
#if UNITY_IPHONE
using FlurryPluginWrapperN;
#endif

public class FpsMeasure : MonoBehaviour {

    private int frameCount = 0;
    private float nextTime = 0;

    public GUIText Text;

    // Use this for initialization
    void Start () {

        nextTime = Time.time + 1;
    }
	
	// Update is called once per frame
	void Update () {

        frameCount++;

        if (Time.time >= nextTime)
        {
            Text.text = "FPS : " + frameCount;

            frameCount = 0;
            nextTime += 1;
        }
    

    }
}
