/*
 * Helpers shared by the game: screen-bounds checks and random positions around the main camera,
 * frame timers, random values, an array shuffle, object lookup, viewport clamping, hex colour
 * parsing and UI raycast checks. It holds no state. Several methods read Camera.main, Random or
 * Time.deltaTime, so they need a running scene with a camera tagged MainCamera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class procUty
{
    ///////////////////////////////////
    /////
    /////ﾚｸﾄ内に収まるかのﾁｪｯｸ    NoHitFlgは位置のﾁｪｯｸのみ実行
    public bool PosLmtcheck(Vector3 Pos, int PixWidth, int PixHeight) 
    {
        Vector3 ObjPixPos;
        

        // Returns true when the point lies outside 0 to PixWidth or 0 to PixHeight in screen
        // pixels; the edges themselves count as inside.
        ObjPixPos = Camera.main.WorldToScreenPoint(Pos);
        if (ObjPixPos.x > PixWidth)
            return true;
        if (ObjPixPos.x < 0)
            return true;
        if (ObjPixPos.y > PixHeight)
            return true;
        if (ObjPixPos.y < 0)
            return true;

        return false;
    }

    public Vector3 PosRndSetCheck(float Pdistance, int ChkRng, int PixWidth, int PixHeight)
    {
        bool ChkFlg;
        int i;
        Vector3 PushPos;
        Vector3 BasePos;

        BasePos = Camera.main.transform.position;
        PushPos = BasePos;

        // Tries up to ChkRng+1 random points, for example 3 when ChkRng is 2; if none is on
        // screen, the last one tried is returned anyway.
        i=0;
        while(true)
        {
            PushPos = PosCirRndSet(Pdistance, BasePos);
            ChkFlg = !PosLmtcheck(PushPos, PixWidth, PixHeight);
            if(ChkFlg)
            {
                return PushPos;
            }
            else
            {
                i++;
                if(i > ChkRng) return PushPos;
            }
        }
    }
    ////////////////////////////////
    /////
    /////ﾗﾝﾀﾞﾑ位置情報返却
    /////            返り値に３次元位置情報
    private Vector3 PosCirRndSet(float Rds, Vector3 BasePos) 
    {

        Vector2 Pos2;
        float Deg;
        Vector3 Pos;
            
        // Picks a point within radius Rds on the XZ plane around BasePos, at its height, then
        // rotates it by a random yaw about the world Y axis through the origin.
        Pos2 = Random.insideUnitCircle * Rds;	//円周内の任意の位置
        Pos.x = Pos2.x + BasePos.x;
        Pos.z = Pos2.y + BasePos.z;
        Pos.y = BasePos.y;

        Deg = PosRndSetX();
        Pos = Quaternion.Euler(0,Deg,0) * Pos;

        return Pos;	
    }

    public float PosRndSetX()
    {
        // Int Range excludes 360, which gives whole degrees from -90 to 269.
        return -90 + Random.Range(0,360);
    }

    /////////////////////////////////
    ///////RndTm
    /////変化周期時間計算　乱数発生で変化できるようにする
    /////   １変化後の時間を設定
    public float chgPermit(float bTm, float uTm)
    {
        return Random.Range(bTm, uTm);
    }

    public float RndFactor()
    {
        // Int Range(0, 3) gives 0 to 2, so the result is -1, 0 or 1.
        return Random.Range(0, 3) - 1;
    }
//////////////時間計測
    public bool TimeCheck(ref float USType,float SetTm) 
    {
        //引数にﾊﾟｽするとﾄﾞｳしてもType定義する必要がある
        USType += Time.deltaTime;
        // The caller's counter resets when the timer fires, so it returns true about every SetTm
        // seconds, and any time beyond SetTm is dropped.
        if( USType >= SetTm ) 
        {
            USType=0.0f;
            return true;
        }
        else
            return false;
    }

    //指定秒経過後、processを実行するﾒｿｯﾄﾞ
    public bool ReadyTimer(ref float USType, float SetTm)
    {
        //引数にﾊﾟｽするとﾄﾞｳしてもType定義する必要がある
        USType += Time.deltaTime;
        // Unlike TimeCheck, this never resets, so once true it stays true until the caller clears
        // the counter.
        if (USType >= SetTm) return true;
        else return false;

    }

    public void ShuffleArray<T>(T[] arr)
    {
        T temp;
        int rdmBx;
        // Each position takes a random item from those not yet placed, so every order is equally
        // likely.
        for (int i = 0; i < arr.Length; i++)
        {
            // Range(i, Length) includes i, so an item may stay in place.
            rdmBx = Random.Range(i, arr.Length);
            temp = arr[i];
            arr[i] = arr[rdmBx];
            arr[rdmBx] = temp;
        }
    }

    public void ConvToTaskiRen(string taski, ref char[] arr)
    {
        char[] kChr = taski.ToCharArray(0, taski.Length);
        // Repeats each character 8 / length times into arr. Example: "ab" gives kWari 4 and
        // aaaabbbb; a 3-character string gives 2 each and fills only 6 slots; an empty string
        // throws DivideByZeroException.
        int kWari = 8 / kChr.Length;

        for (int i = 0; i < kChr.Length; i++)
        {
            for (int j = 0; j < kWari; j++)
            {
                arr[i * kWari + j] = kChr[i];
            }
        }
    }


    public int[] MakeNumberArray(int maxNumber, int stNum = 0)
    {
        // Returns maxNumber consecutive ints starting at stNum. Example: (3, 5) gives 5, 6, 7.
        int length = maxNumber + stNum;
        int[] result = new int[maxNumber];
        for (int i = stNum; i < length; i++)
        {
            result[i - stNum] = i;
        }
        return result;
    }

    public GameObject Get_Object(string nameTag, GameObject parent = null)
    {
        GameObject obj;
        if(parent == null)
        {
            // Without a parent, this searches the whole scene for an active object by name; with a
            // parent, it searches below that transform by name or path, and a missing child throws
            // on .gameObject.
            obj = GameObject.Find(nameTag);
        } else
        {
            obj = parent.transform.Find(nameTag).gameObject;
        }
        return obj;
    }

    public Vector2 ClampPos(Vector3 target, float xw, float yw)
    {
        Vector2 viewPos = Camera.main.WorldToViewportPoint(target);
        // Keeps the viewport point at least xw and yw from each edge; the z value is dropped in
        // the Vector2.
        viewPos.x = Mathf.Clamp(viewPos.x, xw, 1f - xw);
        viewPos.y = Mathf.Clamp(viewPos.y, yw, 1f - yw);

        return viewPos;
    }

    public void Scene_Anten(float fInTime, float fOutTime, float fInterval)
    {

    }

    ////////////////////////////////
    /////ﾗﾝﾀﾞﾑ値    min 以上 max 未満
    public int RandomValue(int max, int min)
    {
        // The parameters come in max, min order, the reverse of Random.Range.
        return Random.Range(min, max);
    }

    /////1/n の確率で true
    public bool RandomBoot(int n)
    {
        // Range(0, n) gives n equally likely values, and only 0 returns true.
        return Random.Range(0, n).Equals(0);
    }

    /////"FFAFF6" のような16進の色をColorに ( alpha は 0-255 )
    public Color ChangeRgbToColor(string rgb, int alpha)
    {
        // Each pair of hex digits gives 0 to 255, scaled by CommDef.Df.COLBASE; the string needs
        // at least six hex characters.
        float r = System.Convert.ToInt32(rgb.Substring(0, 2), 16) * CommDef.Df.COLBASE;
        float g = System.Convert.ToInt32(rgb.Substring(2, 2), 16) * CommDef.Df.COLBASE;
        float b = System.Convert.ToInt32(rgb.Substring(4, 2), 16) * CommDef.Df.COLBASE;
        return new Color(r, g, b, alpha * CommDef.Df.COLBASE);
    }

    /////画面上の位置に tag のUIがあるか
    public bool IsPointerOverUIObject(Vector2 screenPos, string tag)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = screenPos;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        // Returns true if any UI element under the point has the tag, not only the top one.
        return results.Exists(r => r.gameObject.CompareTag(tag));
    }

    /////ｹﾞｰﾑ終了
    public void gameEnd()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }


}
