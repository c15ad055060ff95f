/*
 * Fills one row of the integral ranking list from a RankData entry and its zero-based position. It
 * binds the row's sprites and labels under root, and highlights the entry whose id is 123456, the
 * id UIIntegralRank gives the player's own entry. The top three positions show medal sprites
 * instead of the number background, and an arrow sprite shows the rank change.
 */
using UnityEngine;

public class IntegralRank
{
    int num;
    GameObject root;
    RankData data;
    private UISprite  mOnbg;
    private UISprite  mOffbg;
    private UILabel   mName;
    private UILabel   mPassnum;
    private UILabel   mPassTime;
    private UISprite   mRankChange;
    private UISprite   mFront;
    private UISprite   mNumbg;
    private UILabel   mRankNum;
    #region
    public static IntegralRank CreateRecommend2(int _num,RankData _data, GameObject _root)
    {
        // Init runs at once, so data and root must be set before it.
        IntegralRank rank = new IntegralRank();
        rank.data = _data;
        rank.num = _num;
        rank.root = _root;
        rank.Init();
        return rank;
    }
    public void Init() 
    {
        mOnbg = root.transform.FindChild("rank/bg/onbg").GetComponent<UISprite>();
        mOffbg = root.transform.FindChild("rank/bg/offbg").GetComponent<UISprite>();
        mName = root.transform.FindChild("rank/name").GetComponent<UILabel>();
        mPassnum = root.transform.FindChild("rank/passnum").GetComponent<UILabel>();
        mPassTime = root.transform.FindChild("rank/time").GetComponent<UILabel>();
        mRankChange = root.transform.FindChild("rank/rankchange").GetComponent<UISprite>();
        mFront = root.transform.FindChild("rank/num/bg1").GetComponent<UISprite>();
        mNumbg = root.transform.FindChild("rank/num/bg2").GetComponent<UISprite>();
        mRankNum = root.transform.FindChild("rank/num/label").GetComponent<UILabel>();
        SetData();
    }

    private void SetData()
    {
        // Reset to the plain background first, because rows are cloned from a template and the
        // highlight must apply only to the player's row.
        mOnbg.gameObject.SetActive(false);
        mOffbg.gameObject.SetActive(true);
        if (data.id == 123456)
        {
            mOnbg.gameObject.SetActive(true);
            mOffbg.gameObject.SetActive(false);
            mName.gradientBottom = Color.white;
            mPassnum.gradientBottom = Color.white;
            mPassTime.gradientBottom = Color.white;
        }
        mName.text = data.name;
        // Concatenating with string.Empty turns the number into text.
        mPassnum.text = data.passnum + string.Empty;
        string mtime = IHelp.GetRankTime(data.time);
        mPassTime.text = mtime;
        Ranknum();
        RankChange();
    }
    private void Ranknum()
    {
        // num is zero-based: 0, 1 and 2 get medal sprites and hide the number background.
        if (num == 0)
        {
            mFront.gameObject.SetActive(true);
            mNumbg.gameObject.SetActive(false);
            mFront.spriteName = "rank_top";
        }
        else if (num == 1)
        {
            mFront.gameObject.SetActive(true);
            mNumbg.gameObject.SetActive(false);
            mFront.spriteName = "rank_second";
        }
        else if (num == 2)
        {
            mFront.gameObject.SetActive(true);
            mNumbg.gameObject.SetActive(false);
            mFront.spriteName = "rank_thrid";
        }
        else
        {
            mFront.gameObject.SetActive(false);
            mNumbg.gameObject.SetActive(true);
        }
        // The label always shows the one-based rank, e.g. num 7 shows "8".
        mRankNum.text = (num + 1).ToString();
    }
    private void RankChange()
    {
        // 1 means up, 2 means down, and any other value shows the balance sprite; MakePixelPerfect
        // resizes the sprite to its native size.
        if (data.rankchange == 1)
        {
            mRankChange.spriteName = "rank_up";
            mRankChange.MakePixelPerfect();
        }
        else if (data.rankchange == 2)
        {
            mRankChange.spriteName = "rank_down";
            mRankChange.MakePixelPerfect();
        }
        else
        {
            mRankChange.spriteName = "rank_balance";
            mRankChange.MakePixelPerfect();
        }
    }
    #endregion
    #region
    public void OnDestroy()
    {
        // Only references are dropped; the row's GameObject is left in place.
        data = null;
        mOnbg = null;
        mOffbg = null;
        mNumbg = null;
        mName = null;
        mPassnum = null;
        mPassTime = null;
        mRankChange = null;
        mFront = null;
        mRankNum = null;
     }
  
    #endregion
}
