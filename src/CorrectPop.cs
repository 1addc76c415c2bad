/*
 * Draws a result popup that slides in from the right edge, showing "CORRECT!", a "+2" reward line
 * with an icon, a fact texture and two caption strings. Its button loads the next scene by build
 * index. Separately, it decides from the level number (read from TopStyleScript in Start) and a
 * saved flag whether to ask AdMobShScript to load an ad.
 */
using UnityEngine;


public class CorrectPop : MonoBehaviour {

	/// <summary>
	/// Set in Awake; a duplicate logs an error and replaces it.
	/// </summary>
	public static CorrectPop Crct_inst;
	public GUISkin CorrectSkin;
	
	public int FactPad;
	
	public string fbImg;
	
	
	/// <summary>
	/// Drawn as two text lines under the fact texture.
	/// </summary>
	public string FrstPic;
	public string ScndPic;
	
	public Texture2D FactTexture;
	
	private int ShowCrct;
	private int anmPP;

	private int ShwAdNot;
	/// <summary>
	/// Stays 1 until Start reads the level number; ShwAdOrN uses it.
	/// </summary>
	private int lvlVal = 1;
	
	private int ShrAnIndx;
	private int dlIndx;
	
	private float tmLft;

	
	void Awake () 
	{
		if (Crct_inst != null) 
		{
			Debug.LogError ("Multiple instances of CorrectPop!");
		}
		Crct_inst = this;
	}
	
	void Start () 
	{
		lvlVal = TopStyleScript.topmenu_inst.GetLvlNum();
				
	}
	
	
	void Update ()
	{

	}
	
	void OnGUI() 
	{
				GUI.depth = 1;
				if (ShowCrct == 1)
				{
	
						float scrW = Screen.width;
						float scrH = Screen.height;
						
						float scrWNrm = 320f;
						float scrHNrm = 480f;
						
						float scaleW = scrW/scrWNrm;
						float scaleH = scrH/scrHNrm;
						
						float ptrHead = 0;
						float ptrWdth = 0;
						float ptrPosy = 0;
						
						float nrmDistShwn = convScale(210,scaleH);
						
						// anmPP starts at Screen.width (ShowCrctSC) and drops 30 per OnGUI call,
						// clamped at 0, moving the whole group in from the right.
						if (anmPP > 0) 
							{
								anmPP = anmPP - 30;		
							} 
						else 
							{
								anmPP = 0;			
							}
						
						GUI.BeginGroup (new Rect (anmPP, 0, scrW, scrH));
						GUI.Box (new Rect (0, 0, scrW, scrH), string.Empty,CorrectSkin.customStyles[1]);
						
						GUI.Box (new Rect (0, 0,scrW, nrmDistShwn), string.Empty,CorrectSkin.customStyles[1]);
						
						int fntSz = (int)convScale(53,scaleW);
						CorrectSkin.customStyles[2].fontSize = fntSz;
						
						ptrWdth = convScale(225,scaleW);
						ptrHead = convScale(60,scaleH);
						ptrPosy = convScale(15,scaleH);
			
						GUI.Label(new Rect((scrW - ptrWdth)/2,ptrPosy,ptrWdth,ptrHead),"CORRECT!",CorrectSkin.customStyles[2]);
						
						fntSz = (int)convScale(20,scaleW);
						CorrectSkin.customStyles[3].fontSize = fntSz;
						
						ptrWdth = convScale(120,scaleW);
						ptrHead = convScale(13,scaleH);
						ptrPosy = ptrPosy + convScale(60,scaleH);
			
						GUI.Label(new Rect((scrW - ptrWdth)/2,ptrPosy,ptrWdth,ptrHead),"You've earned",CorrectSkin.customStyles[3]);

						fntSz = (int)convScale(30,scaleW);
						CorrectSkin.customStyles[3].fontSize = fntSz;
						
						ptrWdth = convScale(70,scaleW);
						ptrPosy = ptrPosy + convScale(31,scaleH);
						
						float fntPos = convScale(20,scaleW);
						
						// The "+2" text shifts left by fntPos and the icon right by the same
						// amount, so the pair stays centered.
						GUI.Label(new Rect((scrW - ptrWdth)/2 - fntPos,ptrPosy,ptrWdth,convScale(20,scaleH)),"+2",CorrectSkin.customStyles[3]);
						
						ptrHead = convScale(30,scaleH);
						ptrWdth = convScale(27,scaleH);
						ptrPosy = ptrPosy - convScale(11.5f,scaleH);
						
						GUI.Label (new Rect ((scrW - ptrWdth)/2 + fntPos,ptrPosy,ptrWdth,ptrHead), string.Empty, CorrectSkin.customStyles[4]);
						
						ptrWdth = convScale(180,scaleW);
						ptrPosy = ptrPosy + convScale(55,scaleH);
						// The texture is fitted into a square ptrWdth on each side, keeping its
						// aspect ratio.
						GUI.DrawTexture(new Rect((scrW - ptrWdth)/2,ptrPosy,ptrWdth,ptrWdth),FactTexture,ScaleMode.ScaleToFit, true, 0.0f);
				
						fntSz = (int)convScale (30,scaleW);
						CorrectSkin.customStyles[9].fontSize = fntSz;
						
						ptrWdth = convScale(120,scaleW);
						ptrHead = convScale(13,scaleH);
						ptrPosy = ptrPosy + convScale(192,scaleH);
			
						GUI.Label(new Rect((scrW - ptrWdth)/2,ptrPosy,ptrWdth,ptrHead),FrstPic,CorrectSkin.customStyles[9]);
						
						ptrPosy = ptrPosy + convScale(27,scaleH);
			
						GUI.Label(new Rect((scrW - ptrWdth)/2,ptrPosy,ptrWdth,ptrHead),ScndPic,CorrectSkin.customStyles[9]);
						
						ptrPosy = ptrPosy + convScale(48,scaleH);
						
						ptrWdth = convScale(132,scaleW);
						ptrHead = convScale(37,scaleW);
						
						if (GUI.Button (new Rect ((scrW - ptrWdth)/2,ptrPosy,ptrWdth,ptrHead), string.Empty,CorrectSkin.customStyles[8]))
						{
									// Loads the scene after the current one in build order.
									int levelnum = Application.loadedLevel + 1;
									Application.LoadLevel(levelnum);
						}

						GUI.EndGroup ();
						
				}
	}
	
	private float convScale(float numcl,float scl)
	{
		numcl = numcl*scl;
		return numcl;
	}
	
	public void ShowCrctSC(int numTochn)
	{
			anmPP = Screen.width;
			ShowCrct = numTochn;
	}
	public string GetFbImg()
	{
			return fbImg;
	}

	/// <summary>
	/// An ad is loaded only when ShwAdOrN returns 0.
	/// </summary>
	public void ShwCrctAdmb()
	{
		ShwAdNot = ShwAdOrN(lvlVal);

		if(ShwAdNot == 0)
		{
			AdMobShScript.admobad_inst.loadAdMobAd();
		}
	}
	/// <summary>
	/// Below level 25, % 3 gives 0 on every third level (3, 6, 9). From 25 to 98, % 2 gives 0 on
	/// even levels. From 99 up the result stays 0. A saved "adMobShw" of 1 forces 1, so no ad
	/// loads. Example: level 7 gives 1 (no ad), level 30 gives 0 (load).
	/// </summary>
	private int ShwAdOrN(int tLvlNum)
	{
		int tshAd = 0;
		if (tLvlNum < 25) 
		{
			tshAd = tLvlNum % 3;
		}
		else if (tLvlNum < 99) 
		{
			tshAd = tLvlNum % 2;
		}

		
		int adFlg = getSvdData("adMobShw",0);
		if (adFlg == 1) 
		{
				tshAd = adFlg;
		}
		return tshAd;
	}
	
	/// <summary>
	/// Seeds the default only when the key is absent, then returns the stored value.
	/// </summary>
	private int getSvdData(string svName,int svVal)
	{
		int rtVal = 0;
		if (!PlayerPrefs.HasKey(svName)) 
		{
			PlayerPrefs.SetInt(svName,svVal);
		}
		
		rtVal = PlayerPrefs.GetInt(svName);
		
		return rtVal;
		
	}
	
	private int setSVDa(string svName,int svVal)
	{
			PlayerPrefs.SetInt(svName,svVal);
			return svVal;
	}
}
