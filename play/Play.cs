// Starts the game as the lobby does (MaLiData01.LoadGame) and lets a person play it by typed
// commands, one a line: a button's handler name presses it, "wait N" runs N seconds of frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Play {
	static public void Main(string[] args){
		// Only a first argument of exactly "en" selects LanguageMode 1. Any other argument, or
		// none, selects 0.
		MaLiData01.LanguageMode=args.Length>0 && args[0]=="en" ? 1 : 0;
		MaLiData01.LoadGame();
		// Ten frames run before the first printout, so the screen that was just loaded has stepped
		// before anything is read from it.
		Frames(10);
		Show();
		string line;
		while((line=Console.ReadLine())!=null){
			line=line.Trim();
			PlayMaLiGame01 game=MaLiData01.JS_MaLiMa;
			Ani_MessageTip tip=game.Tip.GetComponent<Ani_MessageTip>();
			// GetMethod with Type.EmptyTypes finds only public methods that take no parameters.
			// Names are case-sensitive, so "btn_start" falls through to the help text.
			MethodInfo btn=typeof(PlayMaLiGame01).GetMethod(line,Type.EmptyTypes);
			MethodInfo tipBtn=typeof(Ani_MessageTip).GetMethod(line,Type.EmptyTypes);
			// A tip command such as BTN_OK pairs with the Txt_OK label. A tip button is accepted
			// only while that label's GameObject is active, so a hidden No, Yes or OK is refused.
			FieldInfo label=line.StartsWith("BTN_") ? typeof(Ani_MessageTip).GetField("Txt_"+line.Substring(4)) : null;
			int n;
			// The play-screen test comes first, so a name found on both types presses the
			// play-screen handler. Other public methods of PlayMaLiGame01 stay out of reach.
			if(btn!=null && (line.StartsWith("BTN_") || line=="Get_FreeChip_TipExp")){
				btn.Invoke(game,null);
				// One frame after a press lets the handler's changes take effect before the screen
				// is printed.
				Frames(1);
			}else if(tipBtn!=null && label!=null && game.Tip.activeSelf && ((Text)label.GetValue(tip)).gameObject.activeSelf){
				tipBtn.Invoke(tip,null);
				Frames(1);
			}else if(line.StartsWith("wait ") && int.TryParse(line.Substring(5),out n))Frames(n*60);
			else{
				// Unrecognised input prints this list and skips both the exit check and the
				// redraw.
				Console.WriteLine("Type a button (BTN_Bet_0 .. BTN_Bet_7, BTN_BetAll, BTN_Start, BTN_Big, BTN_Small, BTN_WinScore, BTN_AutoPlay, BTN_SetSound, BTN_GameExit, Get_FreeChip_TipExp; BTN_No, BTN_Yes, BTN_OK on a tip) or wait N (seconds).");
				continue;
			}
			// This check runs after every accepted command. When the play screen has left the
			// scene, the session ends and reports whether Loading appeared.
			if(!MaLiData01.MaLiMa_Obj.inScene){
				Console.WriteLine(GameObject.Find("Loading(Clone)")!=null ? "Loading came up; the play screen is gone." : "The play screen is gone.");
				return;
			}
			Show();
		}
	}

	/// <summary>
	/// Each Time.Step advances one frame. An n of zero or less steps nothing.
	/// </summary>
	static void Frames(int n){
		for(int i=0;i<n;i++)Time.Step();
	}

	/// <summary>Lit '#', dim '+', off '.'.</summary>
	static char Lamp(Image img){
		// A lamp that is disabled, hidden anywhere up its hierarchy or fully transparent counts as
		// off.
		if(!img.enabled || !img.gameObject.activeInHierarchy || img.color.a==0)return '.';
		// Any alpha strictly between 0 and 1 reads as dim, for example 0.5 gives '+'.
		return img.color.a<1 ? '+' : '#';
	}

	static void Show(){
		PlayMaLiGame01 game=MaLiData01.JS_MaLiMa;
		Ani_MaLiOpen01 open=MaLiData01.MaLiMa_Obj.GetComponent<Ani_MaLiOpen01>();
		Console.WriteLine("Credit "+game.Txt_Credit.text+"  Win "+game.Txt_WinScore.text+"  Total bet "+game.Txt_TotalBet.text+"  "+game.Txt_AdsCnt.text);
		Console.WriteLine("Bets  "+string.Join(" ",game.Txt_Bet.Select(t=>"["+t.text+"]"))+"  Big/small digit "+game.Txt_BigSmall.text);
		// The ring string has one character per Roll_Light, in order, so a character's position is
		// the lamp index used in the marker line below.
		Console.WriteLine("Ring  "+new string(open.Roll_Light.Select(Lamp).ToArray())+"  Bet lamps "+new string(open.Bet_Light.Select(Lamp).ToArray())
			+"  Big "+Lamp(game.Light_Big)+" Small "+Lamp(game.Light_Small)+"  Auto "+(game.MyBtn_AutoIng.gameObject.activeSelf ? "on" : "off")+"  Sound "+(GameData.IsSoundOff ? "off" : "on"));
		// Every scene object with an Ani_SendLight counts as a marker. Its lamp is found by
		// matching local positions with the ring lamps, and -1 is printed when none matches.
		foreach(Ani_SendLight send in GameObject.Scene.Select(g=>g.GetComponent<Ani_SendLight>()).Where(s=>s!=null))
			Console.WriteLine("Marker on ring lamp "+Array.FindIndex(open.Roll_Light,l=>l.gameObject.transform.localPosition.Equals(send.Go_Light.gameObject.transform.localPosition))+(send.Run_PA=="Go_Ok" ? ", landed" : ""));
		if(game.Tip.activeSelf){
			Ani_MessageTip tip=game.Tip.GetComponent<Ani_MessageTip>();
			Console.WriteLine("Tip: "+tip.Txt_Message.text.Replace("\n"," / "));
			// The Btn_ prefix is rewritten to BTN_ so each printed name is the command the prompt
			// accepts for that tip button.
			foreach(Text b in new[]{tip.Txt_No,tip.Txt_Yes,tip.Txt_OK})if(b.gameObject.activeSelf)Console.WriteLine("  "+b.gameObject.name.Replace("Btn_","BTN_")+": "+b.text);
		}
		if(game.WaitUI.activeSelf)Console.WriteLine("Please wait...");
	}
}
