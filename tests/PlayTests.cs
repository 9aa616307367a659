/*
 * Drives the whole play screen through the Game helper: each test starts a game with a language
 * and a saved-preferences text, presses handlers, steps frames, and then checks texts, lamps,
 * MaLiData01 statics and the saved preferences file. Game.Flow and Game.Phases expose the state
 * machine's step names, and Until and SpinUntil step frames until a condition holds within a
 * limit. Spins are mostly random, so the tests spin until the case they need comes up, and then
 * assert on whatever the game drew.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job of the play screen, started through MaLiData01.LoadGame() and the frame step, with
/// its handlers pressed as play/ presses them.
/// </summary>
public class PlayTests {
	[Fact]
	public void The_game_starts_with_the_credit_no_bets_and_the_idle_lamps_going_round(){
		Game g=Game.Start(0,"");
		Assert.Equal("5000",g.Play.Txt_Credit.text);
		Assert.Equal("0,0,0,0,0,0,0,0",g.Bets());
		Assert.Equal("Ads: 24",g.Play.Txt_AdsCnt.text);
		string ring=g.Ring();
		g.Frames(4);
		Assert.NotEqual(ring,g.Ring());
		// The ring has two lit lamps half a ring apart: if lamp 3 is lit, so is lamp 15. The first
		// '#' is therefore below 12, and lit+12 stays inside the 24 lamps.
		int lit=g.Ring().IndexOf('#');
		Assert.Equal('#',g.Ring()[lit+12]);
	}

	/// <summary>
	/// One press on a slot bets 10 credits, so Ten is the stake that Bet(All) leaves on every slot.
	/// It is used to work out expected payouts.
	/// </summary>
	static int[] Ten={10,10,10,10,10,10,10,10};

	static int[] All={0,1,2,3,4,5,6,7};

	[Fact]
	public void Bets_add_one_unit_wrap_after_99_and_are_locked_outside_play(){
		Game g=Game.Start();
		g.Bet(3);
		Assert.Equal("0,0,0,1,0,0,0,0",g.Bets());
		Assert.Equal("10",g.Play.Txt_TotalBet.text);
		// Ninety-eight more presses on top of the first one bring slot 3 to 99. The press in the
		// next call wraps it back to 0, which leaves only slot 0 bet and a total of 10.
		for(int n=0;n<98;n++)g.Bet(3);
		Assert.Equal("99",g.Play.Txt_Bet[3].text);
		g.Bet(0,3);
		Assert.Equal("1,0,0,0,0,0,0,0",g.Bets());
		Assert.Equal("10",g.Play.Txt_TotalBet.text);
		// A bet pressed during auto play, one pressed while a once-more is pending, and one
		// pressed after Start all leave the bets unchanged.
		g.Play.IsAutoPlay=true;
		g.Play.Do_Btn_Bet(1);
		g.Play.IsAutoPlay=false;
		MaLiData01.R_OnceMore=1;
		g.Play.Do_Btn_Bet(2);
		MaLiData01.R_OnceMore=0;
		g.Press(g.Play.BTN_Start);
		g.Bet(4);
		Assert.Equal("1,0,0,0,0,0,0,0",g.Bets());
	}

	[Fact]
	public void A_spin_takes_the_stake_speeds_up_slows_and_blinks_where_it_stops(){
		Game g=Game.Start();
		g.Press(g.Play.BTN_Start);
		Assert.Equal("PA_Play",Game.Flow);
		g.Bet(0,5);
		// A count of 100 keeps the spin clear of the forced train, which Get_OpenData starts when
		// the count is 0.
		MaLiData01.TrainLight_Cnt=100;
		g.SpinUntil(()=>!MaLiData01.IsTrainLight);
		// Two slots at 10 each stake 20, so the credit goes from 5000 to 4980.
		Assert.Equal("4980",g.Play.Txt_Credit.text);
		Assert.Equal(new[]{"PB_RunLight_1","PB_RunLight_1_1","PB_RunLight_2","PB_RunLight_3","PB_RunLight_OK"},g.Phases);
		Assert.Equal(MaLiData01.R_WinScore.ToString(),g.Play.Txt_WinScore.text);
		Assert.Equal(Game.Lit(6,MaLiData01.R_Rate1,MaLiData01.R_Rate2+3),new string(g.Open.Bet_Light.Select(Game.Lamp).ToArray()));
		g.AssertBlinks(MaLiData01.R_LightNum);
	}

	[Fact]
	public void A_train_runs_and_its_five_lamps_blink_together_and_are_all_paid(){
		Game g=Game.Start();
		g.Bet(All);
		MaLiData01.TrainLight_Cnt=0;
		g.SpinUntil(()=>MaLiData01.IsTrainLight);
		Assert.Contains("PB_Train_3",g.Phases);
		// The first lamp of the train is the stop lamp R_LightNum.
		Assert.Equal(MaLiData01.R_LightNum,MaLiData01.R_LightNum5[0]);
		g.AssertBlinks(MaLiData01.R_LightNum5);
		// The win is the sum of the five train lamps' payouts at ten credits a slot.
		Assert.Equal(MaLiData01.R_LightNum5.Sum(i=>MaLiData01.Get_SendWin(Ten,i)).ToString(),g.Play.Txt_WinScore.text);
	}

	[Fact]
	public void A_win_on_a_bonus_slot_sends_markers_that_each_add_the_lamp_they_land_on(){
		Game g=Game.Start();
		g.Bet(All);
		// A marker round needs bonus steps, a win, and no train, since trains send no markers.
		g.SpinUntil(()=>MaLiData01.SendLight_N.length>0 && MaLiData01.R_WinScore>0 && !MaLiData01.IsTrainLight);
		int win=MaLiData01.R_WinScore;
		for(int i=0;i<MaLiData01.SendLight_N.length;i++){
			Assert.True(g.Until(()=>g.Markers().Count==i+1 && g.Markers()[i].Run_PA=="Go_Ok"));
			// The landing lamp is the stop plus the step, taken mod 24: a stop of 21 with a step
			// of 7 lands on lamp 4.
			int lamp=(MaLiData01.R_LightNum+(int)MaLiData01.SendLight_N[i])%24;
			Assert.Equal(g.Open.Roll_Light[lamp].gameObject.transform.localPosition,g.Markers()[i].gameObject.transform.localPosition);
			win+=MaLiData01.Get_SendWin(Ten,lamp);
			g.Frames(1);
			Assert.Equal(win.ToString(),g.Play.Txt_WinScore.text);
			// The saved credit already includes the win so far after each marker lands.
			Assert.Equal(MaLiData01.MyMaLiMa.Credit+win,PlayerPrefs.GetInt("MyMaLiMa_Credit"));
		}
		Assert.True(g.Until(()=>Game.Flow=="PA_Compare"));
	}

	[Fact]
	public void A_stop_on_a_once_more_lamp_clears_half_the_bets_and_spins_again_for_free(){
		Game g=Game.Start();
		g.Bet(0,4);
		g.SpinUntil(()=>MaLiData01.R_OnceMore>0);
		// A once-more of 1 stops on slot 18 and blanks bet texts 0 to 3. A once-more of 2 stops on
		// slot 6 and blanks bet texts 4 to 7. With bets on 0 and 4, one bet always survives.
		bool left=MaLiData01.R_OnceMore==1;
		Assert.Equal(left ? 18 : 6,MaLiData01.R_LightNum);
		Assert.Equal(left ? ",,,,1,0,0,0" : "1,0,0,0,,,,",g.Bets());
		string credit=g.Play.Txt_Credit.text;
		Assert.True(g.Until(()=>g.Open.OpenFlow_PB=="PB_RunLight_OK"));
		// The free respin leaves the credit untouched.
		Assert.Equal(credit,g.Play.Txt_Credit.text);
		g.EndRound();
		g.Press(g.Play.BTN_Start);
		// The next Start restores both bets, including the one the once-more cleared.
		Assert.Equal("1,0,0,0,1,0,0,0",g.Bets());
	}

	[Fact]
	public void A_once_more_that_clears_every_bet_ends_the_round_and_gives_the_bets_back(){
		Game g=Game.Start();
		g.Bet(0);
		g.SpinUntil(()=>MaLiData01.R_OnceMore==1);
		Assert.True(g.Until(()=>Game.Flow=="PA_Play"));
		Assert.Equal("1,0,0,0,0,0,0,0",g.Bets());
		g.Press(g.Play.BTN_Start);
		Assert.Equal("PA_RunLight",Game.Flow);
	}

	/// <summary>Runs to PA_Compare with a win.</summary>
	static Game Win(){
		Game g=Game.Start();
		g.Bet(All);
		g.SpinUntil(()=>MaLiData01.R_WinScore>0);
		Assert.True(g.Until(()=>Game.Flow=="PA_Compare"));
		return g;
	}

	[Fact]
	public void Big_or_small_flashes_and_ends_on_the_drawn_side_doubling_a_right_guess_and_wiping_a_wrong_one(){
		Game g=Win();
		bool right=false, wrong=false;
		// Even rounds guess Big and odd rounds guess Small. The loop stops once it has seen both a
		// right and a wrong guess, or after 100 rounds.
		for(int n=0;n<100 && !(right && wrong);n++){
			if(Game.Flow!="PA_Compare"){
				g.SpinUntil(()=>MaLiData01.R_WinScore>0);
				Assert.True(g.Until(()=>Game.Flow=="PA_Compare"));
			}
			int win=MaLiData01.AllWinScore, level=MaLiData01.Compare_Lv, flips=0;
			bool was=g.Play.Light_Big.enabled;
			if(n%2==0)g.Press(g.Play.BTN_Big);
			else g.Press(g.Play.BTN_Small);
			Assert.True(g.Until(()=>{
				// Each change of the big lamp while it flashes counts as one flip. The assert
				// below needs more than 12 flips.
				if(g.Play.Light_Big.enabled!=was){ flips++; was=!was; }
				return Game.Flow=="PA_Compare_OK1" || Game.Flow=="PA_Play";
			}));
			bool big=g.Play.Light_Big.enabled;
			bool guessed=big==(n%2==0);
			Assert.True(flips>12);
			Assert.Equal(!big,g.Play.Light_Small.enabled);
			// A drawn digit of 5 to 9 is big, and 0 to 4 is small.
			Assert.Equal(big,int.Parse(g.Play.Txt_BigSmall.text)>=5);
			Assert.Equal((guessed ? 2*win : 0).ToString(),g.Play.Txt_WinScore.text);
			Assert.Equal(guessed ? level+1 : level,MaLiData01.Compare_Lv);
			// Only a right guess returns to PA_Compare for another try. A wrong one ends the
			// round, so Until fails within its limit.
			Assert.Equal(guessed,g.Until(()=>Game.Flow=="PA_Compare",3));
			right|=guessed;
			wrong|=!guessed;
		}
		Assert.True(right && wrong);
	}

	[Fact]
	public void Taking_the_win_counts_it_into_the_credit_fast_and_ends_the_round(){
		Game g=Win();
		MaLiData01.AllWinScore=20000;
		int credit=MaLiData01.MyMaLiMa.Credit;
		g.Press(g.Play.BTN_WinScore);
		// Even a 20000 win is counted into the credit within a limit of 5.
		Assert.True(g.Until(()=>Game.Flow=="PA_Play",5));
		Assert.Equal((credit+20000).ToString(),g.Play.Txt_Credit.text);
		Assert.Equal("0",g.Play.Txt_WinScore.text);
	}

	[Fact]
	public void Auto_play_spins_takes_each_win_after_a_second_and_a_half_and_stops_when_the_credit_cannot_pay(){
		Game g=Game.Start();
		g.Press(g.Play.BTN_AutoPlay);
		// Auto play will not start with no bets.
		Assert.False(g.Play.IsAutoPlay);
		g.Bet(All);
		g.Press(g.Play.BTN_AutoPlay);
		Assert.True(g.Play.IsAutoPlay);
		Assert.True(g.Play.MyBtn_AutoIng.gameObject.activeSelf);
		Assert.False(g.Play.MyBtn_Auto.gameObject.activeSelf);
		int spins=0, taken=0, waited=0;
		string last="";
		Assert.True(g.Until(()=>{
			// waited counts the frames spent in PA_Compare before a win is taken. At 60 frames a
			// second, 90 to 92 frames is the second and a half.
			if(Game.Flow=="PA_Compare")waited++;
			if(Game.Flow!=last && Game.Flow=="PA_RunLight")spins++;
			// Only wins without marker steps are timed.
			if(Game.Flow!=last && Game.Flow=="Add_WinScore" && MaLiData01.SendLight_N.length==0){
				Assert.InRange(waited,90,92);
				taken++;
			}
			if(Game.Flow!="PA_Compare")waited=0;
			last=Game.Flow;
			return taken>0 && spins>taken;
		},300));
		Assert.True(g.Until(()=>Game.Flow=="AutoPlayDelay"));
		// A credit of 5 cannot pay the 80 that All stakes, so auto play stops at its next spin and
		// shows the same low-credit tip that a refused Start shows.
		MaLiData01.MyMaLiMa.Credit=5;
		Assert.True(g.Until(()=>!g.Play.IsAutoPlay,2));
		Assert.False(g.Play.MyBtn_AutoIng.gameObject.activeSelf);
		Assert.True(g.Play.MyBtn_Auto.gameObject.activeSelf);
		Assert.True(g.Play.Tip.activeSelf);
		Assert.StartsWith("點數不足",g.Tip.Txt_Message.text);
	}

	[Fact]
	public void The_sound_button_mutes_and_unmutes_the_three_sources_and_swaps_its_sprite(){
		Game g=Game.Start();
		g.Press(g.Play.BTN_SetSound);
		Assert.All(new[]{g.Play.Sound_Bet,g.Open.Sound_Eft,g.Open.Sound_Music},s=>Assert.Equal(0,s.volume));
		Assert.Same(g.Play.Spt_Sound[1],g.Play.MyBtn_SetSound.image.sprite);
		g.Press(g.Play.BTN_SetSound);
		Assert.All(new[]{g.Play.Sound_Bet,g.Open.Sound_Eft,g.Open.Sound_Music},s=>Assert.Equal(1,s.volume));
		Assert.Same(g.Play.Spt_Sound[0],g.Play.MyBtn_SetSound.image.sprite);
	}

	[Fact]
	public void Exit_brings_up_Loading_and_takes_the_play_screen_away_and_its_bets(){
		Game g=Game.Start();
		g.Bet(0);
		g.Press(g.Play.BTN_GameExit);
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		// The play screen and the ring lamp objects are destroyed with it.
		Assert.Null(GameObject.Find("MaLi_PlayUI(Clone)"));
		Assert.Null(GameObject.Find("Light_00 (0)"));
		// The new game starts with no bets, which the refused auto play shows.
		g=Game.Start();
		g.Press(g.Play.BTN_AutoPlay);
		Assert.False(g.Play.IsAutoPlay);
	}

	[Fact]
	public void The_credit_is_saved_and_comes_back_and_a_large_one_raises_the_bet_limit_and_the_jackpots(){
		Game g=Win();
		g.Press(g.Play.BTN_Big);
		int credit=MaLiData01.MyMaLiMa.Credit+MaLiData01.AllWinScore;
		g.Press(g.Play.BTN_GameExit);
		// Reloading the saved preferences file brings back the credit that was saved at exit.
		Assert.Equal(credit.ToString(),Game.Start(0,File.ReadAllText(PlayerPrefs.FilePath)).Play.Txt_Credit.text);
		// A saved credit of 719 loads as 5000, and 5000 is written back.
		Assert.Equal("5000",Game.Start(0,"MyMaLiMa_Credit=719").Play.Txt_Credit.text);
		Assert.Equal(5000,PlayerPrefs.GetInt("MyMaLiMa_Credit"));
		// Each row holds a saved credit, the expected CO_BetMax and a jackpot multiplier. For
		// example, 500001 gives a bet maximum of 3200, GameJP 600000, GameJP_777 300000 and
		// GameJP_Star 150000.
		int[,] levels={{50000,720,1},{50001,1600,1},{500001,3200,3},{1000001,4800,5},{3000001,7920,10}};
		for(int i=0;i<5;i++){
			Game.Start(0,"MyMaLiMa_Credit="+levels[i,0]);
			Assert.Equal(levels[i,1],MaLiData01.MaLiSData.CO_BetMax);
			Assert.Equal(200000*levels[i,2],MaLiData01.GameJP);
			Assert.Equal(100000*levels[i,2],MaLiData01.GameJP_777);
			Assert.Equal(50000*levels[i,2],MaLiData01.GameJP_Star);
		}
	}

	[Fact]
	public void At_the_end_of_the_ad_countdown_1000_is_paid_and_OK_shows_an_interstitial_and_refills_it(){
		// A saved Ads_cnt of 2 shows as "Ads: 1".
		Game g=Game.Start(1,"Ads_cnt=2");
		Assert.Equal("Ads: 1",g.Play.Txt_AdsCnt.text);
		g.Bet(0);
		// The first spin is taken whatever it draws. A win is then taken so that the round reaches
		// PA_Ini.
		g.SpinUntil(()=>true);
		Assert.True(g.Until(()=>Game.Flow=="PA_Ini" || Game.Flow=="PA_Compare"));
		if(Game.Flow=="PA_Compare")g.Press(g.Play.BTN_WinScore);
		Assert.True(g.Until(()=>Game.Flow=="PA_Ini"));
		int credit=MaLiData01.MyMaLiMa.Credit;
		Assert.True(g.Until(()=>Game.Flow=="PA_Ads_cnt"));
		Assert.Equal("Ads: 0",g.Play.Txt_AdsCnt.text);
		Assert.Equal((credit+1000).ToString(),g.Play.Txt_Credit.text);
		Assert.StartsWith("Play 25 Times Complete!",g.Tip.Txt_Message.text);
		int shown=GsMain.MyUnityADS.Shown;
		// OK hides the tip and shows WaitUI. The interstitial is counted, and then the countdown
		// is refilled to 25.
		g.Press(g.Tip.BTN_OK);
		Assert.False(g.Play.Tip.activeSelf);
		Assert.True(g.Play.WaitUI.activeSelf);
		Assert.True(g.Until(()=>Game.Flow=="PA_Play",2));
		Assert.False(g.Play.WaitUI.activeSelf);
		Assert.Equal(shown+1,GsMain.MyUnityADS.Shown);
		Assert.Equal("Ads: 25",g.Play.Txt_AdsCnt.text);
		// Starting with Ads_cnt=1 pays the 1000 at load and saves it. Reloading that save shows
		// 6000 and no open tip.
		Game.Start(1,"Ads_cnt=1");
		g=Game.Start(1,File.ReadAllText(PlayerPrefs.FilePath));
		Assert.Equal("6000",g.Play.Txt_Credit.text);
		Assert.False(g.Play.Tip.activeSelf);
	}

	[Fact]
	public void Free_chips_Yes_plays_a_video_that_pays_3000_and_No_pays_nothing(){
		Game g=Game.Start();
		g.Bet(0);
		// A credit of 5 cannot pay the bet of 10, so Start stays in PA_Play and shows the
		// low-credit tip.
		MaLiData01.MyMaLiMa.Credit=5;
		g.Press(g.Play.BTN_Start);
		Assert.Equal("PA_Play",Game.Flow);
		Assert.StartsWith("點數不足",g.Tip.Txt_Message.text);
		g.Press(g.Tip.BTN_No);
		Assert.False(g.Play.Tip.activeSelf);
		Assert.Equal(5,MaLiData01.MyMaLiMa.Credit);
		g.Press(g.Play.Get_FreeChip_TipExp);
		Assert.Equal("是否接受影片任務賺點數？",g.Tip.Txt_Message.text);
		g.Press(g.Tip.BTN_Yes);
		Assert.Equal("3005",g.Play.Txt_Credit.text);
		Assert.Equal(3005,PlayerPrefs.GetInt("MyMaLiMa_Credit"));
		Assert.Equal("恭喜!\n\n+ 3000 點",g.Tip.Txt_Message.text);
		g.Press(g.Tip.BTN_OK);
		Assert.False(g.Play.Tip.activeSelf);
		Assert.Equal("3005",g.Play.Txt_Credit.text);
	}

	[Fact]
	public void The_language_picks_the_play_screen_the_intro_music_and_the_tips(){
		Game en=Game.Start(1);
		Assert.NotNull(GameObject.Find("MaLi_PlayUI_En(Clone)"));
		// English plays the intro clip MUSIC13; Chinese plays none.
		Assert.Equal("MUSIC13",en.Open.Sound_Music.clip.name);
		Assert.True(en.Open.Sound_Music.isPlaying);
		en.Press(en.Play.Get_FreeChip_TipExp);
		Assert.Equal("No,Yes,",string.Join(",",new[]{en.Tip.Txt_No,en.Tip.Txt_Yes,en.Tip.Txt_OK}.Select(t=>t.text)));
		Game zh=Game.Start(0);
		Assert.NotNull(GameObject.Find("MaLi_PlayUI(Clone)"));
		Assert.False(zh.Open.Sound_Music.isPlaying);
		zh.Press(zh.Play.Get_FreeChip_TipExp);
		Assert.Equal("否,是,",string.Join(",",new[]{zh.Tip.Txt_No,zh.Tip.Txt_Yes,zh.Tip.Txt_OK}.Select(t=>t.text)));
	}

	[Fact]
	public void Buttons_pressed_in_the_wrong_phase_do_nothing(){
		Game g=Game.Start();
		g.Bet(0);
		g.Press(g.Play.BTN_Big);
		g.Press(g.Play.BTN_Small);
		g.Press(g.Play.BTN_WinScore);
		Assert.Equal("PA_Play",Game.Flow);
		// The second Start does nothing: the credit falls by 10 only once.
		g.Press(g.Play.BTN_Start);
		g.Press(g.Play.BTN_Start);
		Assert.Equal("4990",g.Play.Txt_Credit.text);
		g.Press(g.Play.BTN_Big);
		Assert.Equal("PA_RunLight",Game.Flow);
	}
}
