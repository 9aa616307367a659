// Stand-in for the game's prefab assets, which Unity would load from its asset files: Resources
// builds them here in code, out of the scene, with just the objects, values and references that
// the scripts in src/ read. The art is missing: sprites and clips are blank placeholders.
using UnityEngine.UI;

namespace UnityEngine {
	public class Prefabs {
		static public GameObject Build(string path){
			GameObject.Loading=true;
			GameObject go=null;
			if(path=="MaLi/Prefabs/MaLi_PlayUI" || path=="MaLi/Prefabs/MaLi_PlayUI_En")go=PlayUI(path.Substring(13));
			else if(path=="Prefabs/SendLight")go=SendLight();
			else if(path=="Prefabs/Loading")go=new GameObject("Loading");
			GameObject.Loading=false;
			return go;
		}

		/// <summary>The play screen: one object holding PlayMaLiGame01 and Ani_MaLiOpen01.</summary>
		static GameObject PlayUI(string name){
			GameObject ui=new GameObject(name);
			PlayMaLiGame01 play=ui.AddComponent<PlayMaLiGame01>();
			Ani_MaLiOpen01 open=ui.AddComponent<Ani_MaLiOpen01>();
			play.Txt_Bet=new Text[8];
			for(int i=0;i<8;i++)play.Txt_Bet[i]=Child(ui,"Txt_Bet_"+i).AddComponent<Text>();
			play.Txt_Credit=Child(ui,"Txt_Credit").AddComponent<Text>();
			play.Txt_WinScore=Child(ui,"Txt_WinScore").AddComponent<Text>();
			play.Txt_TotalBet=Child(ui,"Txt_TotalBet").AddComponent<Text>();
			play.Txt_BigSmall=Child(ui,"Txt_BigSmall").AddComponent<Text>();
			play.Txt_AdsCnt=Child(ui,"Txt_AdsCnt").AddComponent<Text>();
			play.MyBtn_Auto=Btn(ui,"MyBtn_Auto");
			play.MyBtn_AutoIng=Btn(ui,"MyBtn_AutoIng");
			play.MyBtn_SetSound=Btn(ui,"MyBtn_SetSound");
			play.Spt_Sound=new Sprite[]{new Sprite{name="Sound_On"},new Sprite{name="Sound_Off"}};
			play.Light_Big=Child(ui,"Light_Big").AddComponent<Image>();
			play.Light_Small=Child(ui,"Light_Small").AddComponent<Image>();
			play.Tip=Child(ui,"Tip");
			Ani_MessageTip tip=play.Tip.AddComponent<Ani_MessageTip>();
			tip.Txt_Message=Child(play.Tip,"Txt_Message").AddComponent<Text>();
			tip.Txt_No=Child(play.Tip,"Btn_No").AddComponent<Text>();
			tip.Txt_Yes=Child(play.Tip,"Btn_Yes").AddComponent<Text>();
			tip.Txt_OK=Child(play.Tip,"Btn_OK").AddComponent<Text>();
			play.Tip.SetActive(false);
			play.WaitUI=Child(ui,"WaitUI");
			play.WaitUI.SetActive(false);
			GameObject ring=Child(ui,"Ring");
			open.Roll_Light=new Image[24];
			for(int i=0;i<24;i++){
				open.Roll_Light[i]=Child(ring,"Light_00 ("+i+")").AddComponent<Image>();
				open.Roll_Light[i].gameObject.transform.localPosition=new Vector3(i,0,0);
			}
			open.Bet_Light=new Image[6];
			for(int i=0;i<6;i++)open.Bet_Light[i]=Child(ui,"Bet_Light_"+i).AddComponent<Image>();
			open.Light_Tx=new Sprite[4];
			for(int i=0;i<4;i++)open.Light_Tx[i]=new Sprite{name="Light_Tx_"+i};
			open.RunLight=new AudioClip{name="RunLight"};
			return ui;
		}

		/// <summary>The bonus marker: Ani_SendLight with its Go_Light image; SetGo fills Roll_Light.</summary>
		static GameObject SendLight(){
			GameObject go=new GameObject("SendLight");
			Ani_SendLight send=go.AddComponent<Ani_SendLight>();
			send.Go_Light=go.AddComponent<Image>();
			send.Roll_Light=new Image[24];
			send.RunLight=new AudioClip{name="RunLight"};
			send.RunLight_Ok=new AudioClip{name="RunLight_Ok"};
			return go;
		}

		static GameObject Child(GameObject parent,string name){
			GameObject go=new GameObject(name);
			go.transform.SetParent(parent.transform);
			return go;
		}

		static Button Btn(GameObject parent,string name){
			GameObject go=Child(parent,name);
			Button btn=go.AddComponent<Button>();
			btn.image=go.AddComponent<Image>();
			return btn;
		}
	}
}
