/*
 * Each frame, keeps the mask at the anchor's X plus X_Threshold, keeping its own Y and taking the
 * gauge's Z.
 */
using UnityEngine;

public class SliderMask : MonoBehaviour {
    public Transform AnchorPos; //スライダーの位置を取得するため
    public Transform GagePos;   //マスクを表示、非表示にするための最低変の状態
    public float X_Threshold;   //縮小調整数値

    void Start()
    {
    }

    void Update()
    {

        transform.position = new Vector3(AnchorPos.position.x + X_Threshold , transform.position.y, GagePos.position.z);


    }
}
