using UnityEngine;

//iPhone
#if UNITY_IPHONE
using FlurryPluginWrapperN;
#endif

public class ButtonCersol : MonoBehaviour {

}
