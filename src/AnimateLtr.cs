/*
 * Grows a letter from scale 0.4 up to the world scale of letterHld's first child.
 */
using UnityEngine;

public class AnimateLtr : MonoBehaviour {
	
	private int updtIndx = 0;
	private float LtrSclX = 0.4f;
	private float LtrSclY = 0.4f;
	
	private Vector3 RealScl = new Vector3(0.0f,0.0f,0.0f);
	
	// Use this for initialization
	void Start () {
		GameObject ansbtn = GameObject.Find("2 - Foreground/letterHld");
		RealScl = ansbtn.transform.GetChild(0).lossyScale;
		this.transform.localScale = new Vector3(LtrSclX,LtrSclY,RealScl.z);
	}
	
	void Update() {
		if (updtIndx == 0) {
			// Each axis gains 0.01 per frame, so a target of 0.9 takes about 50 frames; the final
			// snap removes any overshoot.
			if ((LtrSclX < RealScl.x)||(LtrSclY < RealScl.y)) {
				if (LtrSclX < RealScl.x) {
					LtrSclX += 0.01f;
				}
				
				if (LtrSclY < RealScl.y) {
					LtrSclY += 0.01f;
				}
				this.transform.localScale = new Vector3(LtrSclX,LtrSclY,this.transform.localScale.z);
			}
			else {
				updtIndx = 1;
				this.transform.localScale = RealScl;
			}
		}
	}
}
