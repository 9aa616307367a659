using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box on PlayMaLiGame01.Tip: a message, the No, Yes and OK buttons that have a label,
/// and the callback that Yes and OK run once the tip is hidden.
/// </summary>
public class Ani_MessageTip : MonoBehaviour {
	public Text Txt_Message;
	public Text Txt_No;
	public Text Txt_Yes;
	public Text Txt_OK;
	public string CallBack;

	public virtual void SetText(string message,string no,string yes,string ok,string callBack){
		Txt_Message.text=message;
		Txt_No.text=no;
		Txt_Yes.text=yes;
		Txt_OK.text=ok;
		Txt_No.gameObject.SetActive(no!="");
		Txt_Yes.gameObject.SetActive(yes!="");
		Txt_OK.gameObject.SetActive(ok!="");
		CallBack=callBack;
	}

	public virtual void BTN_No(){
		gameObject.SetActive(false);
	}

	public virtual void BTN_Yes(){
		gameObject.SetActive(false);
		Do_CallBack();
	}

	public virtual void BTN_OK(){
		BTN_Yes();
	}

	public virtual void Do_CallBack(){
		// "ShowAD_01" moves the ad countdown's wait on, "AdsPoint" plays a rewarded video and
		// "Nothing" does nothing.
		if(CallBack=="ShowAD_01")PlayMaLiGame01.SetPlayFlow_A("PA_Ads_cnt01");
		else if(CallBack=="AdsPoint"){
			if(GsMain.MyUnityADS.IsReady())GsMain.MyUnityADS.ShowRewardedAd();
			else if(AdmobInfo.IsVideoLoaded=="Yes")AdmobInfo.IsVideoLoaded="Show";
		}
	}
}
