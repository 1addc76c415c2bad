/*
 * Draws a modal hints popup with Unity's immediate-mode GUI and carries out the hint the player
 * picks, using one shared static instance. ShowHntPP stores the current answer and spare letters
 * and sets ShowHnts. OnGUI then redraws the panel on every GUI event while ShowHnts is 1, sliding
 * it down from above the screen. Each hint button clears ShowHnts and calls ChsHints, which checks
 * the coin balance through CoinsScript before moving or destroying letter tiles found by scene
 * path. "Ask Friends" raises a full-screen shade that Update clears three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
//hintPop.cs
public class hintPop : MonoBehaviour {
/// <summary>
/// Set in Awake; a second instance logs an error and then replaces the first, so the latest one
/// wins.
/// </summary>
public static hintPop hint_inst;
	public GUISkin PopupSkin;

	/// <summary>
	/// The popup is drawn only while this equals 1; ShowHntPP stores whatever number it is given.
	/// </summary>
	private int ShowHnts = 0;
	/// <summary>
	/// Vertical offset of the popup group, started at minus the screen height by ShowHntPP.
	/// </summary>
	private int anmPP = 0;
	/// <summary>
	/// Time the shade was raised; Update compares it against realtimeSinceStartup.
	/// </summary>
	private float tmLft;
	/// <summary>
	/// 1 means the full-screen shade is drawn over the popup; Update resets it to 0 after three
	/// seconds.
	/// </summary>
	private int dlIndx;
	/// <summary>
	/// Answer text; ChsHints(1) reads one character from it per slot index.
	/// </summary>
	private string CrctAns = string.Empty;
	/// <summary>
	/// Spare letters; ChsHints(2) shortens it as tiles are destroyed.
	/// </summary>
	private string MreChr = string.Empty;
	
	void Awake()
    {
    	if (hint_inst != null)
        {
            Debug.LogError("Multiple instances of hintPop!");
        }
        hint_inst = this;
   }
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame, so the shade lasts about three seconds whether or not the popup is
		// still open.
		if((Time.realtimeSinceStartup - tmLft) > 3.0f)
			dlIndx = 0;
	}
        
  
	void OnGUI()
	{
	  		GUI.depth = 1;
		 if(ShowHnts == 1)
		 {
		  	float scr_wth = Screen.width;
			float scr_hth = Screen.height;
					
			// Layout is authored for a 320x480 screen and scaled by these ratios, e.g. on 640x960
			// o_wth is 2, so st_ps is 50 and pp_wth is 540.
			float o_wth = scr_wth/320;
			float o_hth = scr_hth/480;
		    float st_ps = convScale(25.0f,o_wth);      
	    	
	    	float pp_wth = convScale(270.0f,o_wth);
	    	float pp_hth = convScale(360.0f,o_hth);
	    	
	    	// Slide-in: from -480 the offset rises 50 per OnGUI call, so -480, -430 … -30, 20,
	    	// then snaps to 0 on the next call.
	    	if(anmPP < 0)
	    		anmPP = anmPP + 50;
	    	else
	    		anmPP = 0;
	    	
	    	//Full Screen Box
	    	GUI.Box(new Rect(0,0,scr_wth,scr_hth),"",PopupSkin.customStyles[0]);
	    	// Everything drawn after this moves with the slide offset; the dimming box above stays
	    	// fixed.
	    	GUI.BeginGroup(new Rect(0,anmPP,scr_wth,scr_hth)); 
			    	
	    	//PopUp Screen
	    	GUI.Box(new Rect(st_ps,st_ps,pp_wth,pp_hth),"",PopupSkin.customStyles[1]);
	    	
	    	//Header
	    	float hdrHgt = convScale(50.0f,o_hth);
	    	
	    	GUI.Box(new Rect(st_ps,st_ps,pp_wth,hdrHgt),"",PopupSkin.customStyles[2]);	    	
	    	
			int fsNow = (int)(convScale(43.0f,o_hth));	
			// Writes the font size into the shared skin style on each call, so other users of
			// style 3 see it too.
			PopupSkin.customStyles[3].fontSize = fsNow;	  	
    	    GUI.Label(new Rect(st_ps+convScale(10.0f,o_wth),st_ps+convScale(10.0f,o_wth),convScale(40.0f,o_wth),convScale(30.0f,o_hth)),"Hints",PopupSkin.customStyles[3]);
    	
	    	// A square close button, as tall as the header, placed at the header's right edge.
	    	if(GUI.Button(new Rect(pp_wth+st_ps-hdrHgt,st_ps,hdrHgt,hdrHgt),"",PopupSkin.customStyles[4]))
	    	{
	    		ShowHnts = 0;
	    	}

			
			//Various Hints    	
			hdrHgt = hdrHgt + st_ps;
			float gapNow = convScale(15.0f,o_wth);
			float gapCl = convScale(23.0f,o_wth);
			float havw = convScale(20.0f,o_wth);    	
			
			//Hint One
			float line_yps = hdrHgt + gapCl + convScale(40.0f,o_hth);				
			
			GUI.Label(new Rect(st_ps,line_yps,pp_wth,1.0f),"",PopupSkin.customStyles[15]);
			GUI.Label(new Rect(st_ps+gapNow,hdrHgt+gapCl,havw,havw),"",PopupSkin.customStyles[5]);
	
			float strPs = gapNow + convScale(25.0f,o_wth);
			fsNow = (int)(convScale(20.0f,o_wth));	
			PopupSkin.customStyles[6].fontSize = fsNow;							
    	    GUI.Label(new Rect(st_ps+strPs,hdrHgt+gapCl,havw,havw),"Remove Letters",PopupSkin.customStyles[6]);
    	    
			float butWdh = convScale(60.0f,o_wth);
			float butWdhCl = convScale(12.0f,o_wth);
			float butHth  = convScale(26.0f,o_wth);
    	    
	    	// Remove Letters. ShowHnts is cleared first, so the popup closes even when coins are
	    	// short and ChsHints opens the coins popup instead.
	    	if(GUI.Button(new Rect(pp_wth-butWdh+butWdhCl,hdrHgt+gapCl,butWdh,butHth),"",PopupSkin.customStyles[7]))
	    	{
	    		ShowHnts = 0;
	    		ChsHints(2);
	    	}
	    	
			//Hint Two

	    	gapCl = gapCl + (2*convScale(31.0f,o_hth));
			
			line_yps = hdrHgt + gapCl + convScale(40.0f,o_hth);	
					
			GUI.Label(new Rect(st_ps,line_yps,pp_wth,1.0f),"",PopupSkin.customStyles[15]);
			GUI.Label(new Rect(st_ps+gapNow,hdrHgt+gapCl,havw,havw),"",PopupSkin.customStyles[8]);
			GUI.Label(new Rect(st_ps+strPs,hdrHgt+gapCl,havw,havw),"Reveal a Letter",PopupSkin.customStyles[6]);
		
			

	    	// Reveal a Letter, handled as choice 1.
	    	if(GUI.Button(new Rect(pp_wth-butWdh+butWdhCl,hdrHgt+gapCl,butWdh,butHth),"",PopupSkin.customStyles[9]))
	    	{
	    		ShowHnts = 0;
	    		ChsHints(1);
	    	}
			//Hint Three
	    	gapCl = gapCl + (2*convScale(31.0f,o_hth));
			
			line_yps = hdrHgt + gapCl + convScale(40.0f,o_hth);	
					
			GUI.Label(new Rect(st_ps,line_yps,pp_wth,1.0f),"",PopupSkin.customStyles[15]);
			GUI.Label(new Rect(st_ps+gapNow,hdrHgt+gapCl,havw,havw),"",PopupSkin.customStyles[10]);
			
			GUI.Label(new Rect(st_ps+strPs,hdrHgt+gapCl,havw,havw),"Skip Photo",PopupSkin.customStyles[6]);
			
						
			
	    	// Skip Photo, handled as choice 3.
	    	if(GUI.Button(new Rect(pp_wth-butWdh+butWdhCl,hdrHgt+gapCl,butWdh,butHth),"",PopupSkin.customStyles[11]))
	    	{
	    		ShowHnts = 0;
	    		ChsHints(3);
	    	}			
	    	
			//Hint Four		
	    	gapCl = gapCl + (2*convScale(31.0f,o_hth));
			
			line_yps = hdrHgt + gapCl + convScale(40.0f,o_hth);	
			
			GUI.Label(new Rect(st_ps,line_yps,pp_wth,1.0f),"",PopupSkin.customStyles[15]);
			
			GUI.Label(new Rect(st_ps+gapNow,hdrHgt+gapCl,havw,havw),"",PopupSkin.customStyles[12]);
			
			GUI.Label(new Rect(st_ps+strPs,hdrHgt+gapCl,havw,havw),"Ask Friends",PopupSkin.customStyles[6]);
			
				    	
	    	// Ask Friends leaves the popup open and raises the shade directly, doing the same work
	    	// as ChsHints(4).
	    	if(GUI.Button(new Rect(pp_wth-butWdh+butWdhCl,hdrHgt+gapCl,butWdh,butHth),"",PopupSkin.customStyles[13]))
	    	{
	    		dlIndx = 1;
	    		tmLft = Time.realtimeSinceStartup;
				string img = CorrectPop.Crct_inst.GetFbImg();
				fbFuns.fbFuns_inst. fbchkOP(1,img);	    		
	    	}	
	    	
	    	gapCl = gapCl + (2*convScale(25.0f,o_hth));	
            
            //Get more coins

            float butWdthG = convScale(242.0f, o_wth);
            float butLgHt = convScale(40.0f, o_wth);

            // Closes the hints popup and opens the coins popup.
            if (GUI.Button(new Rect(st_ps + gapNow, hdrHgt + gapCl, butWdthG, butLgHt), "", PopupSkin.customStyles[14]))
            {
                ShowHnts = 0;
                CoinsScript.coins_inst.ShowCoinsPP(1);
            }


           // Drawn last inside the group, so it covers the hint buttons while dlIndx is 1.
           if(dlIndx == 1)
	    		GUI.Box(new Rect(0,0,scr_wth,scr_hth),"",PopupSkin.customStyles[0]);
	    	
	  		GUI.EndGroup();
		  }
	}
   void ChsHints(int numChs)
   {
   		int indx = Random.Range(0,MreChr.Length);
   		int ghnts = 0;
   		int anHts = 0;
   		
   		string thstr = string.Empty;
   		
   		string chkWord = CrctAns;
   		
   		// Tiles are matched by checking whether their object name contains a given letter.
   		GameObject HldApNTch = GameObject.Find("2 - Foreground/ltrPreHlds");
   		
   		int crAvCns = CoinsScript.coins_inst.getCoinsNum();
   		
   		if(numChs == 1 && crAvCns >= 35)
   		{
   			List<int> pstFd = new List<int>();
   			List<Transform> psttrn = new List<Transform>();
   			
   			GameObject EmptyClls = GameObject.Find("1 - Middleground/emptyHld");
   			
   			// A child's position under emptyHld is used as its index into the answer, and only the
   			// first chkWord.Length children count. For "CAT" with child 1 hidden, pstFd is [0,2],
   			// i.e. C and T.
   			foreach (Transform cl_ntrn in EmptyClls.transform)
   			{
   				if(cl_ntrn.transform.gameObject.renderer.enabled && ghnts <  chkWord.Length)
   				{
   					pstFd.Add(ghnts);
   					psttrn.Add(cl_ntrn);
   					anHts++;
   				}
   				ghnts++;
   			}
   			
   			// Tries empty slots in random order and moves the first tile whose name holds that
   			// slot's letter into it. The "-" prefix marks the tile as placed, and its collider is
   			// turned off.
   			for(int i = 0; i <anHts; i++)
   			{
				ghnts = 0;
   				indx = Random.Range(0,pstFd.Count);
   				thstr = chkWord.Substring(pstFd[indx],1);
   					
   					 foreach (Transform NT in HldApNTch.transform)
   					 {
			    
			    		if(NT.name.Contains(thstr))
			    		{ 
			    			NT.name = "-"+NT.name;
			        		
			        		NT.position = psttrn[indx].position;
							NT.parent = psttrn[indx];
							
							NT.collider2D.enabled = false;	 
			
							psttrn[indx].gameObject.renderer.enabled = false;
							
							ghnts = -1;
							break;
						}
			    	} 
			    	
			    // The slot is dropped from the candidates whether or not a tile matched it.
			    pstFd.RemoveAt(indx);
			    psttrn.RemoveAt(indx);
			    
			    // Stops after the first success, so each call reveals at most one letter and
			    // charges only when a tile was moved.
			    if(ghnts == -1)
			   {
			   		LettersScript.letter_inst.ChckCrcAns();
			   		SoundsHelper.snd_ins.MakeRevealSound();
			   		CoinsScript.coins_inst.chngCoinsNum(35,-1);
			   		Analytics.analy_inst.SndAnalytics(0,1,"Hints",2);
    				
					break;			   
			   }
   			 	}
   			
   		}
   		else if(numChs == 2 && crAvCns >= 10)
   		{
   			// The cost is 10. When a letter is removed, chkNm steps back so the next letter, now
   			// shifted into that index, is checked. For "XQZW" with every letter matching, X, Q and
   			// Z are removed, leaving "W", and the three-removal limit ends the loop.
   			indx = MreChr.Length;
   			
   			int rptLm = 0;
   			int chkNm = 0;
   			for(int i = 0; i < indx; i++)
   			{
   				thstr = MreChr.Substring(chkNm,1);
   				
   				
    				 foreach (Transform NT in HldApNTch.transform)
   					 {
			    
			    		if(NT.name.Contains(thstr))
			    		{ 
			    			ghnts = -1;
							rptLm++;
			
							Destroy(NT.gameObject);
							MreChr = MreChr.Remove(chkNm,1);
							chkNm--;
							break;
						}
			    	} 
			    chkNm++;
			    if(rptLm >= 3)
   					break;
   			}
   			
   			// Charges only when at least one tile was destroyed, and hands the shortened spare
   			// letters back.
   			if(ghnts == -1)
			   {
			   		LettersScript.letter_inst.chngMreChr(MreChr);
			   		
			   		CoinsScript.coins_inst.chngCoinsNum(10,-1);
			   		
			   		
			   		SoundsHelper.snd_ins.MakeRemoveSound();
			   		Analytics.analy_inst.SndAnalytics(0,1,"Hints",1);
			   } 
   			
   		}
   		else if(numChs == 3 && crAvCns >= 150)
   		{
   			ShowHnts = 0;
   			CorrectPop.Crct_inst.ShowCrctSC(1);
   			CoinsScript.coins_inst.chngCoinsNum(150,-1);
   			LettersScript.letter_inst.advcInGme();
   			SoundsHelper.snd_ins.MakeCrctSound();
            ShowHnts = 0;
   			Analytics.analy_inst.SndAnalytics(0,1,"Hints",3);
            AlterBG.AltrBg_inst.DstryAdBnr();
             
   		}
        
   		else if(numChs == 1 || numChs == 2 || numChs == 3)
   		{
            ShowHnts = 0;
   			CoinsScript.coins_inst.ShowCoinsPP(1);
   		}
   		else if(numChs == 4)
   		{
   			ShowShad();
   			string img = CorrectPop.Crct_inst.GetFbImg();
   			fbFuns.fbFuns_inst.fbchkOP(1,img);
   		}
   }
   
   /// <summary>
   /// Must run before any hint is chosen, because ChsHints reads CrctAns and MreChr.
   /// </summary>
   public void ShowHntPP(int numTochn, string cAns, string Mchr)
   {
   			CrctAns = cAns;
	   		MreChr = Mchr;
	   		anmPP = -Screen.height;
	   		ShowHnts = numTochn;
	   		Debug.Log(ShowHnts.ToString()+" "+MreChr+" "+CrctAns);
	   		SoundsHelper.snd_ins.MakepopupSound();   
   }
  
  /// <summary>
  /// Returns the popup state, so callers can tell whether it is showing.
  /// </summary>
  public int chkppdisp()
  {
  		return ShowHnts;
  }
  
  public void ShowShad()
   {
   		tmLft = Time.realtimeSinceStartup;
		dlIndx = 1;   	
   }
   /// <summary>
   /// Multiplies a 320x480 reference size by a screen ratio.
   /// </summary>
   private float convScale(float numcl,float scl)
	{
		numcl = numcl * scl;

		return numcl;
	
	}     
} 
