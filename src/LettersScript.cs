/*
 * Builds the letter board for one puzzle and moves tapped letters between a tray and the answer
 * slots. Start takes the answer letters from the seventh character of each TopPic name, adds
 * random filler letters, shuffles all 18 and places them on the tray positions, except positions 9
 * and 19, which get the hint and share buttons. Each tap either fills the first free answer slot
 * or sends a placed letter back to its tray position. ChckCrcAns compares the filled slots with
 * the answer after every placement, and a correct answer pays coins, advances the saved level and
 * locks the board.
 */
using System.Collections.Generic;
using UnityEngine;

public class LettersScript : MonoBehaviour {

	public static LettersScript letter_inst;
	
	/// <summary>
	/// Holds the answer pieces first and the random fillers after them until the shuffle; TopPic
	/// must not be longer than 18.
	/// </summary>
	GameObject[] LetterHold = new GameObject[SIZEARR];
	const int SIZEARR = 18;
	
	public GameObject[] TopPic;
	public GameObject[] RndLetter;
	public GameObject LtremptyPrf;

	public GameObject fbPrf;
	public GameObject hintPrf;

	
	List<int> LtrNums = new List<int>();
	
	int arrIndx;
	string LtrName = string.Empty;
	string crctAns = string.Empty;
	/// <summary>
	/// Copy of the answer that is passed to the hint popup.
	/// </summary>
	string tCrctAn = string.Empty;

	/// <summary>
	/// Filler letters, one per extra piece, passed to the hint popup and replaceable through
	/// chngMreChr.
	/// </summary>
	private string moreCrcht = string.Empty;

	int fillInd;
	int chkdisp;
	int chkdispcns;

	private int chktutSh;
	/// <summary>
	/// Set to 1 once the puzzle is solved, which blocks the hint and share buttons from then on.
	/// </summary>
	private int allwShowPps;
	
	void Awake() {
		
		if (letter_inst != null){
			Debug.LogError("Multiple instances of LettersScript!");
		}
		letter_inst = this;
		
	}
	
	// Use this for initialization
	void Start () {
		
		TopPic.CopyTo(LetterHold,0);
		
		fillInd = TopPic.Length;

		for (int a =0 ; a < fillInd; a++){
			
			LtrName = LetterHold[a].name;
			// Name character 6 is the piece's letter; a name whose seventh character is A adds A
			// to the answer.
			crctAns = crctAns + LtrName.Substring(6,1);
			
		}

		tCrctAn = crctAns;
		
		for (int b = fillInd; b < SIZEARR; b++){
			
			LetterHold[b] = RndLetter[Random.Range(0,RndLetter.Length)];
			
			LtrName = LetterHold[b].name;

			moreCrcht = moreCrcht + LtrName.Substring(6,1);

		}
				
		ShuffleArray<GameObject>(LetterHold);	
				
		GameObject letters_ = GameObject.Find("2 - Foreground/letterHld");
		GameObject ltrP;
		
		int lttindx = 0;
		int iind = 0;
		
		SoundsHelper.snd_ins.MakeBeginLtr();
		
		// lttindx counts every tray child, while iind counts only letters; with 20 children, the
		// 18 letters and the two buttons fill every slot.
		foreach (Transform letterst_ in letters_.transform){
			
			if (lttindx != 9 && lttindx != 19){
				
				GameObject ltt_ = Instantiate(LetterHold[iind],letterst_.position,letterst_.rotation) as GameObject;
				LtrName = ltt_.transform.name;
				// Renames each piece to its letter plus its tray slot, so A at slot 12 becomes
				// A12; checkTouch later reads the slot back from this name.
				LtrName = LtrName.Substring(6,1) + lttindx.ToString();
				
				ltt_.transform.name = LtrName;
				
				ltt_.transform.localScale = letterst_.lossyScale;
				
				ltt_.transform.position = letterst_.position;
				ltt_.transform.parent = GameObject.Find("2 - Foreground/ltrPreHlds").transform;
				
				iind++;
				
			} else {
				
				if (lttindx == 9){
					
					ltrP = Instantiate(hintPrf,letterst_.position,letterst_.rotation) as GameObject;
					ltrP.transform.localScale = letterst_.lossyScale;

				} else {
					
					ltrP = Instantiate(fbPrf,letterst_.position,letterst_.rotation) as GameObject;
					ltrP.transform.localScale = letterst_.lossyScale;
	
				}

			}
				
			lttindx++;
			
		}
		
	}
		
	// Update is called once per frame
	void Update () {
		
		// Touch takes priority: the mouse is checked only when no finger is down, and only the
		// start of the first touch counts.
		if (Input.touchCount > 0) {
			
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				
				checkTouch(Input.GetTouch(0).position);
		
			}
			
		} else if (Input.GetMouseButtonDown(0)) {			
			
			checkTouch(Input.mousePosition);
			
		}
		
		
		// GetKey is true on every frame the key is held, so this load call repeats until the scene
		// changes.
		if (Input.GetKey("escape")) {
			Application.LoadLevel(1);
		}
		
	}
	
	void checkTouch(Vector3 pos) {
		
		GameObject ltrPrnt = null;
		
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D hit = Physics2D.OverlapPoint (touchPos);
		
		if (hit) {
			
			// Taps are ignored while the hint popup, the coin popup or, on scene 2, the tutorial
			// is showing; on other scenes chktutSh keeps its last value, which is 0 unless it was
			// set earlier.
			chkdisp = hintPop.hint_inst.chkppdisp();
			chkdispcns = CoinsScript.coins_inst.chkppdisp();

			int lvlnums = Application.loadedLevel;
			if (lvlnums == 2){
				chktutSh = TutorialScript.tut_inst.ChkTutShw();
			}
			
			if (chkdisp == 0 && chkdispcns == 0 && chktutSh == 0){
				
				string hitName = hit.transform.name;
								
				if (hitName.IndexOf("fb") == -1 && hitName.IndexOf("hint") == -1 ){
					
					GameObject hld = GameObject.Find("1 - Middleground/emptyHld");
					int mvBack = 0;
					int bckIndx = 0;
					
					// A leading "-" marks a piece already in an answer slot; dropping two
					// characters from "-A12" leaves "12", the tray slot to return to.
					if (hitName.Substring(0,1) == "-"){
						hld = GameObject.Find("2 - Foreground/letterHld");
						ltrPrnt = GameObject.Find("2 - Foreground/ltrPreHlds");
						mvBack = 1;
						
						hitName = hitName.Substring(2,hitName.Length - 2);
						bckIndx = int.Parse(hitName);
					}
					
					int psL = 0;
					
				
					foreach (Transform emptyposs_ in hld.transform){
						
						if (mvBack == 0){
						
							// An enabled slot renderer means the slot is free; it is hidden once
							// filled and shown again when its piece goes back.
							if (emptyposs_.gameObject.renderer.enabled) {
								
								hit.transform.name = "-" + hit.transform.name;
					
								hit.transform.position = emptyposs_.position;				
								hit.transform.parent = emptyposs_;
								
								emptyposs_.renderer.enabled = false;
								
								ChckCrcAns();
								
								SoundsHelper.snd_ins.MakeClckLtr();
								
								break;
								
							}
					
						} else {
							
							// psL counts tray children the same way Start counted them, buttons
							// included, so it reaches the piece's original slot.
							if (psL == bckIndx){
								
								hitName = hit.transform.name;
								hit.transform.name = hitName.Substring(1,hitName.Length - 1);
								
								hit.transform.parent.renderer.enabled = true;
								hit.transform.parent = ltrPrnt.transform;
								
								hit.transform.position = emptyposs_.position;	
								
								SoundsHelper.snd_ins.MakeClckLtr();
								
								break;
								
							}
							
							psL++;
							
						}
						
					}
					
				} else if (hitName.IndexOf("hint") > -1 && allwShowPps == 0) {
				
					hintPop.hint_inst.ShowHntPP(1,tCrctAn,moreCrcht);
				
				} else if (hitName.IndexOf("fb") > -1 && allwShowPps == 0) {

					hintPop.hint_inst.ShowShad();

					string imgpng = CorrectPop.Crct_inst.GetFbImg();

					fbFuns.fbFuns_inst.fbchkOP(1,imgpng);

				}
				
			}
			
		}
		
	}
	
	public void ChckCrcAns() {
		
		string PlAns = string.Empty;
		
		GameObject hld = GameObject.Find("1 - Middleground/emptyHld");
		
		foreach (Transform emptyposs_ in hld.transform){
			
			if (emptyposs_.gameObject.renderer.enabled == false && emptyposs_.childCount > 0){
				// Character 1 skips the "-" prefix, so "-A12" adds A; the slots are read in child
				// order.
				PlAns = PlAns + emptyposs_.GetChild(0).name.Substring(1,1);
			}
			
		}
		
		if (crctAns == PlAns){
			
			CoinsScript.coins_inst.chngCoinsNum(2,1);

			AlterBG.AltrBg_inst.SetAlterBG(0.5f,1,2,2);
			SoundsHelper.snd_ins.MakeCrctSound();
			
			advcInGme();
			
			CorrectPop.Crct_inst.ShwCrctAdmb();
			
			hintPop.hint_inst.ShowHntPP(0,tCrctAn,moreCrcht);
			
			dsblMveCrct();
						
		} else {
			
			// A wrong answer is signalled only when every slot is filled, so partial answers make
			// no sound.
			if (crctAns.Length == PlAns.Length){
				
				AlterBG.AltrBg_inst.SetAlterBG(0.5f,1,2,1);
				SoundsHelper.snd_ins.MakeWrngSound();
				
			}
			
		}
		
	}
	
	void dsblMveCrct(){
		
		allwShowPps = 1;
		
		TopStyleScript.topmenu_inst.chkGmeCrct(1);

		GameObject hld = GameObject.Find("1 - Middleground/emptyHld");
		foreach (Transform emptyposs_ in hld.transform){

			if (emptyposs_.gameObject.renderer.enabled == false && emptyposs_.childCount > 0){

				// Turning off the colliders stops solved pieces from being tapped back out.
				emptyposs_.GetChild(0).gameObject.collider2D.enabled = false;

			}

		}

	}
	
	public void advcInGme(){
		
		// The saved level starts at 1 if the key is missing and is raised by one for each solve.
		int rhtLvl = getSvdData("lvlNum",1);
		
		setSVDa("lvlNum",rhtLvl+1);
		
	}
	
	public void chngMreChr(string newMreCh){
		
		moreCrcht = newMreCh;
		
	}

	/// <summary>
	/// Fisher–Yates shuffle: the int form of Random.Range excludes its upper bound, so r lies in
	/// 0..i; arrays of 0 or 1 items stay unchanged.
	/// </summary>
	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = Random.Range(0, i+1);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
	
	/// <summary>
	/// Saves the default when the key is missing, then reads the stored value.
	/// </summary>
	int getSvdData(string svName, int svVal){
		
		int vl = 0;
		
		if (!PlayerPrefs.HasKey(svName)){
			
			PlayerPrefs.SetInt(svName, svVal);
			
		}
		
		vl = PlayerPrefs.GetInt(svName);
		
		return vl;
		
	}
	
	int setSVDa(string svName, int svVal){
		PlayerPrefs.SetInt(svName, svVal);
		return svVal;
	}

}
