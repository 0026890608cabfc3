/*
 * Central hub for the game: Awake creates or looks up the helpers and scene controllers, then Init
 * hands this instance to each one's setup, so they can reach one another through its public
 * fields. It also owns the game state, the previous state kept for resuming, a mode value and an
 * end flag. Screen changes set the state first and then call Change_UI, so DispChange shows the UI
 * for the new state. Each frame, Update runs procMain's per-frame work and then the camera's
 * auto-roll. GamePause saves the current state into gmState_Mae, and GameResume restores it.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Game states; the values are CommDef.Gstat's, which DispChange and menuCtrl compare with.
    /// </summary>
    public enum State
    {
        Home     = CommDef.Gstat.Home,
        GamePlay = CommDef.Gstat.Play,
        Rule     = CommDef.Gstat.Rule,
        Jisseki  = CommDef.Gstat.Jsk,
        Pause    = CommDef.Gstat.Pause,
    }

    [NonSerialized] public GUI_Cm guicm;
    [NonSerialized] public procUty uty;
    [NonSerialized] public procTween tw;
    [NonSerialized] public SoundPlay sp;
    [NonSerialized] public SaveManager1 sv1;
    [NonSerialized] public svmJsk svJ;
    [NonSerialized] public mdlAll mdlAll;
    [NonSerialized] public homeCtrl home;
    [NonSerialized] public DispChange dc;
    [NonSerialized] public procMain main;
    [NonSerialized] public menuCtrl menu;
    [NonSerialized] public KanaRead kr;
    [NonSerialized] public Jisseki jsk;
    [NonSerialized] public CamRotate cr;
    [NonSerialized] public ScopeCtrl scc;
    [NonSerialized] public Fukidasi fk;
    
    /// <summary>
    /// gmState holds a State value as an int; gmState_Mae is the state to return to after Pause,
    /// and RuleMain.ReturnTop also writes it.
    /// </summary>
    private int gmState;
    private int gmState_Mae;
    private bool gameEndFlg;
    private int gmMode;

    void Awake()
    {
        guicm = GetComponent<GUI_Cm>();
        uty = new procUty();
        tw = new procTween();
        sp = new SoundPlay(this);
        sv1 = new SaveManager1();
        svJ = new svmJsk();
        // GameObject.Find looks objects up by scene name; if a name is missing, Find returns null
        // and GetComponent throws here, so these names must match the scene.
        mdlAll = GameObject.Find("mdlAll").GetComponent<mdlAll>();
        home = GameObject.Find("Ctrls").GetComponent<homeCtrl>();
        dc = GetComponent<DispChange>();
        main = new procMain();
        // Get_Object with no parent does the same GameObject.Find lookup by name.
        menu = uty.Get_Object("pnlMenu").GetComponent<menuCtrl>();
        kr = new KanaRead();
        jsk = GameObject.Find("Jisseki").GetComponent<Jisseki>();
        cr = GameObject.Find("CamRot").GetComponent<CamRotate>();
        scc = GameObject.Find("Scope").GetComponent<ScopeCtrl>();
        fk = GameObject.Find("Fukidasi").GetComponent<Fukidasi>();

        // Init runs only after every field above is assigned, so each SetUp can reach the other
        // controllers through this instance.
        Init();
    }
    

    void Init()
    {
        this.mdlAll.SetUp(this);
        home.Init(this);
        dc.Init(this);
        main.SetUp(this);
        menu.Init(this);
        kr.SetUp(this);
        jsk.Init(this);
        cr.SetUp(this);
        scc.SetUp(this);
        fk.SetUp(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after the Awake calls of objects active at load, so the home screen is built
        // on fully set-up controllers.
        HomeDispMain(true);
    }
    

    // Update is called once per frame
    void Update()
    {
        // Per-frame game logic runs first, then the camera's automatic rotation.
        main.EveryProc();

        cr.CameraAutoRoll();
    }

    public void SetGameState(int state)
    {
        gmState = state;
    }

    public int GetGameState()
    {
        return gmState;
    }

    public void SetGameStateMae(int state)
    {
        gmState_Mae = state;
    }

    public int GetGameStateMae()
    {
        return gmState_Mae;
    }

    public void SetGameMode(int mode)
    {
        gmMode = mode;
    }

    public int GetGameMode()
    {
        return gmMode;
    }

    public void SetGameEnd(bool flg)
    {
        gameEndFlg = flg;
    }

    public bool ChkGameEnd()
    {
        return gameEndFlg;
    }

    public void MenuBtn()
    {
        // The press is ignored while already paused; otherwise a second press would copy Pause
        // into gmState_Mae, and resuming would return to Pause.
        if (GetGameState().Equals((int)GameController.State.Pause)) return;
        sp.PlayEffect_Gui("gui", CommDef.SE_GUI.DecisionSub);
        GamePause();
    }

    public void HomeDisp()
    {
        // After a 0.5 s DOTween delay, the home screen is rebuilt and then the pause menu is
        // hidden.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            uty.Scene_Anten(0.5f, 0f, 2f);
            HomeDispMain(true);
            menu.HideMenu();
        });
    }

    /// <summary>
    /// The previous screen is cleaned up before the state changes, so Change_UI already sees Home.
    /// defDisp is passed on to homeCtrl.DispHome; it is true from Start and HomeDisp and false from
    /// RuleMain.ReturnTop.
    /// </summary>
    public void HomeDispMain(bool defDisp)
    {
        main.CleanUpProc();
        SetGameState((int)State.Home);
        Change_UI();
        main.Init();
        home.DispHome(defDisp);
    }

    public void Change_UI()
    {
        dc.Chg_UI();
    }

    public void GamePause()
    {
        // The current state is saved before it is overwritten, so GameResume can restore it;
        // MenuBtn's guard keeps Pause itself from being saved.
        gmState_Mae = gmState;
        gmState = (int)GameController.State.Pause;
        menu.DispMenu();
        sp.PlayEffect_Gui("gui", CommDef.SE_GUI.Pause);
    }

    public void GameRestart()
    {
        // BGM stops at once; the menu closes only after 0.5 s.
        sp.Snd.StopSound(CommDef.AKbn.BGM);
        DOVirtual.DelayedCall(0.5f, () =>
        {
            uty.Scene_Anten(0.5f, 0f, 2f);
            menu.HideMenu();
        });
    }

    public void GameResume()
    {
        // This assumes GamePause ran first; otherwise gmState_Mae holds whatever was last stored,
        // for example Rule from RuleMain.ReturnTop.
        gmState = gmState_Mae;
        Change_UI();
        menu.HideMenu();
    }

    public void JskBtn()
    {
        sp.PlayEffect_Gui("gui", CommDef.SE_GUI.CommonEx);
        // The sound plays at once; the state change, UI refresh and record screen setup wait 0.5
        // s.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            SetGameState((int)State.Jisseki);
            Change_UI();
            jsk.DispInit();

        });
        
    }


}
