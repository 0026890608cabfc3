/*
 * Receives rule-screen button presses, plays a click sound and forwards each press to RuleMain's
 * stroke guide or its return-home flow.
 */
using UnityEngine;

public class btnRule : MonoBehaviour
{
    private GameController gc;
    private RuleMain rMain;

    // Start is called before the first frame update
    void Start()
    {
        // These are assigned in Start, so the handlers work only after Start has run, and the
        // controller must be on an object named GMC.
        gc = GameObject.Find("GMC").GetComponent<GameController>();
        rMain = GetComponent<RuleMain>();
    }

    public void GengaBtn(int idx)
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.SE_GUI.DecisionSub);
        rMain.r2.GengaProc(idx);
    }

    public void TopBtn()
    {
        gc.sp.PlayEffect_Gui("gui", CommDef.SE_GUI.DecisionSub);
        rMain.ReturnTop();
    }    
}
