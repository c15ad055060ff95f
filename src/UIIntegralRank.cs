/*
 * Opens the integral ranking window. It loads the configured rank entries and adds one entry for
 * the player, built from IntegralRankController data and marked with id 123456. It then sorts by
 * pass count and time and finds the player's one-based position. That position sets the "myrank"
 * or "norank" text and the starting scroll position. Up to 50 rows are then cloned from a template
 * item under the grid, and the close button closes the window by its resource path.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIIntegralRank : UIBase
{
    UIScrollView mScrollView;
    UIScrollBar mScrollBar;
    Transform mUigrid;
    GameObject mRankItem;
    GameObject mCloseBtn;
    RankData mRankData;
    rankpassnumtime mRankdata;
    List<RankData> mRankDataList;
    List<IntegralRank> mIntegralRankList;
    UILabel mNorank;
    int mImyRank;
    public UIIntegralRank() : base() { }
    #region
    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }
    private void InitUI()
    {
        mScrollView = transform.FindChild("content/CC/content/itemlist").GetComponent<UIScrollView>();
        // The scroll panel gets this window's sort order.
        SetSortOrder(mScrollView.panel);
        mScrollBar = transform.FindChild("content/CC/content/dropdown").GetComponent<UIScrollBar>();
        mScrollBar.value = 0;
        mUigrid = mScrollView.transform.FindChild("uigrid");
        mRankItem = transform.FindChild("content/CC/content/item").gameObject;
        mCloseBtn = transform.FindChild("content/CC/content/bg/btn/closebtn").gameObject;
        mRankDataList = new List<RankData>();
        mIntegralRankList = new List<IntegralRank>();
        mNorank = transform.FindChild("content/CC/content/myrank/label").GetComponent<UILabel>();
        mRankDataList = ConfigManager.Instance.RankConfigClass.GetAllRankData();//获取排行数据
        // The player's entry is built fresh each time the window opens and then added to the list
        // used for sorting.
        mRankData = new RankData();
        mRankdata = new rankpassnumtime();
        mRankdata = IntegralRankController.getInstance().GetRamkData();
        // Marker id that IntegralRank checks to highlight the player's row.
        mRankData.id = 123456;
        mRankData.name = ServiceManager.ServiceScene.GetMainRole().GetName();
        mRankData.passnum = mRankdata.passnum;
        mRankData.time = mRankdata.time;
        // The player's entry always shows the up arrow.
        mRankData.rankchange = 1;
        mRankDataList.Add(mRankData);
        RankOrder();//排序
        for (int i = 0; i < mRankDataList.Count; i++)
        {
            // Matches by reference, so only the player's own object counts even if another entry
            // has the same values.
            if (mRankDataList[i] == mRankData)
            {
                mImyRank = i + 1;
            }
        }
        // Only 50 rows are built, so a player ranked below 50 gets the "norank" text.
        if (mImyRank > 50)
        {
            string str = TextItemManager.getInstance().GetText("norank");
            mNorank.text = str;
        }
        else
        {
            string str = TextItemManager.getInstance().GetText("myrank");
            mNorank.text = string.Format(str, mImyRank);
            if (mImyRank <= 50 )
            {
                // Ranks 1–4 scroll to the top and 48–50 to the bottom; between them the value
                // grows in equal steps, with the offset rising at rank 21 and 36, e.g. rank 10
                // gives 0.0238×6 ≈ 0.14 and rank 40 gives 0.0238×34 ≈ 0.81.
                if (mImyRank >= 0 && mImyRank <= 4)
                {
                    mScrollBar.value = 0f;
                }
                else if (mImyRank >= 48 && mImyRank <= 50)
                {
                    mScrollBar.value = 1f;
                }
                else if (mImyRank <= 20)
                {
                    mScrollBar.value = 0.023809524f * (mImyRank - 4);
                }
                else if (mImyRank <= 35)
                {
                    mScrollBar.value = 0.023809524f * (mImyRank - 5);
                }
                else
                {
                    mScrollBar.value = 0.023809524f * (mImyRank - 6);
                }
            }
            
        }
        
        CreateItem();
        RisEventListener();
    }
    private void CreateItem()
    {
        // With 50 or more entries, only the first 50 get rows, spaced 75 units apart, and the
        // bottom marker sits at a fixed −2940.
        if (mRankDataList.Count >= 50)
        {
            for (int i = 0; i < 50; i++)
            {
                GameObject mRankItemTwo = (GameObject)GameObject.Instantiate(mRankItem);
                mRankItemTwo.SetActive(true);
                mRankItemTwo.name = i + string.Empty;
                Vector3 locaPosition = new Vector3(0, -75 * i, 0);
                mRankItemTwo.transform.parent = mUigrid;
                mRankItemTwo.transform.localPosition = locaPosition;
                mRankItemTwo.transform.localScale = Vector3.one;
                // The row index passed here decides the medal and the displayed rank number.
                IntegralRank itemrank = IntegralRank.CreateRecommend2(i, mRankDataList[i], mRankItemTwo);
                mIntegralRankList.Add(itemrank);
            }
            mUigrid.FindChild("btm").localPosition = new Vector3(0, -2940, 0);
        }
        else
        {
            for (int i = 0; i < mRankDataList.Count; i++)
            {
                GameObject mRankItemTwo = (GameObject)GameObject.Instantiate(mRankItem);
                mRankItemTwo.SetActive(true);
                mRankItemTwo.name = i + string.Empty;
                // Shorter lists use 65-unit spacing.
                Vector3 locaPosition = new Vector3(0, -65 * i, 0);
                mRankItemTwo.transform.parent = mUigrid;
                mRankItemTwo.transform.localPosition = locaPosition;
                mRankItemTwo.transform.localScale = Vector3.one;
                IntegralRank itemrank = IntegralRank.CreateRecommend2(i, mRankDataList[i], mRankItemTwo);
                mIntegralRankList.Add(itemrank);
            }
            // The bottom marker moves with the count, e.g. 10 entries put it at y = −540.
            mUigrid.FindChild("btm").localPosition = new Vector3(0, (mRankDataList.Count - 1) * -60, 0);
        }
        
    }
    /// <summary>
    /// 排序
    /// </summary>
    private void RankOrder() 
    {
        // Bubble sort: higher pass count first, and on equal pass counts the smaller time first,
        // e.g. (5, 30) and (5, 20) end as (5, 20) then (5, 30).
        RankData temp = null;
        for (int i = mRankDataList.Count; i > 0; i--)      
        { 
            for (int j = 0; j < i - 1; j++)                
            {                
                if (mRankDataList[j].passnum < mRankDataList[j + 1].passnum)      
                {                    
                    temp = mRankDataList[j];                    
                    mRankDataList[j] = mRankDataList[j + 1];                    
                    mRankDataList[j + 1] = temp;                
                }
                if (mRankDataList[j].passnum == mRankDataList[j + 1].passnum && mRankDataList[j].time > mRankDataList[j + 1].time)
                {
                    temp = mRankDataList[j];
                    mRankDataList[j] = mRankDataList[j + 1];
                    mRankDataList[j + 1] = temp;
                }
            }       
        }
    }

    #endregion
    #region
    private void RisEventListener()
    {
        // Assigning onClick replaces any earlier handler; RemoveListener sets it back to null.
        UIEventListener.Get(mCloseBtn.gameObject).onClick = CloseBtn;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mCloseBtn.gameObject).onClick = null;
    }
    #endregion
    #region
    private void CloseBtn(GameObject go)
    {
        UIManager.CloseUI("force/uinew/dungeon/labrankui");
    }
    #endregion
    #region
    public override void Destroy()
    {
        // Must run before mCloseBtn is nulled, since it reads the button.
        RemoveListener();
        mRankItem = null;
        mCloseBtn = null;
        mRankData = null;
        mUigrid = null;
        mRankDataList = null;
        // Each row drops its references; the row GameObjects themselves are not destroyed here.
        for (int i = 0; i < mIntegralRankList.Count; i++)
        {
            mIntegralRankList[i].OnDestroy();
            mIntegralRankList[i] = null;
        }
        base.Destroy();
    }
    #endregion
}
