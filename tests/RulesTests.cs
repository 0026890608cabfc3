/*
 * Checks the lower-level pieces directly: the volume and record saves round-tripping through a
 * fresh manager, procUty's random range and hex-to-colour conversion, the kana table lookups, the
 * line table and the clip counts. Tests that need loaded scene data call Start first. The save
 * tests work on the empty save folder that Play gives each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: saving, records, the kana table, the lines and the clips.</summary>
public class RulesTests : Play
{
    [Fact]
    public void VolumesAreTheDefaultsWithoutASaveFileAndComeBackAfterASave()
    {
        // A fresh folder holds no save, so loading yields the defaults 1, 6, 6 and 6, with none
        // muted.
        var sv = new SaveManager1();
        sv.Data_Load();
        SaveCtrlDef.VOL_DAT vd = sv.Get_VolDat();
        Assert.Equal(new[] { 1, 6, 6, 6 }, vd.vol);
        Assert.All(vd.mute, Assert.False);

        vd.vol = new[] { 2, 3, 4, 5 };
        vd.mute[1] = true;
        sv.Set_VolDat(vd);
        sv.Data_Save();

        // A second manager reads the file, so the values it returns came from disk.
        var next = new SaveManager1();
        next.Data_Load();
        Assert.Equal(new[] { 2, 3, 4, 5 }, next.Get_VolDat().vol);
        Assert.Equal(new[] { false, true, false, false }, next.Get_VolDat().mute);
    }

    [Fact]
    public void ARecordLandsInItsModeCourseAndTab()
    {
        var sv = new svmJsk();
        sv.Data_Load();
        // Records are grouped by tab into 6, 4 and 4 meters. By the offsets below, tab 0 holds
        // modes 0 and 1 with three courses each, so mode 1 course 2 sits at 3 + 2, the sixth
        // meter.
        Assert.Equal(new[] { 6, 4, 4 }, Enumerable.Range(0, 3).Select(g => sv.Get_JskDatGrp(g).Count));
        Assert.All(sv.Get_JskDatGrp(0), v => Assert.Equal(0, v));

        sv.Set_JskDat(40, 1, 2);     // mode 1, course 2: tab 0, the sixth meter
        sv.Set_JskDat(70, 3, 0);     // mode 3, course 0: tab 1, the third meter
        sv.Set_JskDat(90, 5, 0);     // mode 5, its only course: tab 2, the last meter
        sv.Data_Save();

        var next = new svmJsk();
        next.Data_Load();
        Assert.Equal(40, next.Get_JskDat(1, 2));
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 40 }, next.Get_JskDatGrp(0));
        Assert.Equal(new[] { 0, 0, 70, 0 }, next.Get_JskDatGrp(1));
        Assert.Equal(new[] { 0, 0, 0, 90 }, next.Get_JskDatGrp(2));
    }

    [Fact]
    public void RandomValueStaysInMinToBelowMax()
    {
        var uty = new procUty();
        // The arguments are max, then min, with max excluded: (3, 0) gives 0 to 2, and (0, -4000)
        // gives -4000 to -1.
        int[] v = Enumerable.Range(0, 500).Select(_ => uty.RandomValue(3, 0)).ToArray();
        Assert.Equal(new[] { 0, 1, 2 }, v.Distinct().OrderBy(x => x));
        Assert.All(Enumerable.Range(0, 500).Select(_ => uty.RandomValue(0, -4000)), x => Assert.InRange(x, -4000, -1));
    }

    [Fact]
    public void ChangeRgbToColorScalesEachChannel()
    {
        // Each hex pair is divided by 255: AF is 175 and F6 is 246, and the alpha of 255 becomes
        // 1.
        Color c = new procUty().ChangeRgbToColor("FFAFF6", 255);
        Assert.Equal(1f, c.r, 3);
        Assert.Equal(175 / 255f, c.g, 3);
        Assert.Equal(246 / 255f, c.b, 3);
        Assert.Equal(1f, c.a, 3);
    }

    [Fact]
    public void TheKanaTableGivesNamesStrokesAndAllFortyNineOnce()
    {
        Start();
        Assert.Equal("カ", gc.kr.Ret_KanaData("K1").KName);
        Assert.Equal("1-15-1", gc.kr.Ret_KanaData("A4").GCode);
        Assert.Equal("W5", gc.kr.Ret_KanaDataV2("ヲ").KCode);
        Assert.Equal("1-2-10-14", gc.kr.Ret_KanaDataV2("ポ").GCode);

        // These are the 49 kana labels on the Kana panel. Random picks must come from them, and
        // MakeAllKanaList must index each one exactly once, which is checked by comparing sorted
        // lists.
        string[] first49 = Enumerable.Range(0, 49).Select(i => gc.guicm.BaseObj[CommDef.uib.Kana].transform.Find($"kana{i}").GetComponentInChildren<UnityEngine.UI.Text>().text).ToArray();
        Assert.All(Enumerable.Range(0, 200).Select(_ => gc.kr.Ret_KanaRdm().KName), k => Assert.Contains(k, first49));
        gc.kr.MakeAllKanaList();
        Assert.Equal(first49.OrderBy(k => k), Enumerable.Range(0, 49).Select(i => gc.kr.Ret_KanaByIdx(i).KName).OrderBy(k => k));
    }

    [Fact]
    public void AVoicedKanaSplitsIntoItsBaseAndItsMark()
    {
        Start();
        // Voiced and semi-voiced kana split into a base plus a mark, and the long mark and ン pass
        // through unchanged.
        Assert.Equal(new[] { "カ", "゛", "ハ", "゜", "ー", "ン" }, gc.kr.Chg_MojiToKanaDat("ガパーン").Select(k => k.KName));
    }

    [Fact]
    public void SerifuReadGivesTheIdxthLineOfAKind()
    {
        Start();
        var sr = new SerifuRead();
        sr.SetUp();
        // Ret_Serifu picks a line by kind and index, and the end line also carries its mouth flag
        // and delay.
        Assert.Equal("よろしくね、いっしょにがんばろう", sr.Ret_Serifu(CommDef.SrfKbn.Start, 1).Word);
        CommDef.Serifu end = sr.Ret_Serifu(CommDef.SrfKbn.Tht_E, 0);
        Assert.Equal("わかったかな", end.Word);
        Assert.True(end.Paku);
        Assert.Equal(0.12f, end.delay);
    }

    [Fact]
    public void SoundPlayCountsTheClipsItFinds()
    {
        Start();
        // Counts come from the clips found, and a voice prefix with no clips counts 0.
        Assert.Equal(8, gc.sp.fList_G[0].fileCnt);
        Assert.Equal(2, gc.sp.Ret_VoiceNum("sta"));
        Assert.Equal(1, gc.sp.Ret_VoiceNum("thS"));
        Assert.Equal(3, gc.sp.fList_E[gc.sp.dicE["oth"]].fileCnt);
        Assert.Equal(0, gc.sp.Ret_VoiceNum("aOK"));
    }
}
