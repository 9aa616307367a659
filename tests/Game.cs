using System;
using System.Collections.Generic;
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
	/// <summary>The ring's phases (Ani_MaLiOpen01.OpenFlow_PB) since the last BTN_Start.</summary>
	public List<string> Phases=new List<string>();

	/// <summary>By default the ad countdown is set far off, so that it does not stop a run of rounds.</summary>
	static public Game Start(int language=0,string prefs="Ads_cnt=9999"){
		PlayerPrefs.FilePath=Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.FilePath,prefs);
		GameObject.Scene.Clear();
		GameData.IsSoundOff=false;
		UnityAdsInfo.Ads_Flow="";
		MaLiData01.LanguageMode=language;
		MaLiData01.LoadGame();
		Game g=new Game();
		g.Frames(10);
		g.Play=MaLiData01.JS_MaLiMa;
		g.Open=MaLiData01.MaLiMa_Obj.GetComponent<Ani_MaLiOpen01>();
		return g;
	}

	public void Frames(int n){
		for(int i=0;i<n;i++){
			Time.Step();
			if(Open!=null && Phases.LastOrDefault()!=Open.OpenFlow_PB)Phases.Add(Open.OpenFlow_PB);
		}
	}

	/// <summary>Runs frames until done() holds, at most the given seconds; says whether it held.</summary>
	public bool Until(Func<bool> done,int seconds=30){
		for(int i=0;i<seconds*60;i++){
			if(done())return true;
			Frames(1);
		}
		return done();
	}

	/// <summary>Presses a handler as a click would, then runs one frame.</summary>
	public void Press(Action handler){
		handler();
		Frames(1);
	}

	public void Bet(params int[] symbols){
		foreach(int i in symbols)Press(()=>Play.Do_Btn_Bet(i));
	}

	/// <summary>
	/// Plays paid rounds with the bets standing, the credit kept at 5000, taking each win, until
	/// the ring stops where wanted.
	/// </summary>
	public void SpinUntil(Func<bool> wanted){
		for(int n=0;n<3000;n++){
			MaLiData01.MyMaLiMa.Credit=5000;
			Press(Play.BTN_Start);
			Phases.Clear();
			Assert.True(Until(()=>Open.OpenFlow_PB=="PB_RunLight_OK"));
			Frames(1);
			if(wanted())return;
			EndRound();
		}
		Assert.Fail("the ring never stopped where wanted");
	}

	/// <summary>Runs the round to its end, taking the win.</summary>
	public void EndRound(){
		Until(()=>Flow=="PA_Compare" || Flow=="PA_Play");
		if(Flow=="PA_Compare")Press(Play.BTN_WinScore);
		Assert.True(Until(()=>Flow=="PA_Play"));
	}

	public List<Ani_SendLight> Markers(){
		return GameObject.Scene.Select(o=>o.GetComponent<Ani_SendLight>()).Where(s=>s!=null).ToList();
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

	/// <summary>A row of n lamps with the given ones lit.</summary>
	static public string Lit(int n,params int[] on){
		char[] row=new string('.',n).ToCharArray();
		foreach(int i in on)row[i]='#';
		return new string(row);
	}

	/// <summary>Over 20 frames the ring shows the given lamps lit and all lamps off, by turns.</summary>
	public void AssertBlinks(params int[] lamps){
		string[] rings=Enumerable.Range(0,20).Select(i=>{ Frames(1); return Ring(); }).Distinct().OrderBy(r=>r).ToArray();
		Assert.Equal(new[]{Lit(24,lamps),Lit(24)}.OrderBy(r=>r),rings);
	}

	public string Bets(){
		return string.Join(",",Play.Txt_Bet.Select(t=>t.text));
	}

	public Ani_MessageTip Tip{ get{ return Play.Tip.GetComponent<Ani_MessageTip>(); } }
}
