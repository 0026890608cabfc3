using UnityEngine;

/// <summary>
/// Shows exactly one base panel for the current state and hides the rest. BaseObj must have at
/// least OBJ.All entries, in OBJ order.
/// </summary>
public class DispChange : MonoBehaviour
{
    private GameController gc;
    private GameObject[] objBase;

    public void Init(GameController GC)
    {
        gc = GC;
        objBase = gc.guicm.BaseObj;
    }

    public void Chg_UI()
    {
        bool[] dBd = new bool[(int)OBJ.All];
        for(int i = 0; i < dBd.Length; i++)
        {
            dBd[i] = false;
        }

        // States not listed here, such as Pause, hide every panel this switch controls.
        switch (gc.GetGameState())
        {
            case (int)GameController.State.Home:
                dBd[(int)OBJ.HomeCtrl] = true;
                break;

            case (int)GameController.State.Rule:
                dBd[(int)OBJ.RuleCtrl] = true;
                break;

            case (int)GameController.State.GamePlay:
                dBd[(int)OBJ.PlayCtrl] = true;
                break;

            case (int)GameController.State.Jisseki:
                dBd[(int)OBJ.JskCtrl] = true;
                break;
        }

        for(int i = 0; i < dBd.Length; i++)
        {
            objBase[i].SetActive(dBd[i]);
        }
    }
}
