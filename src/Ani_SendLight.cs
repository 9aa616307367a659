/*
 * Moves one marker image around a ring of 24 lamps, one lamp every 0.02 s, from a start index to
 * an end index, then blinks it every 0.06 s. SetGo sets up and starts the run, and Update advances
 * it through the Run_PA states Go and Go_Ok.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ani_SendLight : MonoBehaviour
    {
        public string Run_PA = string.Empty;
        public Image[] Roll_Light;
	    public Image Go_Light;
	    public int S_inx;
	    public int E_inx;
	    public AudioSource Sound_Eft; 
	    public AudioClip RunLight;
	    public AudioClip RunLight_Ok;
	    float NowTimer;

        public virtual void Awake()
        {
            Sound_Eft = gameObject.AddComponent<AudioSource>();
            Sound_Eft.rolloffMode = AudioRolloffMode.Linear;
        }

        public virtual void Start()
        {
        }	
        public virtual void Update()
        {
	    switch(Run_PA)
		   {
		   case "Go":
		          if (DelayTime_Chk(.02f))
	              {
			          // S_inx advances before the end check, so when start equals end the marker
			          // travels a full lap of 24 steps.
			          S_inx ++;
			          if(S_inx>23) S_inx=0;
			          Go_Light.gameObject.transform.localPosition=Roll_Light[S_inx].gameObject.transform.localPosition;
			          DelayTime_Zero();
			          if(S_inx==E_inx)
				      {
					   Run_PA="Go_Ok";
					   Sound_Eft.clip=this.RunLight_Ok;
	                   Sound_Eft.loop=false;
	                   Sound_Eft.Play();
	                  }
			      }

		   break;
	       case "Go_Ok":
	                if (DelayTime_Chk(.06f))
	                {
			            // The marker keeps blinking while Run_PA stays Go_Ok.
			            if( Go_Light.color.a ==1 )SetAlpha(Go_Light, 0f);
			            else SetAlpha(Go_Light, 1f);
			            DelayTime_Zero();
			        }
		   break;
           }
        }
    	public virtual void SetGo(int s,int e)
	    {
	        int i;
		    for(i=0;i<24;i++)
		    {
		        // Looks up the ring lamps by scene name on each call, so objects named Light_00
		        // (0) to Light_00 (23) must exist.
		        Roll_Light[i] = GameObject.Find("Light_00 ("+i+")").GetComponent<Image>();
		    }
		    S_inx=s;
		    // End indices 24 to 47 wrap to 0 to 23.
		    if(e>23)e -=24;
		    E_inx =e;
		    Go_Light.gameObject.transform.localPosition=Roll_Light[S_inx].gameObject.transform.localPosition;
		    // Reparents this object under the lamps' parent, so it shares their local space.
		    gameObject.transform.SetParent(Roll_Light[S_inx].gameObject.transform.parent);
		    Run_PA="Go";
		    DelayTime_Zero();
		    this.gameObject.SetActive(true);
		    Sound_Eft.clip = this.RunLight;
            Sound_Eft.loop = false;
            Sound_Eft.Play();
		}


	  public virtual  bool DelayTime_Chk(float _time)
      {
        if (Time.time <= NowTimer + _time) return false; else return true;
      }

      public virtual  void DelayTime_Zero()
      {
        NowTimer = Time.time;
      }

      void SetAlpha(Image img, float alpha)
      {
        Color c = img.color;
        c.a = alpha;
        img.color = c;
      }
}
