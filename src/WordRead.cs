/*
 * Loads up to 1000 words from ten Resources text files into one array, shuffles it and hands out
 * words in consecutive batches. Get_WordList reads from a cursor; when the next batch would reach
 * the end, it reshuffles and restarts the cursor, so within one pass each slot is used at most
 * once. SetUp must run first, because it loads and shuffles the data.
 */
using System.Collections.Generic;
using UnityEngine;

public class WordRead
{
    /// <summary>
    /// Ten files of up to 100 words each, stored in blocks of 100.
    /// </summary>
    private CommDef.WordDat[] wDat = new CommDef.WordDat[FILE_NUM * WORD_NUM];
    private const string F_NAME = "tango\\tango";
    private const int FILE_NUM = 10;
    private const int WORD_NUM = 100;
    private const int Q_NUM = 8;

    private GameController gc;
    private int nowIdx;
    public void SetUp(GameController GC)
    {
        gc = GC;
        GetWordData();
        Init();
    }

    private void Init()
    {
        gc.uty.ShuffleArray(wDat);
        nowIdx = 0;
    }

    private void GetWordData()
    {
        string fname;
        int stIdx;
        for (int i = 0; i < FILE_NUM; i++)
        {
            // Names run from tango01 to tango10 under the tango folder; file i fills indices i*100
            // to i*100+99.
            fname = F_NAME + (i + 1).ToString("D2");
            stIdx = i * WORD_NUM;
            GetWordDataMain(fname, stIdx);
        }
    }

    private void GetWordDataMain(string fname, int stIdx)
    {
        var file = Resources.Load(fname) as TextAsset;
        int idx = stIdx;
        int idx2 = 0;

        foreach(string line in LoadCSV(file))
		{
			var split = line.Split(',');
			wDat[idx].WCode      = split[0];
			wDat[idx].Word    = split[1];
			
			idx ++;
            idx2++;
			// Lines past the 100th are ignored, so a file never spills into the next block.
			if(idx2 >= WORD_NUM) break;
        }
    }

    /// <summary>
	/// 文字列をCSVの配列に変換
	/// </summary>
    public List<string> LoadCSV(TextAsset file) 
	{ 
		System.IO.StringReader reader = new System.IO.StringReader(file.text);
		List<string> data = new List<string>();
		while(reader.Peek() > -1) { 
			string line = reader.ReadLine();
			data.Add(line); 
		}
		return data;
	}

    /// <summary>
    /// 取得単語の数だけCommDat.WordDatのListを返却
    /// </summary>
    public List<CommDef.WordDat> Get_WordList(int getNum = Q_NUM)
    {
        // Reshuffles when the batch would reach index 1000. With the default batch of 8, a pass
        // uses indices 0 to 991: at nowIdx 992, 992 + 8 = 1000 triggers a restart.
        if(nowIdx + getNum >= FILE_NUM * WORD_NUM)
        {
            Init();
        }

        List<CommDef.WordDat> rtnWord = new List<CommDef.WordDat>();
        for(int i = 0; i < getNum; i++)
        {
            rtnWord.Add(wDat[nowIdx + i]);
        }
        nowIdx += getNum;

        return rtnWord;
    }
}
