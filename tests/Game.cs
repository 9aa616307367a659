using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Starts the game as play/ does (MaLiData01.LoadGame and the frame step), with PlayerPrefs in a
/// file of its own, and reads its screen.
/// </summary>
public class Game {
	public PlayMaLiGame01 Play;
	public Ani_MaLiOpen01 Open;

	static public Game Start(int language=0,string prefs=""){
		PlayerPrefs.FilePath=Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.FilePath,prefs);
		GameObject.Scene.Clear();
		GameData.IsSoundOff=false;
		UnityAdsInfo.Ads_Flow="";
		MaLiData01.NoWinBar_Time=0;
		MaLiData01.LanguageMode=language;
		MaLiData01.LoadGame();
		Game g=new Game();
		g.Frames(10);
		g.Play=MaLiData01.JS_MaLiMa;
		g.Open=MaLiData01.MaLiMa_Obj.GetComponent<Ani_MaLiOpen01>();
		return g;
	}

	public void Frames(int n){
		for(int i=0;i<n;i++)Time.Step();
	}

	/// <summary>Runs frames until done() holds, at most the given seconds; says whether it held.</summary>
	public bool Until(Func<bool> done,int seconds=30){
		for(int i=0;i<seconds*60;i++){
			if(done())return true;
			Time.Step();
		}
		return done();
	}

	/// <summary>Presses a handler as a click would, then runs one frame.</summary>
	public void Press(Action handler){
		handler();
		Frames(1);
	}

	/// <summary>Bets on the symbols, spins and runs frames until the ring has stopped.</summary>
	public void Spin(params int[] symbols){
		foreach(int i in symbols)Press(()=>Play.Do_Btn_Bet(i));
		Press(Play.BTN_Start);
		Assert.True(Until(()=>Open.OpenFlow_PB=="PB_RunLight_OK"));
		Frames(1);
	}

	static public string Flow{ get{ return PlayMaLiGame01.PlayFlow_A; } }

	/// <summary>Lit '#', dim '+', off '.'.</summary>
	static public char Lamp(Image img){
		if(!img.enabled || img.color.a==0)return '.';
		return img.color.a<1 ? '+' : '#';
	}

	public string Ring(){
		return new string(Open.Roll_Light.Select(Lamp).ToArray());
	}

	public string Bets(){
		return string.Join(",",Play.Txt_Bet.Select(t=>t.text));
	}

	public Ani_MessageTip Tip{ get{ return Play.Tip.GetComponent<Ani_MessageTip>(); } }
}
