/*
 * A lazily created singleton that holds two boxes, one for the whole scene and one for a part of
 * it, plus a type that chooses which box to use. RisModelInScene gives a controller CheckBoard as
 * its delegate. CheckBoard clamps a position's x and z inside the chosen box, shrunk by a margin,
 * and leaves y unchanged. The box and type setters must be called before checks run.
 */
using UnityEngine;

//管理场景边界线
public class SceneBoardManager 
{
    private Bounds mSceneBox;

    private Bounds mScenePartBox;

    /// <summary>
    /// A value of 1 selects mSceneBox and 2 selects mScenePartBox.
    /// </summary>
    private int mCheckType;

    private static SceneBoardManager _self = null;

    public static SceneBoardManager GetInstance()
    {
        if (_self != null)
            return _self;
        _self = new SceneBoardManager();
        return _self;
    }

    //Bounds Setting
    public void SetSceneBroad(Vector3 pos, Vector3 size)
    {
        mSceneBox = new Bounds(pos, size);
    }

    public void SetBroadType(int type)
    {
        mCheckType = type;
    }

    public void SetScenePartBroad(Vector3 pos, Vector3 size)
    {
        mScenePartBox = new Bounds(pos, size);
    }
    //==========================================================

    //则调用的时候type设置为1，水平区间的判断都以这次进入那个区域的中心点作为dif。
    /*
     * 角色：判断受击方是否出界：
　　　　  排序：两两判断，小于搭边就向右+dif，大于搭边就向左－dif
     *    直线判断：xy，或xz
     * 4个边（上下左右），先判断是否越界，后check点和几条直线的关系，还没出界时，不修正。一旦越界就decide走／停
     */    
    private Vector3 CheckBoard(Vector3 pos,float board)
    {
        Bounds tmpBound = new Bounds();
        if (mCheckType == 1)
        {
            tmpBound = mSceneBox;
        }
        else if (mCheckType == 2)
        {
            tmpBound = mScenePartBox;
        }
        else
        {
            Debug.Log("Check Broad Type :" + mCheckType + " is Null Ris");
        }
        //out
        if (pos.x < (tmpBound.min.x + board))
        {
            pos.x = tmpBound.min.x + board;
        }
        else if (pos.x > (tmpBound.max.x - board))
        {
            pos.x = tmpBound.max.x - board;
        }

        if (pos.z < (tmpBound.min.z + board))
        {
            pos.z = tmpBound.min.z + board;
        }
        else if (pos.z > (tmpBound.max.z - board))
        {
            pos.z = tmpBound.max.z - board;
        }
        return pos;
    }

    //对相关对象进行作用
    public void RisModelInScene(RoleController ctr)
    {
        ctr.SetCheckBeAttackDelegate(CheckBoard);
    }
}
