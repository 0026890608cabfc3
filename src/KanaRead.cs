/*
 * Loads the kana table from a Resources text asset and answers lookups by code, by kana character,
 * by random pick or by position in a shuffled order. SetUp must run before any lookup, because it
 * builds the three dictionaries: code to data, character to data, and id to code.
 * Chg_MojiToKanaDat turns a word into a list of kana data, splitting each voiced or semi-voiced
 * character into its base kana followed by a separate mark entry.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class KanaRead
{
    private const string fname = "Texts\\aiueo";
    /// <summary>
    /// Random picks and the shuffled list use ids 0 to 48, so the table's first column must contain
    /// each of those ids.
    /// </summary>
    private const int RDM_MAX = 49;
    private const string code_B = "Z1";
    private const string code_P = "Z2";
    private const string mark_B = "B";
    private const string mark_P = "P";

    private GameController gc;
    private Dictionary<string, CommDef.KanaDat> dicK;
    private Dictionary<string, CommDef.KanaDat> dicR;
    private Dictionary<int, string> dicS;
    private string[] allKanaList = new string[RDM_MAX];

    public void SetUp(GameController GC)
    {
        gc = GC;
        SetKanaData(fname);
    }

    private void SetKanaData(string fname)
    {
        // Resources.Load returns null when the asset is missing, and LoadCSV then fails on
        // file.text.
        var file = Resources.Load(fname) as TextAsset;
        List<string> lst = LoadCSV(file);
        dicK = new Dictionary<string, CommDef.KanaDat>();
        dicR = new Dictionary<string, CommDef.KanaDat>();
        dicS = new Dictionary<int, string>();


        // KanaDat must be a struct, since its fields are assigned without new, so each Add stores
        // its own copy of this reused variable.
        CommDef.KanaDat ka;
        // Each line is id, code, kana, stroke code, trigger name and row. Dictionary.Add throws on
        // a repeated code, kana or id, and a blank or short line throws on indexing or parsing.
        foreach (string line in lst)
        {
            var split = line.Split(',');
            ka.KCode = split[1];
            ka.KName = split[2];
            ka.GCode = split[3];
            ka.trigName = split[4];
            ka.Row = float.Parse(split[5]);

            dicK.Add(split[1], ka);
            dicR.Add(split[2], ka);
            dicS.Add(int.Parse(split[0]), split[1]);

        }
    }

    public List<string> LoadCSV(TextAsset file)
    {
        System.IO.StringReader reader = new System.IO.StringReader(file.text);
        List<string> data = new List<string>();
        // Peek returns -1 only at the end of the text, so every line is kept, including empty
        // ones.
        while (reader.Peek() > -1)
        {
            string line = reader.ReadLine();
            data.Add(line);
        }
        return data;
    }

    public CommDef.KanaDat Ret_KanaData(string code)
    {
        // The indexer throws KeyNotFoundException for an unknown code; the same holds for the
        // character lookup below.
        return dicK[code];
    }

    public CommDef.KanaDat Ret_KanaDataV2(string kanaMj)
    {
        return dicR[kanaMj];
    }

    public CommDef.KanaDat Ret_KanaRdm()
    {
        // With int bounds, Range excludes the maximum, which gives an id from 0 to 48.
        int i = UnityEngine.Random.Range(0, RDM_MAX);
        string code = dicS[i];

        return dicK[code];
    }

    public void MakeAllKanaList()
    {
        // Shuffles the ids 0 to 48, so allKanaList holds each listed code once, in random order,
        // until the next call.
        int[] arr = gc.uty.MakeNumberArray(RDM_MAX);
        gc.uty.ShuffleArray(arr);

        for(int i = 0; i < arr.Length; i++)
        {
            allKanaList[i] = dicS[arr[i]];
        }
    }

    /// <summary>
    /// Valid only after MakeAllKanaList has run; idx must be 0 to 48.
    /// </summary>
    public CommDef.KanaDat Ret_KanaByIdx(int idx)
    {
        return dicK[allKanaList[idx]];
    }

    public List<CommDef.KanaDat> Chg_MojiToKanaDat(string moji)
    {
        List<string> lstM = new List<string>();

        for(int i = 0; i < moji.Length; i++)
        {
            // Splits the word into single UTF-16 chars; each one must be a key in dicR.
            lstM.Add(moji.Substring(i, 1));
        }

        List<CommDef.KanaDat> lstR = new List<CommDef.KanaDat>();
        CommDef.KanaDat temp;
        CommDef.KanaDat tempB = Ret_KanaData(code_B);
        CommDef.KanaDat tempP = Ret_KanaData(code_P);

        for(int i = 0; i < lstM.Count; i++)
        {
            temp = Ret_KanaDataV2(lstM[i]);
            // A code containing B or P marks a voiced or semi-voiced kana. Substring(1, 2) takes
            // its characters at positions 1 and 2 as the base kana's code, and the Z1 or Z2 mark
            // entry follows. Because B is checked first, it wins when a code contains both
            // letters.
            if(temp.KCode.Contains(mark_B))
            {
                lstR.Add(Ret_KanaData(temp.KCode.Substring(1, 2)));
                lstR.Add(tempB);
            } else if(temp.KCode.Contains(mark_P))
            {
                lstR.Add(Ret_KanaData(temp.KCode.Substring(1, 2)));
                lstR.Add(tempP);
            } else
            {
                lstR.Add(temp);
            }
        }

        return lstR;
    }
}
