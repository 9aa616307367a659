/*
 * Static state and helpers for a single-player game built on a 24-position light wheel, with a
 * three-reel bet-roll draw and a big/small guess on the winnings. Get_MaLiSolo_SData fills
 * MaLiSData and the jackpot pools, and GetSoloLaBarResult divides by its CO_BetMax, so it must run
 * first. A round runs GetSoloGameResult, which picks a position through Get_OpenData and
 * get_LightNum and draws the rate indexes, then GetWinScore, which pays that position or a
 * five-light train into R_WinScore. GetSoloCompare then doubles or clears AllWinScore and writes
 * the credit to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;











public class MaLiData01 : MonoBehaviour {
	static public int LanguageMode; 

	static public string GameServer_IP1="192.168.10.94";
	static public int GameServerPort1=30741;

	//new News
	static public UnityScript.Lang.Array PrixNews_List=new UnityScript.Lang.Array();

	static public int NeedAutoLogOut; 

	static public int MaLi_WinJP_UI_sw;

	static public int PrixNews_List_sw; 
	static public GameObject MaLiMa_Obj;
	static public PlayMaLiGame01 JS_MaLiMa;
	static public bool ReMaLiMa_Sw; 

	static public MaLi_Member MaLiMbr;
	static public MaLi_ServerData_Struct MaLiSData;



	static public MaLiMa_Struct[] MaLiMa;
	static public MaLiMa_Struct MyMaLiMa;

	static public int F_MaNum=1;
	static public int Ma_Num=1;
	static public int Ma_Credit=100000;
	static public int GameJP=100000;
	static public int GameJP_777=10000;
	static public int GameJP_Star=10000;
	/// <summary>
	/// Each array has one entry per wheel position (24). F_Type_A is the payout type read by the
	/// switches: 1–8 pay, 9 and 10 grant a once-more. get_LightNum matches F_Type_B as a second
	/// key.
	/// </summary>
	static public int []F_Type_A=new int[]{8,1,2,3,1,4,9,3,1,5,2,4,7,2,1,3,6,4,10,3,1,5,4,2};
	static public int []F_Type_B=new int[]{8,1,0,3,5,0,9,1,0,2,4,0,7,1,0,3,6,0,10,1,0,2,4,0};
	static public int []F_Type_S=new int[]{0,0,1,0,0,5,9,0,2,0,0,7,0,0,3,0,0,6,10,0,4,0,0,8};

	/// <summary>
	/// Rate1 pays types 2–4 and Rate2 pays types 5–7, indexed by R_Rate1 and R_Rate2, each drawn as
	/// 0–2.
	/// </summary>
	static public int []Rate1=new int[]{5,7,10};
	static public int []Rate2=new int[]{20,30,40};
	static public int []R_LightNum5=new int[5];
	static public int []R_Type=new int[5];
	static public int []R_Rate=new int[5];
	static public int R_Rate1=1;
	static public int R_Rate2=1;
	static public int []Rate_A=new int[0];

	static public int EXITMaLi_sw;
	static public int EXITMaLi_Act; 


	static public int []Bet_Roll=new int[]{1,2,3};
	/// <summary>
	/// Bar_Rate holds cumulative thresholds out of 200, and the first entry above the draw gives
	/// Win_Type = index + 1. For example, a draw of 140 passes 130 and stops at 150, giving type 2,
	/// which pays bet × Bar_WinRate[2] = 3×.
	/// </summary>
	static public int[] Bar_WinRate=new int[]{0,2,3,5,10,15,30,50,100};
	static public int[] Bar_Rate=new int[]{130,150,165,175,185,196,198,200};
	static public bool IsTrainLight;
	/// <summary>
	/// Counts rounds down to a forced train in Get_OpenData and is stored in PlayerPrefs.
	/// </summary>
	static public int TrainLight_Cnt=2;
	static public int HoldMaNum;
	static public int HoldTime;


	static public int HitMaNum;

	static public bool NeedColseTipBox;
	static public int NowIsMessageTip;



	static public int BetMode;
	static public int Win_Score;
	static public int Win_Type;
	static public int Win_Rate;
	//玩游戏
	static public UnityScript.Lang.Array SendLight_N=new UnityScript.Lang.Array();
	static public UnityScript.Lang.Array SendLight_S=new UnityScript.Lang.Array();
	static public bool Start_Compare_sw;
	static public bool Light_Compare_sw;
	static public int MyCompare_sw; 
	static public int MyCompare; 
	static public int R_Compare;
	static public int Run_Compare1;
	static public int Run_Compare2;
	static public int AllWinScore;

	static public int IsAllJP;
	static public int IsAllJP777;
	static public int IsAllJPStar;
	static public int R_Start_Ok;
	static public int R_WinScore;
	static public int R_LightNum;
	static public int R_OnceMore;
	static public int IsOnceMore_Add;

	static public GameObject WinJp_UI;
	static public int BarRecTime;
	static public int NoWinBar_Time;
	static public int Compare_Lv;
	static public int Compare_Num;
	static public int r_time;
	static public void GetSoloLaBarResult(int bet){
		Win_Type=0;
		int num=Random.Range(0,200);
		// A win comes 2% of the time, or after more than 100 losses in a row. Because every draw
		// is below the last threshold of 200, the loop always finds a type.
		if (Random.Range(0,100)<2 || NoWinBar_Time>100){
			Debug.Log("aa="+num);
			// A forced win draws below 165, so it can only reach types 1–3.
			if (NoWinBar_Time>100) num=Random.Range(0,165);
			for (int i=0;i<8;i++){
				if (Bar_Rate[i]>num){
					Win_Type=i+1;
					for (int j=0;j<3;j++) Bet_Roll[j]=Win_Type;
					Win_Score=bet*Bar_WinRate[Win_Type];
					// Types 6–8 add a jackpot share scaled by bet/CO_BetMax using integer
					// division. For example, type 8 with bet 72 pays 72×100 + 200000×72/720 =
					// 27200.
					if (Win_Type==6)   Win_Score=Win_Score+GameJP_Star*bet/MaLiSData.CO_BetMax;
					if (Win_Type==7)   Win_Score=Win_Score+GameJP_777*bet/MaLiSData.CO_BetMax;
					if (Win_Type==8)   Win_Score=Win_Score+GameJP*bet/MaLiSData.CO_BetMax;
						
					Debug.Log("Roll_WinScore:"+Win_Score+" bet:"+bet);
					NoWinBar_Time=0;
					
					break;
				}
			}
			
		}else{ 
				NoWinBar_Time=NoWinBar_Time+1;
				for (int i=0;i<3;i++) Bet_Roll[i]=Random.Range(1,9);
		
				// Only the third reel is redrawn, so a losing roll never shows three equal
				// symbols.
				while(Bet_Roll[0]==Bet_Roll[1] && Bet_Roll[1]==Bet_Roll[2])  {
					num=Random.Range(1,9);
						if (num!=Bet_Roll[2])  {
							Bet_Roll[2]=num;
							break;  //end this loop 
						}
					}
		}
		
		
	}
	static public void LoadGame(){
		if (LanguageMode==0 ) Instantiate(Resources.Load("MaLi/Prefabs/MaLi_PlayUI")); 
		else Instantiate(Resources.Load("MaLi/Prefabs/MaLi_PlayUI_En")); 
	}
	//中间比大小
	static public void Proc_Compare(int IsWin){
		
			// R_Compare comes from the win flag, MyCompare and Start_Compare_sw, and Run_Compare2
			// becomes 5 or 6.
			if (IsWin>0){
				if (Start_Compare_sw==true){
					if (MyCompare==1)R_Compare=2;
					else R_Compare=1;
				}else{
					if (MyCompare==1)R_Compare=1;
					else R_Compare=2;
					
				}
			}else{
				if (Start_Compare_sw==true){
					if (MyCompare==1)R_Compare=1;
					else R_Compare=2;
				}else{
					if (MyCompare==1)R_Compare=2;
					else R_Compare=1;
				}
				
			}
			Run_Compare2=4+R_Compare;
			
	}
	static public void GetSoloCompare(int bigSmall){
		
		// Win chance in percent for each Compare_Lv, so Compare_Lv must stay within 0–10.
		int []win_rate=new int[]{55,40,30,45,30,40,30,20,30,20,10};
		MyCompare=bigSmall;
		int my_win=AllWinScore;
		
		// On a win the shown number agrees with the guess: 5–9 for big (1) and 0–4 for small. On a
		// loss both the result and the number flip.
		if (win_rate[Compare_Lv]>Random.Range(0,100)){
			R_Compare=bigSmall;
			if (bigSmall==1)Compare_Num=Random.Range(5,10);
			else Compare_Num=Random.Range(0,5);
		}else{
			my_win=my_win*-1;
			if (bigSmall==1){
				R_Compare=2;
				Compare_Num=Random.Range(0,5);
			}else{
				R_Compare=1;
				Compare_Num=Random.Range(5,10);
			}
		}
		
		Debug.Log("MyCompare="+MyCompare+",R_Compare="+R_Compare);
		Run_Compare2=4+R_Compare-1;
		Run_Compare1=12;
		
		// A win adds the score to itself, so 300 becomes 600, and a loss resets it to 0.
		if (my_win>0)AllWinScore+=my_win;
		else  AllWinScore=0;
		// The stored credit holds the win as the guess leaves it, as PA_RunLight stored it.
		PlayerPrefs.SetInt("MyMaLiMa_Credit",MyMaLiMa.Credit+AllWinScore);
		PlayerPrefs.Save();
			
		
		// A zero score counts as a loss here, since Proc_Compare tests for a value above zero.
		Proc_Compare(my_win);		
		MyCompare_sw=1;
		
	}
	static public int get_LightNum(int type_a,object type_b){
		// Scans all 24 positions in a circle from a random start and takes the first one matching
		// both keys. If none matches, it returns position 2. type_b is compared by value through
		// object.Equals, so an int argument matches the int in F_Type_B.
		int r_num=Random.Range(0,24);
		int r_num1=2;
		for (int i=0;i<24;i++){
			if (F_Type_A[r_num]==type_a && object.Equals(F_Type_B[r_num],type_b) ){
				r_num1=r_num;
				break;
			}else{
				r_num++;
				if (r_num==24)r_num=0;
			}
			
		}
		return r_num1;
	}
	static public int Get_OpenData(){
	
		int i=0;
		IsTrainLight=false;
		for (i=0;i<5;i++)R_LightNum5[i]=0;
		
		int  MyIndex=Random.Range(0,150);
		int light_num;
		// Out of 150 draws, 5 land on the only position with both keys 8 (index 0). Draws 5–9, or
		// an exhausted counter, start a train. The rest take the normal path.
		if (MyIndex<5){
			light_num=get_LightNum(8,8);
					
		}else if(MyIndex<10 || TrainLight_Cnt<=0){
					int sLightNum=get_LightNum(Random.Range(1,7),0);
					IsTrainLight=true;
					// The train takes five positions counting backward, wrapping below 0 to 23.
					// For example, 1 gives 1, 0, 23, 22, 21.
					for (i=0;i<5;i++){
						R_LightNum5[i]=sLightNum;
						sLightNum=sLightNum-1;
						if (sLightNum<0)sLightNum=23;
					}
					
					
					TrainLight_Cnt=Random.Range(25,60);
					PlayerPrefs.SetInt("TrainLight_Cnt",TrainLight_Cnt);
					PlayerPrefs.Save();
					light_num=R_LightNum5[0];
					
		}else{
			
					TrainLight_Cnt=TrainLight_Cnt-1;
					PlayerPrefs.SetInt("TrainLight_Cnt",TrainLight_Cnt);
					PlayerPrefs.Save();
					
					int p=Random.Range(0,100);
					r_time=r_time+1;
					Debug.Log("BAR Rate_"+r_time+":"+p);
					// 25% of draws land on any position 1–22, 45% on a type 1–6 position with
					// second key 0, and 30% go to the weighted pick below.
					if(p<25){
						
						light_num=Random.Range(1,23);
						
					}else if(p<70){
						int r_num=Random.Range(1,7);
						light_num=get_LightNum(r_num,0);
						
					}else{
						
						
						p=Random.Range(0,20);
						Debug.Log("BAR Rate_1"+r_time+":"+p);
					// Out of 20, 1 gives type 7, 2 give type 6, 3 give type 5, and 14 give a
					// random type 1–4 matched on both keys.
					if(p<1){
						light_num=get_LightNum(7,7);
					}else if(p>=1 && p<3){
						light_num=get_LightNum(6,6);
					}else if(p>=3 && p<6){
						light_num=get_LightNum(5,5);
					}else{
						 int r_num=Random.Range(1,5);
						light_num=get_LightNum(r_num,r_num);
					}	
					}
					
		}
		return light_num;
	}
	
	
	static public bool GetSoloGameResult(int bet,bool Isoncemore){
		
		
			Compare_Lv=0;
			// A pending once-more makes this round free and clears the flag.
			if (R_OnceMore>0){
				bet=0;
				R_OnceMore=0;
			}
			if (Ma_Credit>=bet){

				R_LightNum=Get_OpenData();
				int type_a=F_Type_A[R_LightNum];

				// Types 9 and 10 sit only at positions 6 and 18, so stepping forward stays inside
				// the wheel.
				if (Isoncemore && (type_a==9 || type_a==10) )R_LightNum=R_LightNum+1;

            	R_Rate1=Random.Range(0,3);
            	R_Rate2=Random.Range(0,3);
            	R_WinScore=0;
            	R_Start_Ok=1;
            	SendLight_N.length=0;

				if (IsTrainLight==false){
					
						// Adds 2–4 consecutive entries from the list, starting at index 0–9 and
						// wrapping at the end.
						if (R_LightNum==0 || R_LightNum==6 || R_LightNum==12) {
							int r_num=Random.Range(2,5);
							int []light_num={2,7,12,17,22,3,6,9,12,15,19};
							int index=Random.Range(0,light_num.Length-1);
							for (int i=0;i<r_num;i++){
								SendLight_N.Add(light_num[index]);
								index=index+1;
								if (index==light_num.Length)index=0;
								
							}
						}else if (R_LightNum==16 || R_LightNum==9 || R_LightNum==21) {
							int r_num=Random.Range(2,5);
							int []light_num={2,7,12,17,22,3,6,9,12,15,19};
							int index=Random.Range(0,light_num.Length-1);
							for (int i=0;i<r_num;i++){
								SendLight_N.Add(light_num[index]);
								index=index+1;
								if (index==light_num.Length)index=0;
								
							}
							
						}
				}
	
		        return true;
			}else return false;
			
	}
	
	//结果值
	static public void Get_SoloJackPot_Result(int bet){
		
		// Clears the jackpot flags and the bet-roll result.
		IsAllJP=0;
		IsAllJP777=0;
		IsAllJPStar=0;
		
		
		BetMode=0;
		
		
		Win_Score=0;
		Win_Type=0;
		Win_Rate=0;
		Bet_Roll[0]=0;
		Bet_Roll[1]=0;
		Bet_Roll[2]=0;
		
	}
	static public void Get_MaLiSolo_SData(){
		
		// Fixed values stand in for server data. CO_BetMax must be nonzero before
		// GetSoloLaBarResult divides by it.
		MaLiSData.All_Jackpot=200000;
		MaLiSData.All_Jp777=100000;

		MaLiSData.All_JpStar=50000;
		
		GameJP=MaLiSData.All_Jackpot;
		GameJP_777=MaLiSData.All_Jp777;
		GameJP_Star=MaLiSData.All_JpStar;
		
					MaLiSData.CO_MachineCnt=1;
					MaLiMa=new MaLiMa_Struct[MaLiSData.CO_MachineCnt];

					MaLiSData.CO_BetMax=720;
					MaLiSData.CO_BetMin=10;
					MaLiSData.CO_OneBet=10;
					MaLiSData.CO_HoldCoin=0;
					MaLiSData.CO_OpenMaCnt=1;

					MaLiSData.CO_HoldTime=0;
					MaLiSData.JP_BetMax=0;
					MaLiSData.JP_BetMin=0;
					MaLiSData.JP_OneBet=0;


	}
	/// <summary>
	/// Pays one position the same way as GetWinScore but leaves R_WinScore and R_OnceMore
	/// untouched. Bet needs at least 8 entries. For example, type 5 with R_Rate2 = 1 pays
	/// Bet[4]×30.
	/// </summary>
	static public int Get_SendWin(int[] Bet,int r_num){

		int win_score=0;
		int type_a=F_Type_A[r_num];		
    switch(type_a){
				case 10:
					break;
				case 9:
					break;
				case 1:win_score=Bet[0]*2;
					break;
				case 2:win_score=Bet[1]*Rate1[R_Rate1];
					break;
				case 3:win_score=Bet[2]*Rate1[R_Rate1];
					break;
				case 4:win_score=Bet[3]*Rate1[R_Rate1];
					break;
				case 5:win_score=Bet[4]*Rate2[R_Rate2];
					break;
				case 6:win_score=Bet[5]*Rate2[R_Rate2];
					break;
				case 7:win_score=Bet[6]*Rate2[R_Rate2];
					break;
				case 8:win_score=Bet[7]*100;
					break;
				 }
		
		return win_score; 
		
		
	}
	static public int GetWinScore(int[] Bet){
		int win_score;
		int rr_num=R_LightNum;
		int type_a=0;
		for (int i=0;i<5;i++){
				win_score=0;
				// Only the first position pays unless a train is running. A train also pays
				// positions 1–4 from R_LightNum5.
				if (i > 0 && IsTrainLight==false){
					break;
				}
				if (i>0)rr_num=R_LightNum5[i];
				type_a=F_Type_A[rr_num];		
				switch(type_a){
				case 10:
					if (i==0)R_OnceMore=1;
					break;
				case 9:
					if (i==0)R_OnceMore=2;
					break;
				case 1:win_score=Bet[0]*2;
					break;
				case 2:win_score=Bet[1]*Rate1[R_Rate1];
					break;
				case 3:win_score=Bet[2]*Rate1[R_Rate1];
					break;
				case 4:win_score=Bet[3]*Rate1[R_Rate1];
					break;
				case 5:win_score=Bet[4]*Rate2[R_Rate2];
					break;
				case 6:win_score=Bet[5]*Rate2[R_Rate2];
					break;
				case 7:win_score=Bet[6]*Rate2[R_Rate2];
					break;
				case 8:win_score=Bet[7]*100;
					break;
				 }
				 R_WinScore=R_WinScore+win_score;
				  Debug.Log("R_WinScore_"+i+":"+R_WinScore);
			}
        // Returns 1 after a type 10 and 2 after a type 9. Otherwise it returns 0, because
        // GetSoloGameResult clears any earlier value.
        return R_OnceMore;
		
	}
	//Ad
	static public void  InitAdMob(){
	
	}
}
