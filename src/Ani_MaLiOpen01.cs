/*
 * Drives a ring of 24 lamp Images and six bet lamps through a draw animation, as a state machine
 * keyed by the string OpenFlow_PB and advanced once per frame in Update. Outside code calls
 * Start_RunLight to begin a run, then sets MaLiData01.R_Start_Ok to 1 with the result in
 * MaLiData01. The lamp then spins laps, slows, and stops on R_LightNum, either as one lamp or as a
 * five-lamp train when R_LightNum5[4] is nonzero. Light24_sw holds each ring lamp's remaining
 * brightness, which CheckLightTimer decays to fade trails, and DelayTime_Zero and DelayTime_Chk
 * share NowTimer to pace each step. Open_GoEnd or the PB_GoEnd state end the run in PB_End, where
 * Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ani_MaLiOpen01 : MonoBehaviour    {
			  public AudioSource Sound_Eft;
   public AudioSource Sound_Music;
			  /// <summary>
			  /// Lamp sprites. PB_S1 uses index 2, and the running phases use Light_mode, which is
			  /// the caller's index plus 2.
			  /// </summary>
			  public Sprite[] Light_Tx;
			  public Image[] Roll_Light;
			  public Image[] Bet_Light;
			  public AudioClip RunLight;
			  /// <summary>
			  /// Per-lamp brightness countdown for the 24 ring lamps. Above 0 means the lamp is lit
			  /// and fading; at 0, CheckLightTimer leaves it alone.
			  /// </summary>
			  private float[] Light24_sw = new float[24];
			  /// <summary>
			  /// Current state name. Any value with no case in Update, such as PB_End or the empty
			  /// default, leaves the animation idle.
			  /// </summary>
			  public string OpenFlow_PB= string.Empty;
			  int p1=1;
			  /// <summary>
			  /// Run1 counts the remaining lamp steps in the running states, and Run2 counts the
			  /// final slow steps.
			  /// </summary>
			  int Run1;
			  int Run2;
			  int Run3;
			  int Light_mode;
			  bool IsTrainLightMode;
			  /// <summary>
			  /// Start_a is the index of the lamp at the head of the run. Start_b is a second head
			  /// kept 12 lamps ahead during PB_S1.
			  /// </summary>
			  int Start_a;
			  int Start_b = 12;
			  int c_cnt;
			  /// <summary>
			  /// Start_c and Start_d pick the lit bet lamp in the groups 0 to 2 and 3 to 5. Start_d
			  /// starts at 2 so its first step lands on 3.
			  /// </summary>
			  int Start_c;
			  int Start_d=2;
			  /// <summary>
			  /// Accumulates toward the roughly 0.1-second bet lamp cycle in ShowRunRateLight.
			  /// </summary>
			  float Start_Cnt;
			  /// <summary>
			  /// Time.time of the last DelayTime_Zero; every paced step measures from it.
			  /// </summary>
			  float NowTimer;
			  public virtual  void Start()			      {
			        // Both AudioSources are created here, and the new references replace any
			        // assigned in the Inspector.
			        Sound_Eft=gameObject.AddComponent<AudioSource>();
			        Sound_Eft.rolloffMode = AudioRolloffMode.Linear;
			        Sound_Music = gameObject.AddComponent<AudioSource>();
			        Sound_Music.rolloffMode = AudioRolloffMode.Linear;
			       // Plays the MUSIC13 clip once at start, only when MaLiData01.LanguageMode is 1.
			       if (MaLiData01.LanguageMode==1)
			        {
			            Sound_Music.clip = (Resources.Load("Audio/MUSIC13", typeof(AudioClip)) as AudioClip);
			            Sound_Music.loop = false;
			            Sound_Music.Play();
			        }
			      
			     }

        public virtual void Init_Light()
        {
            int i;
            // Hides all 24 ring lamps and then shows lamp 0. Roll_Light needs at least 24 entries
            // and Bet_Light at least 6.
            for( i = 1; i < 25; i++)Roll_Light[i-1].enabled=false ;
            Roll_Light[0].enabled = true;
            for( i = 0; i < 6; i++)Bet_Light[i].enabled=false ;
            // Leaves one lamp lit in each bet group, lamps 0 and 5.
            Bet_Light[0].enabled = true;
            Bet_Light[5].enabled = true;
        }

        public virtual  void PlaySound_Eft(int mode)
        {
            // Mode 1 plays the assigned RunLight clip and mode 2 loads Put08 from Resources; other
            // values play nothing.
            if (mode == 1)
            {
	            Sound_Eft.clip = this.RunLight;
	            Sound_Eft.loop = false;
	            Sound_Eft.Play();
            }
            if (mode == 2)
            {
                Sound_Eft.clip = (Resources.Load("Audio/Put08", typeof(AudioClip)) as AudioClip);
                Sound_Eft.Play();
            }
        }

        public virtual  void Play_Music()
        {
            Sound_Music.clip = null;
            // Random.Range with ints excludes the upper bound, so this picks 13 or 14, and D2
            // formatting gives MUSIC13 or MUSIC14.
            Sound_Music.clip = (Resources.Load("Audio/MUSIC"+Random.Range(13, 15).ToString("D2"), typeof(AudioClip)) as AudioClip);
            Sound_Music.loop = false;
            Sound_Music.Play();
        }

        public virtual  void Close_Music()
        {
            Sound_Music.Stop();
        }
			  public virtual  void Update()			      {
			        int i;
			      switch(OpenFlow_PB)
			      {
			            // Resets the two heads to lamps 0 and 12, shows the idle lamp layout and
			            // moves to PB_S1 in the same frame.
			            case "PB_Init":
			                Open_ini();//开奖流程初始化
			                Init_Light();
			                 DelayTime_Zero();
			                SetFlow_PB( "PB_S1");
			            break;
			            case "PB_S1" :
			               // Every 0.06 s both heads advance one lamp, wrapping at 24, and relight
			               // at full brightness. CheckLightTimer(5) then fades each lamp from 1 to
			               // 0 in about 0.2 s, leaving two short trails. This state has no exit of
			               // its own; Start_RunLight moves the flow out of it.
			               if (DelayTime_Chk( .06f ) ){
			                   Start_a++;
			                   Start_b++;
			                   if(Start_a>23)Start_a=0;
			                   if(Start_b>23)Start_b=0;
			                   Light24_sw[Start_a]=1;
			                   Light24_sw[Start_b]=1;
			                    Roll_Light[Start_a].enabled = true;
			                    SetAlpha(Roll_Light[Start_a], 1f);
			                    Roll_Light[Start_a].sprite = Light_Tx[2];
			                    Roll_Light[Start_b].enabled = true;
			                    SetAlpha(Roll_Light[Start_b], 1f);
			                    Roll_Light[Start_b].sprite = Light_Tx[2];
			                    DelayTime_Zero();
			                }
			                CheckLightTimer(5);
			              break;
			              case "PB_RunLight_1" :
			                        // The step delay is 0.001 + Run1 × 0.001 s. With Run1 dropping
			                        // from 150 by 10 each step, the first wait is 0.151 s and the
			                        // steps quicken over 15 steps. Because DelayTime_Chk is polled
			                        // once per frame, a step never happens more than once per
			                        // frame.
			                        if (DelayTime_Chk(.001f + Run1 * .001f) && Run1 > 0)
			                        {
			                            Start_a++;
			                            if (Start_a > 23) Start_a = 0;
			                            Light24_sw[Start_a] = 1;
			                            Roll_Light[Start_a].enabled = true;
			                            SetAlpha(Roll_Light[Start_a], 1f);
			                            Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                            DelayTime_Zero();
			                            Run1 -= 10;
			                            if (p1 > 0) Sound_Eft.clip = this.RunLight; else Sound_Eft.clip = this.RunLight;
			                            p1--;
			                            Sound_Eft.loop = false;
			                            Sound_Eft.Play();
			                        }
			                        CheckLightTimer(5);
			                        // Waits until the last lit lamp has faded out before starting
			                        // a 24-step lap.
			                        if (Run1 == 0 && Light24_sw[Start_a] == 0)
			                        {
			                            DelayTime_Zero();
			                            SetFlow_PB( "PB_RunLight_1_1");
			                            Run1 = 24;
			                        }
			                        ShowRunRateLight();
			              break;
			                case "PB_RunLight_1_1" :
			                    // Lamps here start at brightness 0.3, so CheckLightTimer(6) clears
			                    // them about 0.05 s after they light, giving a short trail.
			                    if (DelayTime_Chk(.001f + Run1 * .0001f) && Run1 > 0)
			                    {
			                        Start_a++;
			                        if (Start_a > 23) Start_a = 0;
			                        Light24_sw[Start_a] = 0.3f;
			                        Roll_Light[Start_a].enabled = true;
			                        SetAlpha(Roll_Light[Start_a], 1f);
			                        Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                        DelayTime_Zero();
			                        Run1 -= 1;
			                        Sound_Eft.clip = this.RunLight;
			                        Sound_Eft.loop = false;
			                        Sound_Eft.Play();
			                    }
			                        CheckLightTimer(6);
			                        // With no result yet (R_Start_Ok is 0), another full lap of 24
			                        // steps is queued. The lamp keeps circling until outside code
			                        // sets R_Start_Ok.
			                        if (Run1 == 0 && Light24_sw[Start_a] == 0 && MaLiData01.R_Start_Ok == 0)
			                        {
			                            Run1 = 24;
			                        }
			                        if (Run1 == 0 && Light24_sw[Start_a] == 0 && MaLiData01.R_Start_Ok == 1)
			                        {
			                            // Step counts are chosen so the lamp stops on R_LightNum.
			                            // Run1 fast steps plus Run2 slow steps move Start_a by 48
			                            // + R_LightNum + 24 − Start_a, which lands on R_LightNum
			                            // modulo 24. Example: Start_a 5, R_LightNum 10 and Run2 4
			                            // give Run1 = 73. Then 5 + 73 = 78 lands on lamp 6, and 4
			                            // slow steps reach lamp 10.
			                            if (MaLiData01.R_LightNum5[4] != 0)
			                            {
			                                // Random.Range(0, 4) gives 0 to 3, so Run2 is 3 to 6
			                                // slow steps.
			                                Run2 = 3 + Random.Range(0, 4);
			                                Run1 = 48 + MaLiData01.R_LightNum + (24 - Start_a) - Run2;
			                                DelayTime_Zero();
			                                SetFlow_PB( "PB_Train_2");
			                                Sound_Music.clip = null;
			                                Sound_Music.clip = (Resources.Load("Audio/Train", typeof(AudioClip)) as AudioClip);
			                                Sound_Music.loop = false;
			                                Sound_Music.Play();
			                                IsTrainLightMode = true;
			                            }
			                            else
			                            {
			                                // When IsOnceMore_Add is set, the two extra laps are
			                                // dropped and only one slow step remains, so the stop
			                                // comes sooner.
			                                if (MaLiData01.IsOnceMore_Add == 0)
			                                {
			                                    Run2 = 3 + Random.Range(0, 4);
			                                    Run1 = 48 + MaLiData01.R_LightNum + (24 - Start_a) - Run2;
			                                }
			                                else
			                                {
			                                    Run2 = 1;
			                                    Run1 = 0 + MaLiData01.R_LightNum + (24 - Start_a) - Run2;
			                                }
			                                DelayTime_Zero();
			                                SetFlow_PB( "PB_RunLight_2");
			                            }
			                        }
			                    break;
			                case "PB_RunLight_2" :
			                    if (DelayTime_Chk(.001f + Run1 * .0001f) && Run1 > 0)
			                    {
			                        Start_a++;
			                        if (Start_a > 23) Start_a = 0;
			                        Light24_sw[Start_a] = 0.3f;
			                        Roll_Light[Start_a].enabled = true;
			                        SetAlpha(Roll_Light[Start_a], 1f);
			                        Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                        DelayTime_Zero();
			                        Run1 -= 1;
			                        Sound_Eft.clip = this.RunLight;
			                        Sound_Eft.loop = false;
			                        Sound_Eft.Play();
			                    }
			                    CheckLightTimer(6);
			                    // After the last fast step has faded, the head lamp is relit at
			                    // full brightness. Run1 gets a new random value here, while
			                    // PB_RunLight_3 counts with Run2.
			                    if (Run1 == 0 && Light24_sw[Start_a] == 0)
			                    {
			                        Run1 = Random.Range(3, 7);
			                        Light24_sw[Start_a] = 1;
			                        Roll_Light[Start_a].enabled = true;
			                        SetAlpha(Roll_Light[Start_a], 1f);
			                        Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                        DelayTime_Zero();
			                        SetFlow_PB( "PB_RunLight_3");
			                    }
			                    ShowRunRateLight();
			                    break;
			                case "PB_RunLight_3" :
			                            ShowRunRateLight();
			                            // Each slow step waits 1.2 − Run2 × 0.15 s, so the wait
			                            // grows as the stop nears: 0.3 s at Run2 6 and 1.05 s at
			                            // Run2 1.
			                            if (DelayTime_Chk(1.2f - Run2 * .15f) && Run2 > 0)
			                            {
			                                // The previous lamp is switched off and the new one is
			                                // set to 0 in Light24_sw, so no fade timer touches the
			                                // single moving lamp.
			                                Light24_sw[Start_a] = 0;
			                                Roll_Light[Start_a].enabled = false;
			                                Start_a++;
			                                if (Start_a > 23) Start_a = 0;
			                                Light24_sw[Start_a] = 0;
			                                Roll_Light[Start_a].enabled = true;
			                                SetAlpha(Roll_Light[Start_a], 1f);
			                                Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                                DelayTime_Zero();
			                                Run2--;
			                                if (Run2 == 0)
			                                {
			                                    Roll_Light[Start_a].enabled = true;
			                                    SetAlpha(Roll_Light[Start_a], 1f);
			                                    Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                                    DelayTime_Zero();
			                                    Sound_Eft.clip = (Resources.Load("Audio/Put08", typeof(AudioClip)) as AudioClip);
			                                    Sound_Eft.Play();
			                                    // Assigned directly, so SetFlow_PB does not log this
			                                    // transition.
			                                    this.OpenFlow_PB = "PB_RunLight_OK";
			                                    // Shows the result bet lamps in place of the cycling
			                                    // ones.
			                                    ShowRunRateLight_OK();
			                                }
			                                else
			                                {
			                                    Sound_Eft.clip = this.RunLight;
			                                    Sound_Eft.loop = false;
			                                    Sound_Eft.Play();
			                                }
			                            }
			                            break;
			                 case "PB_Train_3" :
			                            ShowRunRateLight();
			                            // Same slow stepping as PB_RunLight_3, but the lamps stay
			                            // lit and CheckTrainLightTimer trims the tail, so the
			                            // train keeps its length.
			                            if (DelayTime_Chk(1.2f - Run2 * 0.15f) && Run2 > 0)
			                            {
			                                Start_a++;
			                                if (Start_a > 23) Start_a = 0;
			                                Light24_sw[Start_a] = 1;
			                                Roll_Light[Start_a].enabled = true;
			                                SetAlpha(Roll_Light[Start_a], 1f);
			                                Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                                DelayTime_Zero();
			                                Run2--;
			                                if (Run2 == 0)
			                                {
			                                    Roll_Light[Start_a].enabled = true;
			                                    SetAlpha(Roll_Light[Start_a], 1f);
			                                    Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                                    DelayTime_Zero();
			                                    Sound_Eft.clip = (Resources.Load("Audio/Put08", typeof(AudioClip)) as AudioClip);
			                                    Sound_Eft.Play();
			                                    SetFlow_PB( "PB_RunLight_OK");
			                                    ShowRunRateLight_OK();
			                                }
			                                else
			                                {
			                                    Sound_Eft.clip = this.RunLight;
			                                    Sound_Eft.loop = false;
			                                    Sound_Eft.Play();
			                                }
			                            }
			                            CheckTrainLightTimer(5);
			                            break;
			                case "PB_Train_2" :
			                            // Fast train steps wait 0.03 + Run1 × 0.0001 s. Each new
			                            // head lamp is set to 1, and CheckTrainLightTimer(5)
			                            // clears it once the head is five lamps past it.
			                            if (DelayTime_Chk(.03f + Run1 * .0001f) && Run1 > 0)
			                            {
			                                Start_a++;
			                                if (Start_a > 23) Start_a = 0;
			                                Light24_sw[Start_a] = 1;
			                                Roll_Light[Start_a].enabled = true;
			                                SetAlpha(Roll_Light[Start_a], 1f);
			                                Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                                DelayTime_Zero();
			                                Run1 -= 1;
			                                Sound_Eft.clip = this.RunLight;
			                                Sound_Eft.loop = false;
			                                Sound_Eft.Play();
			                            }
			                            // Runs in the same frame as the last step, relighting the
			                            // head before the slow PB_Train_3 phase.
			                            if (Run1 == 0)
			                            {
			                                Light24_sw[Start_a] = 1;
			                                Roll_Light[Start_a].enabled = true;
			                                SetAlpha(Roll_Light[Start_a], 1f);
			                                Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                                DelayTime_Zero();
			                                SetFlow_PB( "PB_Train_3");
			                            }
			                            CheckTrainLightTimer(5);
			                            ShowRunRateLight();
			                            break;
			                case "PB_RunLight_OK" :
			                            // Every 0.1 s the landed lamp, or the five train lamps
			                            // ending at Start_a, toggle between alpha 0 and 1, so they
			                            // blink until the run is ended.
			                            if (!DelayTime_Chk(.1f)) break;
			                            DelayTime_Zero();
			                            if (IsTrainLightMode)
			                            {
			                                i = Start_a;
			                                for(int n=0;n<5;n++)
			                                {
			                                    i = Start_a - n;
			                                    // Wraps indices behind lamp 0 around to 23, 22 and
			                                    // so on.
			                                    if (i < 0) i += 24;
			                                    if (Roll_Light[i].color.a == 1)
			                                    {
			                                        SetAlpha(Roll_Light[i], 0f);
			                                    }
			                                    else
			                                    {
			                                        SetAlpha(Roll_Light[i], 1f);
			                                    }
			                                }
			                            }
			                            else
			                            {
			                                if (Roll_Light[Start_a].color.a == 1)
			                                {
			                                    SetAlpha(Roll_Light[Start_a], 0f);
			                                }
			                                else
			                                {
			                                    SetAlpha(Roll_Light[Start_a], 1f);
			                                    Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                                }
			                            }
			                            break;
			                // Stops the effect sound, clears every ring lamp and leaves only the
			                // landed lamp lit before going idle in PB_End.
			                case  "PB_GoEnd" :
			                            Sound_Eft.Stop();
			                            CloseAll(false);
			                            Roll_Light[Start_a].enabled = true;
			                            SetAlpha(Roll_Light[Start_a], 1f);
			                            Roll_Light[Start_a].sprite = Light_Tx[Light_mode];
			                            OpenFlow_PB = "PB_End";
			                            break;
			        }
			    }
			    /// <summary>
			    /// Starts a run from any state. Light_mode picks sprite Light_inx + 2, and
			    /// R_Start_Ok is cleared so PB_RunLight_1_1 loops until a result arrives. Run1 =
			    /// 150 gives 15 fast steps of 10.
			    /// </summary>
			    public virtual  void Start_RunLight(int Light_inx)
			      {
			        Light_mode=Light_inx + 2;
			        MaLiData01.R_Start_Ok=0;
			        Run1 = 150;
			      DelayTime_Zero();
			      // Keeps the current head lamp lit so it fades with the rest instead of
			      // vanishing.
			      Light24_sw[Start_a]=1;
			      IsTrainLightMode = false;
			      SetFlow_PB( "PB_RunLight_1");
			      p1= 5;
			    }

        /// <summary>
        /// Ends the run at once from any state but PB_End, and returns true only when it changed
        /// the state. Unlike PB_GoEnd, it stops the music and keeps the lamp's current sprite.
        /// </summary>
        public virtual  bool Open_GoEnd()
        {
            
            bool result = false;
            if(OpenFlow_PB!="PB_End")
            {
                Sound_Music.Stop();
		        CloseAll(false);
		        Roll_Light[Start_a].enabled = true;
		        SetAlpha(Roll_Light[Start_a], 1f);
		        OpenFlow_PB = "PB_End";
		        result=true;
		    }
		    return result;
         }
         
        public virtual  void SetFlow_PB( string ToDo)
        {
        // Logs each transition as old-->new.
        Debug.Log(OpenFlow_PB+"-->"+ToDo);
  	    OpenFlow_PB = ToDo;
  	    }

        public virtual  void Open_ini()
        {
            Start_a = 0;
            Start_b = 12;
            // Marks both starting lamps as lit so PB_S1's first fade pass includes them.
            Light24_sw[Start_a] = 1;
            Light24_sw[Start_b] = 1;
        }

        public virtual  void CloseAll( bool sw)  //清空开奖灯阵列资料
        {
            int i;
            for(i=0;i<24;i++)
            {
               Light24_sw[i]=0;
    		   Roll_Light[i].enabled=false;
            }
        }

        public virtual  void CheckTrainLightTimer(int LightNum)
        {
            // Checks only the lamp LightNum places behind the head, wrapping below 0. Clearing it
            // on each call keeps a train of LightNum lamps, from Start_a − 4 to Start_a when
            // LightNum is 5.
            int i = Start_a - LightNum;
            if (i < 0) i += 24;
	        if( Light24_sw[i]>0)
	        {
	            c_cnt++;
     		    Light24_sw[i]=0;
    		    Roll_Light[i].enabled=false;
    		}
        }

        public virtual  void CheckLightTimer(int speed)//检查开奖灯
        {
	        int i;
            for(i=0;i<24;i++)
	        {
     		    if( Light24_sw[i]>0){
    			    // Brightness falls by speed per second, so from 1 at speed 5 a lamp goes out
    			    // after about 0.2 s. Between 0.3 and 0.5 it shows at alpha 0.8, and below 0.3
    			    // at alpha 0.6; exactly 0.3 or 0.5 keeps its current alpha.
    			    Light24_sw[i]=Light24_sw[i]-Time.deltaTime*speed;
        			if( Light24_sw[i]<=0)
        			{
        				Light24_sw[i]=0;
        				Roll_Light[i].enabled=false;
    			    }
    			    else
    			    {
			            if ((Light24_sw[i] < 0.5f) && (Light24_sw[i] > 0.3f))
			            {
			                SetAlpha(Roll_Light[i], 0.8f);
			            }
			            else if (Light24_sw[i] < 0.3f)
			            {
			                SetAlpha(Roll_Light[i], 0.6f);
    				    }
    				}
   			    }
		    }
	    }

        public virtual  void ShowRunRateLight()
        {
	        int i;
	        // Start_Cnt climbs 100 per second, so the bet lamps change about every 0.1 s. Start_c
	        // cycles 0, 1, 2 and Start_d cycles 3, 4, 5, lighting one lamp in each group.
	        if (Start_Cnt < 10)Start_Cnt += 100 * Time.deltaTime;
	        else
	        { 
                Start_Cnt = 0;
		        Start_c++;
		        if(Start_c>2) Start_c=0;
		        Start_d++;
   		        if(Start_d>5) Start_d=3;
   		        for( i=0;i<6;i++)Bet_Light[i].enabled=false ;
   		        Bet_Light[Start_c].enabled=true;
   		        Bet_Light[Start_d].enabled=true;
   		     }
	    } 
        public virtual  void ShowRunRateLight_OK()
        {
	        int i;
    		
	       for( i=0;i<6;i++)Bet_Light[i].enabled=false ;
		   // R_Rate1 indexes the first group and R_Rate2 the second group offset by 3, so each
		   // must be 0 to 2 to stay inside the six lamps.
		   Bet_Light[MaLiData01.R_Rate1].enabled=true;
		   Bet_Light[MaLiData01.R_Rate2+3].enabled=true;
	    }   
      public virtual  bool DelayTime_Chk(float _time)
      {
        // Returns true once more than _time seconds have passed since the last DelayTime_Zero. A
        // caller must reset with DelayTime_Zero after acting, or the check stays true every frame.
        if (Time.time <= NowTimer + _time) return false;else return true;
      }

      public virtual  void DelayTime_Zero()
      {
        NowTimer = Time.time;
      }

      void SetAlpha(Image img, float alpha)
      {
        // Color is a struct, so it is copied, changed and written back.
        Color c = img.color;
        c.a = alpha;
        img.color = c;
      }
}
