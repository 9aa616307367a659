/*
 * Calls MaLiData01's static rules directly, with no scene involved: slot choice, forced trains,
 * payouts, once-more, bonus steps, the big or small compare, and lucky bar. xUnit builds a new
 * instance for every test, so the constructor gives each test its own preferences file, freshly
 * loaded solo data and no pending once-more. Random outcomes are covered by looping until every
 * case has come up at least once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules in MaLiData01 that every spin rests on, called as the game calls them.</summary>
public class RuleTests {
	/// <summary>
	/// These are the only step sizes a bonus marker may move.
	/// </summary>
	static int[] BonusSteps={2,7,12,17,22,3,6,9,12,15,19};

	public RuleTests(){
		// A new temporary file keeps values saved by other tests from being read back.
		PlayerPrefs.FilePath=System.IO.Path.GetTempFileName();
		MaLiData01.Get_MaLiSolo_SData();
		// Spins spend a pending once-more, so a leftover one would change the next result.
		MaLiData01.R_OnceMore=0;
	}

	[Fact]
	public void LightNum_is_a_slot_whose_two_types_match_else_2(){
		for(int a=1;a<=10;a++)for(int b=0;b<=10;b++)for(int n=0;n<5;n++){
			int slot=MaLiData01.get_LightNum(a,b);
			bool any=Enumerable.Range(0,24).Any(i=>MaLiData01.F_Type_A[i]==a && MaLiData01.F_Type_B[i]==b);
			// When no slot has both types, the answer is always slot 2.
			if(any)Assert.True(MaLiData01.F_Type_A[slot]==a && MaLiData01.F_Type_B[slot]==b);
			else Assert.Equal(2,slot);
		}
	}

	[Fact]
	public void A_spent_train_count_forces_a_train_of_five_slots_counting_back_and_a_new_saved_count(){
		bool wrapped=false;
		for(int n=0;n<100;n++){
			MaLiData01.TrainLight_Cnt=0;
			int head=MaLiData01.Get_OpenData();
			// One spin in 30 opens the BAR slot before the train count is looked at.
			if(head==0 && !MaLiData01.IsTrainLight)continue;
			Assert.True(MaLiData01.IsTrainLight);
			// The train counts back from its head and wraps, so a head of 2 gives 2, 1, 0, 23, 22.
			for(int i=0;i<5;i++)Assert.Equal((head-i+24)%24,MaLiData01.R_LightNum5[i]);
			wrapped|=head<4;
			// A new train count from 25 to 59 is drawn and saved at once.
			Assert.InRange(MaLiData01.TrainLight_Cnt,25,59);
			Assert.Equal(MaLiData01.TrainLight_Cnt,PlayerPrefs.GetInt("TrainLight_Cnt"));
		}
		Assert.True(wrapped);
	}

	[Fact]
	public void Other_spins_open_a_slot_of_the_ring_and_count_the_train_down(){
		MaLiData01.TrainLight_Cnt=100000;
		for(int n=0;n<300;n++){
			int count=MaLiData01.TrainLight_Cnt;
			int slot=MaLiData01.Get_OpenData();
			Assert.InRange(slot,0,23);
			if(!MaLiData01.IsTrainLight){
				// Stopping on slot 0 leaves the train count as it was; every other slot lowers it
				// by one.
				Assert.Equal(slot==0 ? count : count-1,MaLiData01.TrainLight_Cnt);
				Assert.All(MaLiData01.R_LightNum5,s=>Assert.Equal(0,s));
			}
		}
	}

	[Fact]
	public void Each_type_pays_its_bet_times_its_rate_and_types_9_and_10_give_once_more(){
		int[] bet={1,10,100,1000,10000,100000,1000000,10000000};
		int[] rate1={5,7,10};
		int[] rate2={20,30,40};
		MaLiData01.IsTrainLight=false;
		for(int slot=0;slot<24;slot++)for(int r=0;r<3;r++){
			MaLiData01.R_Rate1=r;
			// The rate2 index runs opposite to rate1, so r=0 pairs rate1 5 with rate2 40.
			MaLiData01.R_Rate2=2-r;
			MaLiData01.R_LightNum=slot;
			MaLiData01.R_WinScore=0;
			MaLiData01.R_OnceMore=0;
			int t=MaLiData01.F_Type_A[slot];
			// For example, type 3 with r=1 pays bet[2]*7 = 700, and type 1 always pays bet[0]*2.
			int pay=t==1 ? bet[0]*2 : t<=4 ? bet[t-1]*rate1[r] : t<=7 ? bet[t-1]*rate2[2-r] : t==8 ? bet[7]*100 : 0;
			int onceMore=t==10 ? 1 : t==9 ? 2 : 0;
			Assert.Equal(onceMore,MaLiData01.GetWinScore(bet));
			Assert.Equal(pay,MaLiData01.R_WinScore);
			Assert.Equal(pay,MaLiData01.Get_SendWin(bet,slot));
		}
		Assert.Contains(9,MaLiData01.F_Type_A);
		Assert.Contains(10,MaLiData01.F_Type_A);
	}

	[Fact]
	public void A_train_scores_all_five_lamps_and_only_its_head_gives_once_more(){
		int[] bet={1,10,100,1000,10000,100000,1000000,10000000};
		MaLiData01.IsTrainLight=true;
		MaLiData01.R_LightNum5=new int[]{8,7,6,5,4};
		MaLiData01.R_LightNum=8;
		MaLiData01.R_Rate1=0;
		MaLiData01.R_WinScore=0;
		Assert.Equal(0,MaLiData01.GetWinScore(bet));
		Assert.Equal(MaLiData01.R_LightNum5.Sum(s=>MaLiData01.Get_SendWin(bet,s)),MaLiData01.R_WinScore);
		// GetWinScore returns 0 because the head at slot 8 gives no once-more, even though one
		// train lamp pays nothing.
		Assert.Equal(2+100*5+0+1000*5+2,MaLiData01.R_WinScore);
	}

	[Fact]
	public void A_spin_spends_a_pending_once_more_and_needs_the_credit(){
		MaLiData01.R_OnceMore=1;
		// This call succeeds and spends the pending once-more. Without it, the same call is
		// refused.
		Assert.True(MaLiData01.GetSoloGameResult(MaLiData01.Ma_Credit+1,false));
		Assert.Equal(0,MaLiData01.R_OnceMore);
		Assert.False(MaLiData01.GetSoloGameResult(MaLiData01.Ma_Credit+1,false));
	}

	[Fact]
	public void Bonus_steps_come_only_from_slots_0_6_12_9_16_and_21_and_never_on_a_train(){
		MaLiData01.TrainLight_Cnt=100000;
		int[] bonusSlots={0,6,12,9,16,21};
		bool sent=false;
		for(int n=0;n<1000;n++){
			MaLiData01.Compare_Lv=5;
			Assert.True(MaLiData01.GetSoloGameResult(10,false));
			Assert.Equal(1,MaLiData01.R_Start_Ok);
			// Every spin resets Compare_Lv to 0 and sets R_Start_Ok to 1.
			Assert.Equal(0,MaLiData01.Compare_Lv);
			int count=MaLiData01.SendLight_N.length;
			if(MaLiData01.IsTrainLight || !bonusSlots.Contains(MaLiData01.R_LightNum))Assert.Equal(0,count);
			else{
				// A bonus slot sends 2 to 4 markers.
				Assert.InRange(count,2,4);
				for(int i=0;i<count;i++)Assert.Contains((int)MaLiData01.SendLight_N[i],BonusSteps);
				sent=true;
			}
		}
		Assert.True(sent);
	}

	[Fact]
	public void A_right_guess_doubles_the_win_a_wrong_one_wipes_it_and_the_lamps_end_on_the_drawn_side(){
		bool right=false, wrong=false;
		for(int n=0;n<200;n++){
			// A pick of 1 guesses big and 2 guesses small. start alternates every two rounds, and
			// the level cycles from 0 to 10.
			int pick=n%2+1;
			bool start=n%4<2;
			MaLiData01.Compare_Lv=n%11;
			MaLiData01.AllWinScore=100;
			MaLiData01.Start_Compare_sw=start;
			MaLiData01.GetSoloCompare(pick);
			bool big=MaLiData01.Compare_Num>=5;
			Assert.InRange(MaLiData01.Compare_Num,0,9);
			Assert.Equal(big==(pick==1) ? 200 : 0,MaLiData01.AllWinScore);
			// The big lamp starts at Start_Compare_sw and toggles 12 times, then Run_Compare2 times.
			Assert.Equal(big,MaLiData01.Run_Compare2%2==0 ? start : !start);
			right|=big==(pick==1);
			wrong|=big!=(pick==1);
		}
		Assert.True(right && wrong);
	}

	[Fact]
	public void Lucky_bar_pays_from_Bar_WinRate_with_jackpot_shares_and_never_shows_three_equal_reels_on_a_miss(){
		int bet=10;
		// A NoWinBar_Time of 101 forces a win of type 1 to 3 and resets the count.
		MaLiData01.NoWinBar_Time=101;
		MaLiData01.GetSoloLaBarResult(bet);
		Assert.InRange(MaLiData01.Win_Type,1,3);
		Assert.Equal(0,MaLiData01.NoWinBar_Time);
		HashSet<int> jackpots=new HashSet<int>();
		// Up to two million draws are made, until all three jackpot types 6, 7 and 8 have
		// appeared.
		for(int n=0;n<2000000 && jackpots.Count<3;n++){
			MaLiData01.GetSoloLaBarResult(bet);
			int t=MaLiData01.Win_Type;
			int[] reels=MaLiData01.Bet_Roll;
			if(t==0){
				Assert.False(reels[0]==reels[1] && reels[1]==reels[2]);
				Assert.All(reels,r=>Assert.InRange(r,1,8));
				continue;
			}
			Assert.All(reels,r=>Assert.Equal(t,r));
			int share=t==6 ? 50000 : t==7 ? 100000 : t==8 ? 200000 : 0;
			// For example, type 7 at a bet of 10 pays 10*50 + 100000*10/720 in integer division,
			// which is 500 + 1388 = 1888.
			Assert.Equal(bet*new[]{0,2,3,5,10,15,30,50,100}[t]+share*bet/720,MaLiData01.Win_Score);
			if(t>=6)jackpots.Add(t);
		}
		Assert.Equal(3,jackpots.Count);
	}
}
