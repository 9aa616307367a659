/*
 * Runs a single-player light-run betting game as a per-frame state machine. Update calls ProcRun,
 * which branches on the static string PlayFlow_A and moves it on through SetPlayFlow_A. Awake
 * seeds the shared MaLiData01 values and restores credit and counters from PlayerPrefs, and Start
 * resets the board and publishes this component through MaLiData01. A round goes from bets in
 * MyBet, to GoPlay charging the stake and calling MaLiData01 for the result, to waiting on
 * Ani_MaLiOpen01's light run, then any extra lights, the big/small guess, and a frame-by-frame
 * payout into credit. DelayTime_Zero and DelayTime_Chk share NowTimer to time the pauses between
 * states.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using UnityEngine.UI;

[Serializable]
public class PlayMaLiGame01 : MonoBehaviour
{
	/// <summary>
	/// When true, PA_Play starts a round by itself, and bet presses are ignored.
	/// </summary>
	public bool IsAutoPlay = false;
	
	/// <summary>
	/// Indexed 0 to 7 in step with MyBet, and shows each stake as a count of CO_OneBet units.
	/// </summary>
	public Text[] Txt_Bet;
	public Text Txt_Credit;
	public Text Txt_WinScore;
	public Text Txt_TotalBet;
	
	public Text Txt_BigSmall;
	
	public Text Txt_AdsCnt;

	public Button MyBtn_Auto;
	public Button MyBtn_AutoIng;
	public Button MyBtn_SetSound;
	public Sprite[] Spt_Sound;
	public Image Light_Big;
	public Image Light_Small;

	/// <summary>
	/// Live stake per position in credit units. MyBet_Bk is the copy taken after each bet press,
	/// and Back_MyBet restores it.
	/// </summary>
	private int[] MyBet = new int[8];
	private int[] MyBet_Bk = new int[8];
	/// <summary>
	/// Static sum of MyBet, rebuilt by Get_TotalBet. BTN_Start and BTN_AutoPlay do nothing while it
	/// is zero.
	/// </summary>
	[NonSerialized]
	public static int TotalBet;
	
	private Ani_MaLiOpen01 Js_AniOpen;
	public GameObject Tip;
	public Ani_MessageTip Js_Tip;
	public GameObject WaitUI;
	
	public AudioSource Sound_Bet;

	/// <summary>
	/// Rounds left before the 1000 credit reward. It counts down once per PA_Ini pass and is kept
	/// under the PlayerPrefs key "Ads_cnt".
	/// </summary>
	public int Ads_cnt;
	public int Ads_NeedCnt=25;
	
	/// <summary>
	/// Alternates between 0 and 1, so the two ad checks in PA_Ads_cnt02 are tried in turn.
	/// </summary>
	private int Ads_mode;
	/// <summary>
	/// ProcRun matches no branch for the initial "PA_Init"; the loop only begins once Start sets
	/// "PA_Ini".
	/// </summary>
	[NonSerialized]
	public static string PlayFlow_A="PA_Init";
	
	/// <summary>
	/// Extra-light objects spawned in the current round. GoPlay destroys them and empties the list,
	/// and PA_SendMode01 compares its length with SendLight_N to tell when all have played.
	/// </summary>
	UnityScript.Lang.Array Go_Light = new UnityScript.Lang.Array();
	private Ani_SendLight Js_obj;
	private int s_inx;
	
	private bool Btn_Compare_sw;
	/// <summary>
	/// Blink accumulator that grows by 100 per second and is shared by both blink methods.
	/// </summary>
	private float Compare_cnt;

	/// <summary>
	/// Winnings still to move into credit. WinToPointCount1 counts the frames of that transfer to
	/// speed it up.
	/// </summary>
	private int Need_AddWinScore;
	private int WinToPointCount1;

	private float NowTimer;
	
	public virtual void Awake()
	{
		MaLiData01.MaLiMbr.SCoin=0;
		MaLiData01.MaLiMbr.BuyCoin=999;
		MaLiData01.MyMaLiMa.CM_No=88;
		MaLiData01.MyMaLiMa.CM_Type=2;
		MaLiData01.MyMaLiMa.CM_NikeName="Play01";
		MaLiData01.MyMaLiMa.CM_Light_A=0;
		MaLiData01.MyMaLiMa.CM_Light_B=0;
		MaLiData01.MyMaLiMa.CM_JPA=1000;
		MaLiData01.MyMaLiMa.CM_JPB=2000;
		MaLiData01.MyMaLiMa.Hold_Time=0;
		MaLiData01.MyMaLiMa.M_Sn=1;
		MaLiData01.MyMaLiMa.Credit=5000;
		MaLiData01.Get_MaLiSolo_SData();
		// A saved credit replaces the default 5000, but a saved value under 720 is reset to 5000
		// and written back. For example, a stored 300 starts as 5000.
		if(PlayerPrefs.HasKey("MyMaLiMa_Credit")){
			MaLiData01.MyMaLiMa.Credit=PlayerPrefs.GetInt("MyMaLiMa_Credit");
			if(MaLiData01.MyMaLiMa.Credit<720){
				MaLiData01.MyMaLiMa.Credit=5000;
				PlayerPrefs.SetInt("MyMaLiMa_Credit", MaLiData01.MyMaLiMa.Credit);
				PlayerPrefs.Save();
			}
		}else{
			PlayerPrefs.SetInt("MyMaLiMa_Credit", MaLiData01.MyMaLiMa.Credit);
			PlayerPrefs.Save();
		}
		// The tiers are checked in order, so the highest one passed wins. Above 50000 only
		// CO_BetMax rises, to 1600, and mag stays 1. Credit of 2000000 ends with CO_BetMax 4800
		// and mag 5.
		int mag=1;
		if(MaLiData01.MyMaLiMa.Credit>50000){
			MaLiData01.MaLiSData.CO_BetMax=1600;
			
		}
		if(MaLiData01.MyMaLiMa.Credit>500000){
			MaLiData01.MaLiSData.CO_BetMax=3200;
			mag=3;
		}
		if(MaLiData01.MyMaLiMa.Credit>1000000){
			MaLiData01.MaLiSData.CO_BetMax=4800;
			mag=5;
		}
		if(MaLiData01.MyMaLiMa.Credit>3000000){
			MaLiData01.MaLiSData.CO_BetMax=7920;//720x11
			mag=10;
		}
		
		// The pools are multiplied in place and then copied into the live GameJP values. For
		// example, a pool of 1000 at mag 5 becomes 5000.
		MaLiData01.MaLiSData.All_Jackpot=MaLiData01.MaLiSData.All_Jackpot*mag;
		MaLiData01.MaLiSData.All_Jp777=MaLiData01.MaLiSData.All_Jp777*mag;
		MaLiData01.MaLiSData.All_JpStar=MaLiData01.MaLiSData.All_JpStar*mag;
		MaLiData01.GameJP=MaLiData01.MaLiSData.All_Jackpot;
		MaLiData01.GameJP_777=MaLiData01.MaLiSData.All_Jp777;
		MaLiData01.GameJP_Star=MaLiData01.MaLiSData.All_JpStar;
		
		
		// Random.Range with ints excludes the upper bound, so this gives 2 to 9. It is used only
		// when no saved count exists.
		MaLiData01.TrainLight_Cnt=UnityEngine.Random.Range(2,10);
		if(PlayerPrefs.HasKey("TrainLight_Cnt")){
			MaLiData01.TrainLight_Cnt=PlayerPrefs.GetInt("TrainLight_Cnt");
			Debug.Log("MaLiData01.TrainLight_Cnt:"+(MaLiData01.TrainLight_Cnt));
		}else{
			PlayerPrefs.SetInt("TrainLight_Cnt", MaLiData01.TrainLight_Cnt);
			PlayerPrefs.Save();
		}
		
		
		this.Ads_cnt=this.Ads_NeedCnt;
		if(PlayerPrefs.HasKey("Ads_cnt")){
			this.Ads_cnt=PlayerPrefs.GetInt("Ads_cnt");
			Debug.Log("Ads_cnt:"+(this.Ads_cnt));
		}else{
			PlayerPrefs.SetInt("Ads_cnt", this.Ads_cnt);
			PlayerPrefs.Save();
		}
		
		
		// Bet, coin and result sounds all share this one added source, so each new clip cuts off
		// the previous one.
		this.Sound_Bet = gameObject.AddComponent<AudioSource>();
		this.Sound_Bet.rolloffMode = AudioRolloffMode.Linear;
	}

	public virtual void Start()
	{
		
		int num;
		for (num = 0; num < 8; num++)
		{
			// Txt_Bet must hold at least 8 entries.
			this.Txt_Bet[num].text = "0";
		}
		// Js_AniOpen must sit on the same GameObject, because every light run, music track and
		// sound effect goes through it.
		this.Js_AniOpen = (Ani_MaLiOpen01)gameObject.GetComponent("Ani_MaLiOpen01");
		this.Js_AniOpen.OpenFlow_PB = "PB_Init";
		// Entering "PA_Ini" here means the first ProcRun frame already counts one round off
		// Ads_cnt.
		PlayMaLiGame01.PlayFlow_A = "PA_Ini";
		this.IsAutoPlay = false;
		MaLiData01.R_OnceMore = 0;
		MaLiData01.MaLiMa_Obj=gameObject;
		MaLiData01.JS_MaLiMa = (PlayMaLiGame01)MaLiData01.MaLiMa_Obj.GetComponent("PlayMaLiGame01");
		this.Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
		this.Txt_WinScore.text = "0";
		this.Txt_TotalBet.text = "0";
		PlayMaLiGame01.TotalBet = 0;
		this.MyBtn_AutoIng.gameObject.SetActive(false);
		this.Light_Big.enabled=false;
		this.Light_Small.enabled=false;
		this.Txt_AdsCnt.text="Ads: "+this.Ads_cnt;
		
	}

	/// <summary>
	/// Runs once per frame from Update. Each branch either waits on a timer or an animation state,
	/// or does its work once and moves PlayFlow_A on. The main path is PA_Ini, PA_Play,
	/// PA_RunLight, the send states, PA_Compare, Add_WinScore, then PA_Ini or AutoPlayDelay.
	/// </summary>
	public virtual void ProcRun(){
		if(PlayMaLiGame01.PlayFlow_A=="PA_Ini"){
			// The floor keeps a saved 0 from going negative. At zero, 1000 credit is added, saved
			// and announced. The PA_Ads_cnt branch does nothing, so the flow stays there until
			// another state is set outside ProcRun.
			Ads_cnt--;
			if(Ads_cnt<0) Ads_cnt=0;
			if(Ads_cnt<=0){
				MaLiData01.MyMaLiMa.Credit=MaLiData01.MyMaLiMa.Credit+1000;
				this.Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
				PlayerPrefs.SetInt("MyMaLiMa_Credit", MaLiData01.MyMaLiMa.Credit);
				PlayerPrefs.Save();
				
				this.Tip.SetActive(true);
				this.Js_Tip = (Ani_MessageTip)this.Tip.GetComponent("Ani_MessageTip");

				if(MaLiData01.LanguageMode==0)		this.Js_Tip.SetText("Play "+this.Ads_NeedCnt.ToString()+"次任務完成!\n\n"+"+ 1000 "+"點\n\n現有："+MaLiData01.MyMaLiMa.Credit,"","","OK", "ShowAD_01");
				else												this.Js_Tip.SetText("Play "+this.Ads_NeedCnt.ToString()+" Times Complete!\n\n"+"+ 1000 "+"\n\nCoins："+MaLiData01.MyMaLiMa.Credit,"","","OK", "ShowAD_01");
				
				
				
				
				
				this.Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
				PlayMaLiGame01.SetPlayFlow_A("PA_Ads_cnt");
			}else{
				PlayMaLiGame01.SetPlayFlow_A("PA_Play");
			}
			this.Txt_AdsCnt.text="Ads: "+this.Ads_cnt;
			// Once the 1000 is paid the full countdown is stored, so a restart does not pay it again.
			PlayerPrefs.SetInt("Ads_cnt", this.Ads_cnt>0 ? this.Ads_cnt : this.Ads_NeedCnt);
			PlayerPrefs.Save();
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_Ads_cnt"){
			//暫停
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_Ads_cnt01"){
			// Shows the wait panel and starts a 1.5 second delay, which PA_Ads_cnt02 checks before
			// hiding it.
			this.WaitUI.SetActive(true);
			DelayTime_Zero();
			PlayMaLiGame01.SetPlayFlow_A("PA_Ads_cnt02");
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_Ads_cnt02"){
			if(DelayTime_Chk(1.5f)){
				this.WaitUI.SetActive(false);
				// Mode 0 tries the first check and flips to 1, and mode 1 tries the second and
				// flips back to 0. If the chosen one is not ready, nothing shows and the mode
				// stays. The countdown restarts either way.
				if(GsMain.MyUnityADS.IsReadyShow()&&this.Ads_mode==0){
					GsMain.MyUnityADS.ShowAd();
					this.Ads_mode=1;
				}else if(AdmobInfo.IsAdInterstitial == "Yes"&&this.Ads_mode==1){
					AdmobInfo.IsAdInterstitial = "Show";
					this.Ads_mode=0;
				}
				this.Ads_cnt=this.Ads_NeedCnt;
				this.Txt_AdsCnt.text="Ads: "+this.Ads_cnt;
				PlayerPrefs.SetInt("Ads_cnt", this.Ads_cnt);
				PlayerPrefs.Save();
				PlayMaLiGame01.SetPlayFlow_A("PA_Play");
				DelayTime_Zero();
			}
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_Play"){
			// When GoPlay cannot pay the stake, auto play is switched off, its button too.
			if(IsAutoPlay){
				if(GoPlay()==false) BTN_AutoPlay();
			}

		}else if(PlayMaLiGame01.PlayFlow_A=="PA_RunLight"){
			if(Js_AniOpen.OpenFlow_PB=="PB_RunLight_OK"){
				// The saved credit already includes the win, while the in-memory credit only rises
				// later in DoAddWinScore. Leaving during the transfer therefore still keeps the
				// win on the next launch.
				MaLiData01.AllWinScore=MaLiData01.R_WinScore+MaLiData01.Win_Score;
				PlayerPrefs.SetInt("MyMaLiMa_Credit", (MaLiData01.MyMaLiMa.Credit+MaLiData01.AllWinScore));
				PlayerPrefs.Save();
				this.Txt_WinScore.text = MaLiData01.AllWinScore.ToString();
				if(MaLiData01.AllWinScore>0){
					DelayTime_Zero();
					Js_AniOpen.Play_Music();
					// A zero win goes to CheckIsOnceMore instead of the guess stage.
					if(MaLiData01.SendLight_N.length==0){  //判斷是否有額外中獎
						SetPlayFlow_A("PA_Compare");
					}else{		
						s_inx=0;
						SetPlayFlow_A("PA_SendMode");		//處理額外中獎										
					}
				}else{
					Debug.Log("CheckIsOnceMore");
					CheckIsOnceMore();						//判斷是否可轉
				}
			}
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_SendMode"){
			if(DelayTime_Chk(1f)){
				GameObject _ln = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/SendLight"));			
				Js_obj = (Ani_SendLight)_ln.GetComponent(typeof(Ani_SendLight));
				// The target wraps around a 24-light ring. For example, R_LightNum 20 plus 6 gives
				// 26, which wraps to 2. SetGo is still passed the unwrapped sum.
				int _cnt=(int)MaLiData01.SendLight_N[s_inx];
				int a_cnt=MaLiData01.R_LightNum+_cnt;
				if(a_cnt>23)	a_cnt=a_cnt-24;
				// Each extra light's win is added and saved as soon as it is spawned.
				MaLiData01.AllWinScore=MaLiData01.AllWinScore+MaLiData01.Get_SendWin(MyBet, a_cnt);
				PlayerPrefs.SetInt("MyMaLiMa_Credit", (MaLiData01.MyMaLiMa.Credit+MaLiData01.AllWinScore));
				PlayerPrefs.Save();
				Js_obj.SetGo(MaLiData01.R_LightNum, MaLiData01.R_LightNum+_cnt);
				Go_Light.Add(_ln);
				PlayMaLiGame01.SetPlayFlow_A("PA_SendMode01");
			}
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_SendMode01"){
			if(Js_obj.Run_PA=="Go_Ok"){
				this.Txt_WinScore.text = MaLiData01.AllWinScore.ToString();
				// Every spawned light is added to Go_Light, so its length equals the number
				// already played.
				if(Go_Light.length<MaLiData01.SendLight_N.length){
					s_inx++;
					DelayTime_Zero();
					SetPlayFlow_A("PA_SendMode");
				}else{
					SetPlayFlow_A("PA_Compare");
				}
			}		
		}else if(PlayMaLiGame01.PlayFlow_A=="GoOnceMore"){
			if(DelayTime_Chk(1f))
				GoOnceMore();
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_Compare"){		
			// Without auto play this state waits for BTN_Big, BTN_Small or BTN_WinScore. With auto
			// play the win is collected after 1.5 seconds, the same way BTN_WinScore does it.
			if (DelayTime_Chk(1.5f) &&  IsAutoPlay){
				Need_AddWinScore = MaLiData01.AllWinScore;
				Js_AniOpen.Close_Music();
				SetPlayFlow_A("Add_WinScore");
				if(Need_AddWinScore>0){
					this.Sound_Bet.clip=(AudioClip)UnityEngine.Resources.Load("Audio/add_coin", typeof(AudioClip));
					this.Sound_Bet.Play();
				}
			}
		}
		else if (PlayMaLiGame01.PlayFlow_A=="PA_Compare_1") {
			//小燈效果
			Compare_Light_Show();
		}else if(PlayMaLiGame01.PlayFlow_A=="PA_Compare_2"){
			//決定燈亮
			if(MaLiData01.MyCompare_sw==0){
				// While MyCompare_sw is 0 the fast blink restarts with 12 steps.
				// Compare_Light_Show2 still runs in this same frame.
				MaLiData01.Run_Compare1=12;
				SetPlayFlow_A("PA_Compare_1");
			}
			Compare_Light_Show2();
		}else if (PlayMaLiGame01.PlayFlow_A=="PA_Compare_OK1") {
			if(DelayTime_Chk(1.5f)){
					Btn_Compare_sw=false;
					PlayMaLiGame01.SetPlayFlow_A("PA_Compare");
			}		
		}else if (PlayMaLiGame01.PlayFlow_A=="PA_Compare_OK") {
			// A positive AllWinScore after the guess returns to PA_Compare 1.5 seconds later for
			// another guess or collection. Compare_Lv rises each time, up to 10.
			if(MaLiData01.AllWinScore>0){      //可以猜大小
				this.Sound_Bet.clip=(AudioClip)UnityEngine.Resources.Load("Audio/HaveWin1", typeof(AudioClip));
				this.Sound_Bet.Play();
				this.Txt_WinScore.text = MaLiData01.AllWinScore.ToString();
				PlayMaLiGame01.SetPlayFlow_A("PA_Compare_OK1");
				DelayTime_Zero();
				if(MaLiData01.Compare_Lv<10){       //等級提升
					MaLiData01.Compare_Lv++;
				}
			}else{                                                  //不可猜大小
				this.Sound_Bet.clip=(AudioClip)UnityEngine.Resources.Load("Audio/Stop", typeof(AudioClip));
				this.Sound_Bet.Play();
				this.Txt_WinScore.text = MaLiData01.AllWinScore.ToString();
				PlayMaLiGame01.SetPlayFlow_A("PA_Ini");
			}
		}else if(PlayMaLiGame01.PlayFlow_A=="Add_WinScore"){
			// Once the transfer is done, auto play waits one extra second before the next round.
			if(DoAddWinScore()){
				Sound_Bet.Stop();
				DelayTime_Zero();
				if(!IsAutoPlay)						PlayMaLiGame01.SetPlayFlow_A("PA_Ini");
				else												PlayMaLiGame01.SetPlayFlow_A("AutoPlayDelay");
			}
			
		}else if(PlayMaLiGame01.PlayFlow_A=="AutoPlayDelay"){
			if(DelayTime_Chk(1f)){
				PlayMaLiGame01.SetPlayFlow_A("PA_Ini");
			}
		}
	}

	/// <summary>
	/// Unlike PA_Ini, this resets only when the count reaches exactly 0, tries one ad at once, and
	/// adds no credit.
	/// </summary>
	public virtual void Ck_ADS_Cnt(){
		this.Ads_cnt--;
		if(this.Ads_cnt==0){
			this.Ads_cnt=this.Ads_NeedCnt;
			if(GsMain.MyUnityADS.IsReadyShow()&&this.Ads_mode==0){
				GsMain.MyUnityADS.ShowAd();
				this.Ads_mode=1;
			}else if(AdmobInfo.IsAdInterstitial == "Yes"){
				AdmobInfo.IsAdInterstitial = "Show";
				this.Ads_mode=0;
			}
		}
		this.Txt_AdsCnt.text="廣告倒數: "+this.Ads_cnt;
		PlayerPrefs.SetInt("Ads_cnt", this.Ads_cnt);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The tip panel is activated first, and its offer text is set only when either video check
	/// passes.
	/// </summary>
	public virtual void Get_FreeChip_TipExp(){
				this.Tip.SetActive(true);
				this.Js_Tip = (Ani_MessageTip)this.Tip.GetComponent("Ani_MessageTip");
			if(GsMain.MyUnityADS.IsReady()||AdmobInfo.IsVideoLoaded == "Yes"){
				if(MaLiData01.LanguageMode==0)	this.Js_Tip.SetText("是否接受影片任務賺點數？","否","是","","AdsPoint");
				else												this.Js_Tip.SetText("Tips！Look Ad Video. \nGet Free Chips？","No","Yes","","AdsPoint");
			}	
	} 
	
	/// <summary>
	/// Same offer as Get_FreeChip_TipExp with shortage wording. GoPlay calls it when credit cannot
	/// cover TotalBet.
	/// </summary>
	public virtual void Get_FreeChip_Tip(){

			this.Tip.SetActive(true);
			this.Js_Tip = (Ani_MessageTip)this.Tip.GetComponent("Ani_MessageTip");
			if(GsMain.MyUnityADS.IsReady()||AdmobInfo.IsVideoLoaded == "Yes"){
				if(MaLiData01.LanguageMode==0)	this.Js_Tip.SetText("點數不足！\n是否接受影片獎勵？","否","是","","AdsPoint");
				else												this.Js_Tip.SetText("Tips！Look Ad Video. \nGet Free Chips？","No","Yes","","AdsPoint");
			}	
	} 

 
	/// <summary>
	/// The threshold of 8 at 100 per second gives a step about every 0.08 seconds. Each step swaps
	/// the lights, shows a random digit from 0 to 9 and counts Run_Compare1 down, so 12 steps take
	/// about a second.
	/// </summary>
	public virtual void Compare_Light_Show(){
		if(Compare_cnt<8){
			Compare_cnt=Compare_cnt+100*Time.deltaTime;
		}else{
			Compare_cnt=0;
			MaLiData01.Light_Compare_sw=!MaLiData01.Light_Compare_sw;
			this.Light_Big.enabled=MaLiData01.Light_Compare_sw;
			this.Light_Small.enabled=!MaLiData01.Light_Compare_sw;
			MaLiData01.Run_Compare1--;
			this.Txt_BigSmall.text=UnityEngine.Random.Range(0, 10).ToString();
			Js_AniOpen.PlaySound_Eft(1);
			
			if(MaLiData01.Run_Compare1==0){
				SetPlayFlow_A("PA_Compare_2");
			}
		}		
	}
	
	/// <summary>
	/// The threshold of 60 gives a step about every 0.6 seconds. On the last Run_Compare2 step, the
	/// real Compare_Num replaces the random digit.
	/// </summary>
	public virtual void Compare_Light_Show2(){
		if(Compare_cnt<60){
			Compare_cnt=Compare_cnt+100*Time.deltaTime;
		}else{
			Compare_cnt=0;
			this.Txt_BigSmall.text=UnityEngine.Random.Range(0, 10).ToString();
			MaLiData01.Light_Compare_sw=!MaLiData01.Light_Compare_sw;
			this.Light_Big.enabled=MaLiData01.Light_Compare_sw;
			this.Light_Small.enabled=!MaLiData01.Light_Compare_sw;
			MaLiData01.Run_Compare2--;
			if(MaLiData01.Run_Compare2==0){
				SetPlayFlow_A("PA_Compare_OK");
				Js_AniOpen.PlaySound_Eft(2);
				this.Txt_BigSmall.text=MaLiData01.Compare_Num.ToString();
			}else{
				Js_AniOpen.PlaySound_Eft(1);
			}
		}	
	}

	/// <summary>
	/// Returns true once nothing is left. After 50 frames it also moves 100 per frame while more
	/// than 100 remain, and after 100 frames 1000 per frame while more than 1000 remain. A win of
	/// 250 moves 50 in frames 1 to 50, then 101 on frame 51, then 1 per frame for the last 99.
	/// </summary>
	public virtual bool DoAddWinScore(){
		WinToPointCount1++;
		if(WinToPointCount1>50&&Need_AddWinScore>100){
			Need_AddWinScore=Need_AddWinScore-100;
			MaLiData01.MyMaLiMa.Credit=MaLiData01.MyMaLiMa.Credit+100;
		}
		if(WinToPointCount1>100&&Need_AddWinScore>1000){
			Need_AddWinScore=Need_AddWinScore-1000;
			MaLiData01.MyMaLiMa.Credit=MaLiData01.MyMaLiMa.Credit+1000;
		}

		if(Need_AddWinScore>0){
			Need_AddWinScore--;
			MaLiData01.MyMaLiMa.Credit=MaLiData01.MyMaLiMa.Credit+1;
		}
		this.Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
		this.Txt_WinScore.text=Need_AddWinScore.ToString();
		if(Need_AddWinScore>0){
			return false;
		}else{
			WinToPointCount1=0;
			return true;
		}
	}
	
	/// <summary>
	/// Works like GoPlay, but deducts no credit and uses Start_RunLight(1) and true as the second
	/// argument to GetSoloGameResult.
	/// </summary>
	public virtual void GoOnceMore(){
				Get_TotalBet();
				if(TotalBet>0){
					Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
					Js_AniOpen.Start_RunLight(1);
					SetPlayFlow_A("PA_RunLight");
					MaLiData01.GetSoloGameResult(TotalBet,true);
					MaLiData01.GetWinScore(MyBet);
					MaLiData01.Get_SoloJackPot_Result(TotalBet);
				}else{
					// No bet is left to spin, so the free spin lapses and the full bets come back.
					MaLiData01.R_OnceMore=0;
					Back_MyBet();
					Get_TotalBet();
					DelayTime_Zero();
					if(!IsAutoPlay)						SetPlayFlow_A("PA_Ini");
					else												SetPlayFlow_A("AutoPlayDelay");
				}
	}
	
	/// <summary>
	/// R_OnceMore 1 clears bets 0 to 3 and 2 clears bets 4 to 7, then GoOnceMore runs after a
	/// one-second wait. Only MyBet changes, so the saved copy still holds the full set.
	/// </summary>
	public virtual void CheckIsOnceMore(){
		//判斷是否可轉
		if(MaLiData01.R_OnceMore==1){	//跟HighOrLow有關=1左
			for(int i = 0; i < 4; i++){
				MyBet[i]=0;
				Txt_Bet[i].text="";
				DelayTime_Zero();
				PlayMaLiGame01.SetPlayFlow_A("GoOnceMore");
			}
		}else if(MaLiData01.R_OnceMore==2){ //跟HighOrLow有關=2右				
			for(int i = 4; i < 8; i++){
				MyBet[i]=0;
				Txt_Bet[i].text="";
				DelayTime_Zero();
				PlayMaLiGame01.SetPlayFlow_A("GoOnceMore");
			}
		}else{
			DelayTime_Zero();
			if(!IsAutoPlay)						PlayMaLiGame01.SetPlayFlow_A("PA_Ini");
			else												PlayMaLiGame01.SetPlayFlow_A("AutoPlayDelay");
		}
	}

	/// <summary>
	/// Returns false only when credit is short, after showing the free-chip offer. With no stake it
	/// clears R_OnceMore and restores bets, and it still returns true.
	/// </summary>
	public virtual bool GoPlay(){
				int num;
				for(num=0;num<Go_Light.length;num++){
					UnityEngine.Object.Destroy((UnityEngine.Object)Go_Light[num]);
				}
				Go_Light.length=0;
		
				this.Js_AniOpen.Open_GoEnd();
				Back_MyBet();
				Get_TotalBet();
				if(TotalBet>0){
			if(MaLiData01.MyMaLiMa.Credit>=TotalBet){
				MaLiData01.MyMaLiMa.Credit=MaLiData01.MyMaLiMa.Credit-TotalBet;
				Debug.Log("MaLiData01.MyMaLiMa.Credit:"+MaLiData01.MyMaLiMa.Credit);
				this.Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
				this.Js_AniOpen.Start_RunLight(0);
				SetPlayFlow_A("PA_RunLight");
				// The flow is already PA_RunLight, so ProcRun reads these results in a later
				// frame, after the light run reports done.
				MaLiData01.GetSoloGameResult(TotalBet,false);
				MaLiData01.GetWinScore(MyBet);
				MaLiData01.Get_SoloJackPot_Result(TotalBet);
				return true;
			}
			this.Get_FreeChip_Tip();
			return false;
		}else{
					MaLiData01.R_OnceMore=0;
			this.Back_MyBet();
			return true;
		}
	}
 
	/// <summary>
	/// Spt_Sound[1] marks sound off and Spt_Sound[0] marks it on. All three sources are set to 0 or
	/// 1 together.
	/// </summary>
	public virtual void BTN_SetSound(){
		GameData.IsSoundOff = !GameData.IsSoundOff;
		if (GameData.IsSoundOff){
			this.MyBtn_SetSound.image.sprite=Spt_Sound[1];
			this.Sound_Bet.volume = 0;
			this.Js_AniOpen.Sound_Eft.volume = 0;
			this.Js_AniOpen.Sound_Music.volume = 0;
		}else{
			this.MyBtn_SetSound.image.sprite=Spt_Sound[0];
			this.Sound_Bet.volume = 1f;
			this.Js_AniOpen.Sound_Eft.volume = 1;
			this.Js_AniOpen.Sound_Music.volume = 1;
		}
	}
 
	public virtual void BTN_GameExit(){
		UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Loading"));
		UnityEngine.Object.Destroy(gameObject);
	}
 
	/// <summary>
	/// Accepted only in PA_Compare. The choice is 1 here and 2 in BTN_Small, and GetSoloCompare is
	/// called with it before the blink plays.
	/// </summary>
	public virtual void BTN_Big(){
			if(PlayFlow_A=="PA_Compare"){
				SetPlayFlow_A("PA_Compare_1");
				MaLiData01.MyCompare_sw=0;
				MaLiData01.MyCompare=1;
				MaLiData01.Run_Compare1=12;
				MaLiData01.Start_Compare_sw=MaLiData01.Light_Compare_sw;
				Js_AniOpen.Close_Music();
				MaLiData01.GetSoloCompare(MaLiData01.MyCompare);
			}
	}

	public virtual void BTN_Small(){
			if(PlayFlow_A=="PA_Compare"){
				SetPlayFlow_A("PA_Compare_1");
				MaLiData01.MyCompare_sw=0;
				MaLiData01.MyCompare=2;
				MaLiData01.Run_Compare1=12;
				MaLiData01.Start_Compare_sw=MaLiData01.Light_Compare_sw;
				Js_AniOpen.Close_Music();
				MaLiData01.GetSoloCompare(MaLiData01.MyCompare);
			}
	}

	public virtual void BTN_AutoPlay(){
		// Auto play can only be toggled while a stake is placed.
		if(TotalBet==0)
		return;
		this.IsAutoPlay=!this.IsAutoPlay;
		if(this.IsAutoPlay){
			this.MyBtn_AutoIng.gameObject.SetActive(true);
			this.MyBtn_Auto.gameObject.SetActive(false);
		}else{
			this.MyBtn_AutoIng.gameObject.SetActive(false);
			this.MyBtn_Auto.gameObject.SetActive(true);
		}		
	}
	
	public virtual void BTN_WinScore(){
		if(PlayFlow_A=="PA_Compare"){
			Need_AddWinScore = MaLiData01.AllWinScore;
			Js_AniOpen.Close_Music();
			SetPlayFlow_A("Add_WinScore");
			if(Need_AddWinScore>0){
				this.Sound_Bet.clip=(AudioClip)UnityEngine.Resources.Load("Audio/add_coin", typeof(AudioClip));
				this.Sound_Bet.Play();
			}
		}
	}
	
	
	
	/// <summary>
	/// GoPlay's return value is not used on a manual start.
	/// </summary>
	public virtual void BTN_Start(){
		if(PlayFlow_A=="PA_Play" && TotalBet>0)			GoPlay();
	}
 
	public virtual void Do_Btn_Bet(int i){
 		
		// Ignored outside PA_Play, during a free spin, or in auto play.
		if(PlayFlow_A!="PA_Play"||MaLiData01.R_OnceMore>0)
			return;
		if(IsAutoPlay)
			return;
		int _bet=0;
				// Each press adds one unit up to 99 units, and the next press resets the position
				// to 0. With CO_OneBet 10, 980 becomes 990, shown as "99", and the next press
				// gives 0.
				if(MyBet[i]<MaLiData01.MaLiSData.CO_OneBet*99)
					MyBet[i] = MyBet[i]+MaLiData01.MaLiSData.CO_OneBet;
				else
					MyBet[i] = 0;
		if(MyBet[i]>0){
			_bet = MyBet[i] / MaLiData01.MaLiSData.CO_OneBet;
			Txt_Bet[i].text = _bet.ToString();
		}else{
			Txt_Bet[i].text = "0";
		}
		// The clip name uses the 1-based position with two digits, for example "Audio/Put03" for i
		// = 2.
		this.Sound_Bet.clip=(AudioClip)UnityEngine.Resources.Load("Audio/Put"+(i+1).ToString("D2"), typeof(AudioClip));
		this.Sound_Bet.Play();
		this.Save_MyBet();
		this.Get_TotalBet();
		Js_AniOpen.Open_GoEnd();
	}
 
	public virtual void BTN_Bet_0(){
 		Do_Btn_Bet(0);
	}
 
	public virtual void BTN_Bet_1(){
		Do_Btn_Bet(1);
	}
 
	public virtual void BTN_Bet_2(){
		Do_Btn_Bet(2);
	}
 
	public virtual void BTN_Bet_3(){
		Do_Btn_Bet(3);
	}
 
	public virtual void BTN_Bet_4(){
		Do_Btn_Bet(4);
	}
 
	public virtual void BTN_Bet_5(){
		Do_Btn_Bet(5);
	}
 
	public virtual void BTN_Bet_6(){
		Do_Btn_Bet(6);
	}
 
	public virtual void BTN_Bet_7(){
		Do_Btn_Bet(7);
	}
 
	public virtual void BTN_BetAll(){
		return;
	} 

	public virtual void Update(){
		ProcRun();

		// Each reward flag is cleared before paying, so every completed video grants 3000 once.
		if(UnityAdsInfo.Ads_Flow=="ShowAds_OK"){
				UnityAdsInfo.Ads_Flow="";
				MaLiData01.MyMaLiMa.Credit=MaLiData01.MyMaLiMa.Credit+3000;
				this.Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
				PlayerPrefs.SetInt("MyMaLiMa_Credit", MaLiData01.MyMaLiMa.Credit);
				PlayerPrefs.Save();
				
				this.Tip.SetActive(true);
				this.Js_Tip = (Ani_MessageTip)this.Tip.GetComponent("Ani_MessageTip");

				if(MaLiData01.LanguageMode==0)		this.Js_Tip.SetText("恭喜!\n\n+ 3000 "+"點","","","確認", "Nothing");
				else												this.Js_Tip.SetText("Get Free Chips !\n\n+ 3000 "+"Points","","","OK", "Nothing");
		}	
		if(AdmobInfo.IsVideoShowed=="Show_Ok"){
				AdmobInfo.IsVideoShowed="";
				MaLiData01.MyMaLiMa.Credit=MaLiData01.MyMaLiMa.Credit+3000;
				this.Txt_Credit.text = MaLiData01.MyMaLiMa.Credit.ToString();
				PlayerPrefs.SetInt("MyMaLiMa_Credit", MaLiData01.MyMaLiMa.Credit);
				PlayerPrefs.Save();
				
				this.Tip.SetActive(true);
				this.Js_Tip = (Ani_MessageTip)this.Tip.GetComponent("Ani_MessageTip");

				if(MaLiData01.LanguageMode==0)		this.Js_Tip.SetText("恭喜!\n\n+ 3000 "+"點","","","確認", "Nothing");
				else												this.Js_Tip.SetText("Get Free Chips !\n\n+ 3000 "+"Points","","","OK", "Nothing");
		}	
	}

	public virtual void Get_TotalBet(){
		TotalBet = 0;
		for(int i=0;i<8;i++){
			TotalBet = TotalBet + MyBet[i];
		}		
		this.Txt_TotalBet.text = TotalBet.ToString ();
	}
		
	public virtual void Save_MyBet(){
		for(int i=0;i<8;i++){
			this.MyBet_Bk[i]=this.MyBet[i];
		}
	}
	/// <summary>
	/// While R_OnceMore is non-zero nothing is restored, so the half cleared for a free spin stays
	/// cleared.
	/// </summary>
	public virtual void Back_MyBet(){	
		if(MaLiData01.R_OnceMore!=0)
			return;
		Debug.Log("自動轉回前下注值");
			for(int i=0;i<8;i++){
				this.MyBet[i]=this.MyBet_Bk[i];
				if(MyBet[i]>0){
					int _bet = MyBet[i] / MaLiData01.MaLiSData.CO_OneBet;
					Txt_Bet[i].text = _bet.ToString();
				}else{
					Txt_Bet[i].text = "0";
				}
			}
	}

	public static void SetPlayFlow_A(string go){
		Debug.Log(PlayFlow_A + "-->"+go);
		PlayFlow_A=go;
	}

	/// <summary>
	/// True once more than _time seconds have passed since DelayTime_Zero. A reset at 10.0 with 1.5
	/// returns false up to 11.5 and true after that.
	/// </summary>
	public virtual bool DelayTime_Chk(float _time){
		if(Time.time <= NowTimer + _time)				return false;
		else																		return true;
	}
  
	public virtual void DelayTime_Zero(){
		NowTimer=Time.time;
	}
}
