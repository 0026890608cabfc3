/*
 * Routes game events and input to the rule page, the flag effects and the scope controller. SetUp
 * wires the shared GameController and the rule and kana components, and OnTehataEnd is called when
 * an animator state exits. The BadW flag is set on each game start. It silences flag effects and
 * lets mouse presses, drags and releases move the scope.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class procMain
{
	private GameController gc;
	public RuleMain rm;//for kugiri
	public kanaProc kp;//かなProc
	private bool mode_BadW = false;//スコープで隠しちゃうやつ

	/// <summary>
	/// Must run before any other method, since it fills gc, rm and kp from the scene objects named
	/// Rule and Kana.
	/// </summary>
	public void SetUp(GameController GC)
	{
		gc = GC; rm = GameObject.Find("Rule").GetComponent<RuleMain>(); kp=GameObject.Find("Kana").GetComponent<kanaProc>();
		rm.SetUp(gc); kp.SetUp(gc);
	}
	public void Init()
	{
		gc.mdlAll.mdlInit(); rm.Init();
	}
	
	public void EveryProc()
	{
		gc.mdlAll.EveryProc(); //mods
	}





	public void Start_Game(int mode, int mode2 = -1)
	{
		mode_BadW = mode==CommDef.Gm.BadW; 
		DOVirtual.DelayedCall(0.5f, () => {
		});
	}

	public void Start_Rule(int idx)
	{
		mode_BadW = false; 

		DOVirtual.DelayedCall(0.5f, () => {
			rm.DispProc(idx);
		});
	}

	
	

	public void Kugiri(string para)
	{
		if (!mode_BadW) 
			gc.sp.PlayEffect_Eff("hata",CommDef.hataEff.Basa);
		// Effects play in any state, but rule generation only runs on the rule page (state Rule).
		if (gc.GetGameState()==(int)GameController.State.Rule)
			rm.r3.GenProc(para);
	}
	
	public void OnTehataEnd(int mdlNo)
	{
		if (!mode_BadW) 
			gc.sp.PlayEffect_Eff("hata",CommDef.hataEff.Sa);
		if (gc.GetGameState()==(int)GameController.State.Rule)
			DOVirtual.DelayedCall(0.5f,()=>
			{
				rm.r3.TehataEndProc();
			});
		
	}
	
	public void CleanUpProc(){
		// This reads the previous state, not the current one. Rules close only if the rule page was
		// shown before cleanup.
		if (gc.GetGameStateMae()==(int)GameController.State.Rule){ 
			rm.CloseProc();
		}  
	}
	
	
	public void OnSpaceKeyPress()
	{
		if (gc.ChkGameEnd()) return;
	}
	
	public void OnLeftBtnPress()
	{
		if (gc.ChkGameEnd()) return;

		if (gc.GetGameState() == (int)GameController.State.Pause)
		{
			// While paused, a click only resumes the game and never starts a scope drag.
			ResumeByClick();
			return;
		}
		
		if (mode_BadW) gc.scc.ScopeDrag_Start();
	}
		
	public void OnDragProc(Vector2 vec2)
	{
		if (!mode_BadW) return;
		gc.scc.ScopeDraging(vec2);
	}

	public void OnLeftBtnRelease()
	{
		if (!mode_BadW) return;
		gc.scc.ScopeDrag_End();
	}

	private void ResumeByClick()
	{
		var mouse = UnityEngine.InputSystem.Mouse.current;
		if (mouse == null) return;

		if (!gc.uty.IsPointerOverUIObject(mouse.position.ReadValue(), "Ctrl"))
		{
			gc.GameResume();
		}
	}
}
