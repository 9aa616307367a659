/// <summary>
/// A machine of the game: PlayMaLiGame01.Awake fills MaLiData01.MyMaLiMa field by field.
/// </summary>
public struct MaLiMa_Struct {
	public int CM_No;
	public int CM_Type;
	public string CM_NikeName;
	public int CM_Light_A;
	public int CM_Light_B;
	public int CM_JPA;
	public int CM_JPB;
	public int Hold_Time;
	public int M_Sn;
	public int Credit;
}

/// <summary>
/// The player's coins (MaLiData01.MaLiMbr).
/// </summary>
public struct MaLi_Member {
	public int SCoin;
	public int BuyCoin;
}

/// <summary>
/// The machine's settings and jackpots (MaLiData01.MaLiSData), set by Get_MaLiSolo_SData.
/// </summary>
public struct MaLi_ServerData_Struct {
	public int All_Jackpot;
	public int All_Jp777;
	public int All_JpStar;
	public int CO_MachineCnt;
	public int CO_BetMax;
	public int CO_BetMin;
	public int CO_OneBet;
	public int CO_HoldCoin;
	public int CO_OpenMaCnt;
	public int CO_HoldTime;
	public int JP_BetMax;
	public int JP_BetMin;
	public int JP_OneBet;
}
