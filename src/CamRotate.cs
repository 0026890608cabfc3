using UnityEngine;

/// <summary>
/// Rolls the camera rig on "CamRot" while a round of 回転カナ (CommDef.Gm.Roll) is in play; at
/// any other time it does nothing.
/// </summary>
public class CamRotate : MonoBehaviour
{
    private const float ROLL_SPD = 30.0f;      // 回転速度(度/秒)

    private GameController gc;

    public void SetUp(GameController GC)
    {
        gc = GC;
    }

    public void CameraAutoRoll()
    {
        if (!gc.GetGameState().Equals(CommDef.Gstat.Play)) return;
        if (!gc.GetGameMode().Equals(CommDef.Gm.Roll)) return;

        transform.Rotate(0f, 0f, ROLL_SPD * Time.deltaTime);
    }
}
