using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spoken lines read from CSV lines of the form kind,words,paku,delay. The idx-th line of a kind
/// (CommDef.SrfKbn) goes with that kind's idx-th voice clip.
/// </summary>
public class SerifuRead
{
    private const string fname = "Texts\\serifu";

    private Dictionary<int, List<CommDef.Serifu>> dicS;

    public void SetUp()
    {
        var file = Resources.Load(fname) as TextAsset;
        dicS = new Dictionary<int, List<CommDef.Serifu>>();

        CommDef.Serifu srf;
        System.IO.StringReader reader = new System.IO.StringReader(file.text);
        while (reader.Peek() > -1)
        {
            var split = reader.ReadLine().Split(',');
            int kbn = int.Parse(split[0]);
            srf.Word = split[1];
            srf.Paku = bool.Parse(split[2]);
            srf.delay = float.Parse(split[3]);

            if (!dicS.ContainsKey(kbn)) dicS.Add(kbn, new List<CommDef.Serifu>());
            dicS[kbn].Add(srf);
        }
    }

    public CommDef.Serifu Ret_Serifu(int kbn, int idx)
    {
        return dicS[kbn][idx];
    }
}
