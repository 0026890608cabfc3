/*
 * Drives the whole player through its screens with the click, enter, exit, slide, press, release
 * and wait commands that a person's input would give. It then checks which objects are shown, the
 * sprites, texts, transforms and blend shapes they end up with, and what the sound control
 * printed. Each test starts from the fresh scene and private save folder that Play sets up, and a
 * save written before Start() is what that start loads. Waits add up, so each assertion checks the
 * state at the sum of the waits before it. Printed() is called first to drop earlier output before
 * a sound check.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, typed into the player as a person would.</summary>
public class JobTests : Play
{
    /// <summary>
    /// Finds a named object's child by a transform path. The record meters share child names such
    /// as txtPer, so only the parent's name tells them apart.
    /// </summary>
    static Transform Child(string parent, string path) => GameObject.Find(parent).transform.Find(path);
    /// <summary>
    /// Reaches the character's body through mdl1's transform, so its activeSelf and
    /// activeInHierarchy can be read directly.
    /// </summary>
    static GameObject Body => GameObject.Find("mdl1").transform.Find("body").gameObject;

    [Fact]
    public void Job1_StartShowsTheHomeScreenWithItsMusicAndTheSavedVolumes()
    {
        // Writes the volumes before Start so that the start reads them: slider steps 3, 5, 7 and 2
        // in the panel's order, with the fourth muted. A step is a tenth of full volume, so bgm
        // gets 0.3, the gui source takes the panel's third value 0.7, the effect source the second
        // value 0.5, and the muted voice gets 0.
        var sv = new SaveManager1();
        sv.Data_Load();
        SaveCtrlDef.VOL_DAT vd = sv.Get_VolDat();
        vd.vol = new[] { 3, 5, 7, 2 };
        vd.mute[3] = true;
        sv.Set_VolDat(vd);
        sv.Data_Save();

        Start();
        Assert.True(Shown("baseTitle") && Shown("bbTop") && Shown("btnJsk") && Shown("btnMenu"));
        Assert.False(Shown("bbRule") || Shown("Rule") || Shown("Jisseki") || Shown("pnlMenu") || Shown("pnlVol"));
        Assert.Equal("00_home", Source(0).clip.name);
        Assert.True(Source(0).isPlaying);
        Assert.Contains("sound bgm: 00_home", Printed());
        // the panel's order is bgm, effect, gui, voice; the sources' is bgm, gui, effect, voice
        Assert.Equal(new[] { 0.3f, 0.7f, 0.5f, 0f }, Enumerable.Range(0, 4).Select(i => (float)Math.Round(Source(i).volume, 3)));
    }

    [Fact]
    public void Job2_HomeNavigationMovesTheTitleAndSwapsTheGroups()
    {
        Start();
        // Drops what the start printed, so the next check sees only the click's sounds.
        Printed();
        // Clicking btnTop0 keeps the home group and plays no gui_07, while btnTop1 and btnTop2
        // below switch groups.
        Do("click btnTop0", "wait 1");
        Assert.True(Shown("bbTop"));
        Assert.DoesNotContain("gui_07", Printed());

        // Pointer enter swaps in the focus sprite, grows the button to 1.1 within 0.2 s and plays
        // gui_06. Exit restores the normal sprite and scale 1.
        Do("enter btnTop1", "wait 0.2");
        Assert.Equal("btn_focus", Get<Image>("btnTop1").sprite.name);
        Assert.Equal(1.1f, Get<Transform>("btnTop1").localScale.x, 3);
        Assert.Contains("sound gui: gui_06", Printed());
        Do("exit btnTop1", "wait 0.2");
        Assert.Equal("btn_normal", Get<Image>("btnTop1").sprite.name);
        Assert.Equal(1f, Get<Transform>("btnTop1").localScale.x, 3);

        // The switch is animated: at 0.2 s the top group is still shown, and only by 1 s has the
        // title slid to (-300, 250) at scale 0.7, with the rule group in place.
        Do("click btnTop2", "wait 0.2");
        Assert.True(Shown("bbTop"));
        Do("wait 0.8");
        Assert.Equal(new Vector2(-300, 250), Get<RectTransform>("baseTitle").anchoredPosition);
        Assert.Equal(0.7f, Get<Transform>("baseTitle").localScale.x, 3);
        Assert.True(Shown("bbRule"));
        Assert.False(Shown("bbTop") || Shown("bbGame"));

        // Returning sends the title back to its home position (0, 50) and swaps the groups back.
        Do("click btnRuleRet", "wait 1");
        Assert.Equal(new Vector2(0, 50), Get<RectTransform>("baseTitle").anchoredPosition);
        Assert.True(Shown("bbTop"));
        Assert.False(Shown("bbRule"));

        Do("click btnTop1", "wait 1");
        Assert.True(Shown("bbGame"));
        Assert.False(Shown("bbTop") || Shown("bbRule"));
        Do("click btnGameRet", "wait 1");
        Assert.True(Shown("bbTop"));
        Assert.False(Shown("bbGame"));
    }

    [Fact]
    public void Job3_RulePageOneShowsTheChosenStroke()
    {
        Start();
        // After 0.6 s the rule page's title is set and Home is gone. page1 then fades in: below
        // half alpha at 1.1 s and fully opaque by 2.6 s, with the mode music playing and the first
        // stroke's frame waku0 shown.
        Do("click btnTop2", "wait 1", "click btnRule1", "wait 0.6");
        Assert.Equal("原画の種類", Get<Text>("txtTitle").text);
        Assert.False(Shown("Home"));
        Do("wait 0.5");
        Assert.InRange(Get<CanvasGroup>("page1").alpha, 0f, 0.5f);
        Do("wait 1.5");
        Assert.Equal(1f, Get<CanvasGroup>("page1").alpha);
        Assert.Equal("01_mode1", Source(0).clip.name);
        Assert.True(Shown("waku0"));

        // Picking stroke 2 moves the frame from waku0 to waku2 and fills in the title, caption and
        // image. The image is entry 14 of the GUI_Gg sprite table under pnlMtn, so a stroke number
        // is not its table index.
        Do("click btnGg2");
        Assert.True(Shown("waku2"));
        Assert.False(Shown("waku0"));
        Assert.Equal("（逆２）", Get<Text>("txtGgTitle").text);
        Assert.StartsWith("タテ線", Get<Text>("txtGgCap").text);
        Assert.Same(gc.main.rm.r3.pnlMtn.GetComponentInChildren<GUI_Gg>().ImgG[14], Get<Image>("imgGg").sprite);
    }

    [Fact]
    public void Job4_TheCharacterSignalsTheChosenKanaStrokeByStroke()
    {
        Start();
        // Rule 4 brings out the character's body at (0, -5, 0), scaled 6, and plays the start_0
        // voice. The kana list only appears after three more seconds.
        Do("click btnTop2", "wait 1", "click btnRule4", "wait 1");
        Assert.True(Body.activeInHierarchy);
        Assert.Equal(new Vector3(0, -5, 0), Body.transform.position);
        Assert.Equal(6f, Body.transform.localScale.x);
        Assert.Contains("sound voice: start_0", Printed());
        Assert.False(Shown("kana1"));
        Do("wait 3");
        Assert.True(Shown("kana1"));

        Transform genga = gc.main.rm.r3.pnlMtn.transform.Find("Genga");
        // Each stroke panel pnlGg{i} holds its frame wakuGg{i} and its image imgGg{i}. The image's
        // alpha tells the current stroke from the others.
        GameObject Waku(int i) => genga.Find($"pnlGg{i}").Find($"wakuGg{i}").gameObject;
        float Alpha(int i) => genga.Find($"pnlGg{i}").Find($"imgGg{i}").GetComponent<Image>().color.a;
        var anim = GameObject.Find("mdl1").GetComponent<procAnim>();

        Do("click kana1", "wait 0.3");     // イ: 3-2
        Assert.Equal("イ", Get<Text>("txtSel").text);
        // The chosen kana activates panels 1 and 2 only, so panel 3 stays off. The kana list and
        // the menu button hide while the signal plays.
        Assert.True(genga.Find("pnlGg1").gameObject.activeSelf && genga.Find("pnlGg2").gameObject.activeSelf);
        Assert.False(genga.Find("pnlGg3").gameObject.activeSelf);
        Assert.False(Shown("kana1") || Shown("btnMenu"));
        // Timeline from the click: thtS_01 and Genga by 1.8 s, and state A2 by 2.3 s. By 3.3 s
        // stroke 2 is framed, with stroke 1 dimmed to 0.5. By 5.3 s stroke 1 is framed and fully
        // lit. By 6.8 s come the Start state, thtE_01 and the repeat, return and menu buttons.
        Do("wait 1.5");
        Assert.Contains("sound voice: thtS_01", Printed());
        Assert.True(Shown("Genga"));
        Do("wait 0.5");
        Assert.True(anim.CurrentAnimStateIs("A2"));
        Do("wait 1");
        Assert.True(Waku(2).activeSelf);
        Assert.False(Waku(1).activeSelf);
        Assert.Equal(new[] { 0.5f, 1f }, new[] { Alpha(1), Alpha(2) });
        Do("wait 2");
        Assert.True(Waku(1).activeSelf);
        Assert.False(Waku(2).activeSelf);
        Assert.Equal(1f, Alpha(1));
        Assert.False(Shown("btnRepeat"));
        Do("wait 1.5");
        Assert.True(anim.CurrentAnimStateIs("Start"));
        Assert.Contains("sound voice: thtE_01", Printed());
        Assert.True(Shown("btnRepeat") && Shown("btnReturn") && Shown("btnMenu"));
        Assert.False(Waku(1).activeSelf);

        // A repeat replays the signal without the closing line. Splitting on a name gives one more
        // piece than hits, so over these 7 s hata_01 plays exactly twice and thtE never plays, and
        // btnRepeat then comes back.
        Do("click btnRepeat", "wait 0.5");
        Assert.False(Shown("btnRepeat"));
        Do("wait 6.5");
        string repeat = Printed();
        Assert.Equal(2, repeat.Split("hata_01").Length - 1);
        Assert.DoesNotContain("thtE", repeat);
        Assert.True(Shown("btnRepeat"));

        // Return goes back to the kana list. btnTop leaves the rule screen entirely: it hides the
        // body and reports the kana list as not shown.
        Do("click btnReturn", "wait 0.5");
        Assert.True(Shown("kana1"));
        Assert.False(Shown("txtSel") || Shown("btnRepeat"));

        Do("click btnTop", "wait 1");
        Assert.True(Shown("Home"));
        Assert.False(Shown("Rule") || Shown("kana1") || Body.activeSelf);
        Assert.False(gc.main.kp.Is_KanaListDisp());
    }

    [Fact]
    public void Job5_TheRecordsMetersCountUpToTheSavedBests()
    {
        // Stores bests before Start. Set_JskDat takes the value, then the mode, then the course,
        // so 40 and 100 go to mode 0's courses 0 and 1, and 70 goes to mode 4's course 0.
        var sv = new svmJsk();
        sv.Set_JskDat(40, 0, 0);
        sv.Set_JskDat(100, 0, 1);
        sv.Set_JskDat(70, 4, 0);
        sv.Data_Save();

        Start();
        Do("click btnJsk", "wait 0.6");
        Assert.True(Shown("Jisseki"));
        Assert.False(Shown("Home"));
        // After the count-up, each meter shows its percent as text and as a fillAmount of value /
        // 100, so 40 gives 0.4. Only the 100 shows imgAll, and a course with no record reads 0.
        Do("wait 3");
        Assert.Equal("40", Child("jsk0_0", "txtPer").GetComponent<Text>().text);
        Assert.Equal(0.4f, Child("jsk0_0", "imgOk").GetComponent<Image>().fillAmount, 3);
        Assert.False(Child("jsk0_0", "imgAll").gameObject.activeSelf);
        Assert.Equal("100", Child("jsk0_1", "txtPer").GetComponent<Text>().text);
        Assert.Equal(1f, Child("jsk0_1", "imgOk").GetComponent<Image>().fillAmount, 3);
        Assert.True(Child("jsk0_1", "imgAll").gameObject.activeSelf);
        Assert.Equal("0", Child("jsk0_2", "txtPer").GetComponent<Text>().text);
        // Hits are counted by splitting, where n pieces mean n - 1 hits: other_03 played once and
        // other_02 twice.
        string sounds = Printed();
        Assert.Equal(1, sounds.Split("other_03").Length - 1);
        Assert.Equal(2, sounds.Split("other_02").Length - 1);
        // The selected tab is tinted to a red channel of 0x83, while the unselected tabs keep
        // 0xFF.
        Assert.Equal(0x83 / 255f, Get<Image>("btnJskTab0").color.r, 3);

        // Tab 2 replaces pnlJsk0 and starts with mode 4's courses, so 70 lands on jsk2_0. The tint
        // moves to btnJskTab2.
        Do("click btnJskTab2", "wait 3");
        Assert.False(Shown("pnlJsk0"));
        Assert.Equal(new[] { "70", "0", "0", "0" }, Enumerable.Range(0, 4).Select(i => Child($"jsk2_{i}", "txtPer").GetComponent<Text>().text));
        Assert.Equal(0xFF / 255f, Get<Image>("btnJskTab0").color.r, 3);
        Assert.Equal(0x83 / 255f, Get<Image>("btnJskTab2").color.r, 3);

        Do("click btnJskRet", "wait 0.6");
        Assert.True(Shown("Home"));
        Assert.False(Shown("Jisseki"));
    }

    [Fact]
    public void Job6_ThePauseMenuResumesGoesHomeAndEnds()
    {
        Start();
        Printed();
        Do("click btnMenu");
        // Opening the menu plays gui_01 and pauses the game. From home, the menu has no restart or
        // result buttons.
        Assert.Contains("gui_01", Printed());
        Assert.Equal(CommDef.Gstat.Pause, gc.GetGameState());
        Assert.True(Shown("pnlMenu") && Shown("btnHome") && Shown("btnResume") && Shown("btnVol") && Shown("btnEnd"));
        Assert.False(Shown("Home") || Shown("btnMenu") || Shown("btnRestart") || Shown("btnResult"));
        Do("press 960 540", "release");      // on the menu: no resume
        Assert.Equal(CommDef.Gstat.Pause, gc.GetGameState());
        Do("click btnResume");
        Assert.True(Shown("Home") && Shown("btnMenu"));
        Assert.False(Shown("pnlMenu"));

        // From the rule screen, the menu adds btnRestart and hides the rule screen. A press
        // outside the menu resumes and returns the state to Rule, not Pause, while a press inside
        // it, as at (960, 540) above, does not.
        Do("click btnTop2", "wait 1", "click btnRule4", "wait 4", "click btnMenu");
        Assert.False(Shown("Rule"));
        Assert.True(Shown("btnRestart"));
        Do("press 100 100", "release");      // outside the menu: resume
        Assert.Equal(CommDef.Gstat.Rule, gc.GetGameState());
        Assert.True(Shown("Rule") && Shown("kana1"));
        Assert.False(Shown("pnlMenu"));

        // Home from the menu tears down the rule screen and the body. End sets Program.Ended.
        Do("click btnMenu", "click btnHome", "wait 1");
        Assert.True(Shown("Home"));
        Assert.False(Shown("Rule") || Shown("kana1") || Shown("pnlMenu") || Body.activeSelf);

        Do("click btnMenu", "click btnEnd");
        Assert.True(Program.Ended);
    }

    [Fact]
    public void Job7_TheVolumePanelChangesTheSourcesAndSavesThem()
    {
        Start();
        Do("click btnMenu", "click btnVol");
        Assert.True(Shown("pnlVol"));
        Assert.False(Shown("pnlMenu"));
        // The panel's defaults are slider steps 1, 6, 6 and 6. The label shows the step times ten,
        // so step 1 reads 10.
        Assert.Equal(new[] { 1f, 6f, 6f, 6f }, Enumerable.Range(0, 4).Select(i => Get<Slider>($"sldVol{i}").value));
        Assert.Equal("10", Get<Text>("txtVol0").text);

        // Sliding bgm to 5 sets source 0 to 0.5 and the label to 50. Muting voice zeroes source 3,
        // and moving its slider unmutes it at 0.4 and restores the vol_on sprite.
        Do("slide sldVol0 5");
        Assert.Equal(0.5f, Source(0).volume, 3);
        Assert.Equal("50", Get<Text>("txtVol0").text);
        Do("click btnMute3");
        Assert.Equal(0f, Source(3).volume);
        Assert.Equal("vol_mute", Get<Image>("btnMute3").sprite.name);
        Do("slide sldVol3 4");
        Assert.Equal(0.4f, Source(3).volume, 3);
        Assert.Equal("vol_on", Get<Image>("btnMute3").sprite.name);
        // Panel index 1 is effect, which is source 2, so muting it zeroes Source(2), not
        // Source(1).
        Do("click btnMute1");
        Assert.Equal(0f, Source(2).volume);

        // Defaults reset both the slider steps and the mutes, which brings the sources back to
        // 0.1, 0.6, 0.6 and 0.6.
        Do("click btnVolDef");
        Assert.Equal(new[] { 1f, 6f, 6f, 6f }, Enumerable.Range(0, 4).Select(i => Get<Slider>($"sldVol{i}").value));
        Assert.Equal(new[] { 0.1f, 0.6f, 0.6f, 0.6f }, Enumerable.Range(0, 4).Select(i => (float)Math.Round(Source(i).volume, 3)));
        Assert.Equal("vol_on", Get<Image>("btnMute1").sprite.name);

        // Sets gui to step 8 and closes the panel. The second Start reads the saved values: the
        // gui source, index 1, gets 0.8, and bgm keeps the default 0.1.
        Do("slide sldVol2 8", "click btnVolClose");
        Assert.False(Shown("pnlVol"));
        Assert.True(Shown("Home"));

        Start();
        Assert.Equal(0.8f, Source(1).volume, 3);
        Assert.Equal(0.1f, Source(0).volume, 3);
    }

    [Fact]
    public void Job8_TheCharacterBlinksAndItsMouthFollowsTheLine()
    {
        Start();
        Do("click btnTop2", "wait 1", "click btnRule4", "wait 0.6");
        var face = Body.transform.Find("face").GetComponent<SkinnedMeshRenderer>();
        // Reads a blend-shape weight by the shape name's index in MdlParaDef.FaceList.fName.
        float W(string shape) => face.GetBlendShapeWeight(Array.IndexOf(MdlParaDef.FaceList.fName, shape));
        string[] mouth = { "Fcl_MTH_A", "Fcl_MTH_I", "Fcl_MTH_U", "Fcl_MTH_E", "Fcl_MTH_O" };

        float mouthMax = 0, eyeMax = 0;
        // Runs about 20 s of 60 fps frames over the start line. The mouth must open to between 50
        // and 100, a blink must close the eyes to at least 90, and on every frame the brow's
        // sorrow weight must be half the eye-close weight.
        for (int i = 0; i < 60 * 20; i++)
        {
            Do("wait 0.0166");
            mouthMax = Math.Max(mouthMax, mouth.Max(W));
            eyeMax = Math.Max(eyeMax, W("Fcl_EYE_Close"));
            Assert.Equal(W("Fcl_EYE_Close") / 2, W("Fcl_BRW_Sorrow"), 3);
        }
        Assert.InRange(mouthMax, 50f, 100f);
        Assert.InRange(eyeMax, 90f, 100f);
        // Once the line has ended, the mouth and eyes are back at 0.
        Assert.All(mouth, m => Assert.Equal(0f, W(m)));
        Assert.Equal(0f, W("Fcl_EYE_Close"));

        // a line with the object particle and a full stop: を opens the O shape, 。 holds
        Get<mthCtrl>("mdlAll").LipSync("てをふる。");
        // Half a second of frames is enough for the O shape to reach at least 50.
        float oMax = 0;
        for (int i = 0; i < 30; i++)
        {
            Do("wait 0.0166");
            oMax = Math.Max(oMax, W("Fcl_MTH_O"));
        }
        Assert.InRange(oMax, 50f, 100f);
    }

    [Fact]
    public void Job9_TheGameMenuShowsEachModesCoursesAndGoesBack()
    {
        Start();
        Do("click btnTop1", "wait 1");
        // The game group moves the title to the same corner as the rule group does.
        Assert.Equal(new Vector2(-300, 250), Get<RectTransform>("baseTitle").anchoredPosition);
        Assert.True(Shown("bbGame"));

        // Hovering over pnlEasy grows pnlTCap1 past 1.1 within 0.1 s. After exit and 1 s, it is
        // back at 1.
        Do("enter pnlEasy", "wait 0.1");
        Assert.InRange(Get<Transform>("pnlTCap1").localScale.x, 1.1f, 1.2f);
        Do("exit pnlEasy", "wait 1");
        Assert.Equal(1f, Get<Transform>("pnlTCap1").localScale.x);

        string Caption(int i) => Child($"btnGameSub{i}", "txt").GetComponent<Text>().text;
        // Mode 2 shows two course buttons with their captions and hides the rest. Choosing one
        // plays gui_08.
        Do("click btnGame2");
        Assert.True(Shown("btnGameSub0") && Shown("btnGameSub1"));
        Assert.False(Shown("btnGameSub2") || Shown("bbGame"));
        Assert.Equal(new[] { "1.5倍速", "2倍速" }, new[] { Caption(0), Caption(1) });
        Printed();
        Do("click btnGameSub1");
        Assert.Contains("sound gui: gui_08", Printed());

        // btnGameSubRet, then btnGame5, relabels the sub buttons. Mode 5 has a single course, so
        // only btnGameSub0 shows.
        Do("click btnGameSubRet", "click btnGame5");
        Assert.True(Shown("btnGameSub0"));
        Assert.False(Shown("btnGameSub1") || Shown("btnGameSub2"));
        Assert.Equal("大荒れの海", Caption(0));

        // The sub return brings back the mode group, and btnGameRet then puts the title back at
        // (0, 50).
        Do("click btnGameSubRet");
        Assert.True(Shown("bbGame"));
        Assert.False(Shown("bbGameSub"));
        Do("click btnGameRet", "wait 1");
        Assert.Equal(new Vector2(0, 50), Get<RectTransform>("baseTitle").anchoredPosition);
        Assert.True(Shown("bbTop"));
        Assert.False(Shown("bbGame"));
    }
}
