/*
 * Builds the gold shop window. On init it finds its scroll view, scroll bar and buttons, then
 * clones one goldshop entry per configured gold shop id into a grid. It wires drag and momentum
 * callbacks that toggle the highlight effects on the first two entries. The close buttons close
 * this window by its path, and Destroy tears down every entry and clears the button handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGoldshop : UIBase {

    UIScrollView mScrollView;

    UIScrollBar mScrollBar;

    GameObject mBgCloseBtn;

    GameObject mCloseBtn;

    Transform mGoldItem;

    GameObject mGoldLi;

    List<goldshop> mGoldShopList;

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    void Init()
    {
        mScrollView =  transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
        SetSortOrder(mScrollView.panel);

        mScrollBar = transform.FindChild("content/CC/content/dropdown").GetComponent<UIScrollBar>();
        // Starts scrolled to the beginning, where ScrollBarValue keeps both entry effects visible.
        mScrollBar.value = 0;

        mBgCloseBtn = transform.FindChild("bg").gameObject;
        mCloseBtn = transform.FindChild("content/CC/content/btn/closebtn").gameObject;
        mGoldItem = transform.FindChild("content/CC/content/ItemList/uiGrid");
        mGoldLi = transform.FindChild("content/CC/content/one").gameObject;
        mGoldShopList = new List<goldshop>(); 
        GoldItem();

        mScrollView.onDragStarted += isDragStart;
        mScrollView.onMomentumMove += ScrollBarValue;
        RisEventListener();
    }

    void isDragStart()
    {
        // Any drag hides the effects on entries 0 and 1; ScrollBarValue turns them back on
        // according to where momentum leaves the bar.
        mScrollView.transform.FindChild("uiGrid/0/effect").gameObject.SetActive(false);
        mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(false);
    }

    void GoldItem()
    {
        List<int> AllGoldShopId = ConfigManager.Instance.MoneyConfigClass.GetAllGoldShopId();
        for(int i= 0 ;i < AllGoldShopId.Count;i ++)
        {
            // Entries are placed 190 units apart along x from the grid origin, so entry i sits at
            // i*190; for example, the third entry sits at 380.
            int cellwidth = 190;
            Vector3 pos = new Vector3(i * cellwidth, 0f, 0f);
            goldshop gold = null;
            DragItemData moveData = new DragItemData();
            moveData.position = pos;
            moveData.parent = mGoldItem;
            moveData.scale = Vector3.one;
            moveData.root = mGoldLi;
            moveData.index = i;
            gold = goldshop.CreateGold(AllGoldShopId[i], moveData);
            this.mGoldShopList.Add(gold);
        }
    }

    void ScrollBarValue()
    {
        // Up to 0.2 both effects show, above 0.2 entry 0's effect hides, and above 0.7 entry 1's
        // hides too. Example: at 0.5 only entry 1's effect shows.
        if (mScrollBar.value > 0.2f)
        {
            mScrollView.transform.FindChild("uiGrid/0/effect").gameObject.SetActive(false);
            if (mScrollBar.value > 0.7)
            {
                mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(false);
            }
            else
            {
                mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(true);
            }
        }
        else 
        {
            mScrollView.transform.FindChild("uiGrid/0/effect").gameObject.SetActive(true);
            mScrollView.transform.FindChild("uiGrid/1/effect").gameObject.SetActive(true);
        }
    }

    public void PlayBuySuccessedSound()
    {
        AudioSource source = transform.FindChild("content/CC").GetComponent<AudioSource>();
        // Plays only when the sound setting is 1, after a 0.2 s delay.
        if (source != null && IHelp.GetSound() == 1)
        {
            source.PlayDelayed(0.2f);
        }
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mBgCloseBtn).onClick = CloseBtn;
        UIEventListener.Get(mCloseBtn).onClick = CloseBtn;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mBgCloseBtn).onClick = null;
        UIEventListener.Get(mCloseBtn).onClick = null;
    }

    void CloseBtn(GameObject gO)
    {
        UIManager.CloseUI("force/uinew/goldshopui/goldshopui");
    }

    public override void Destroy()
    {
        // Each entry removes its own button and pay listeners in OnDestroy; slots are nulled, but
        // the list keeps its length.
        for(int i = 0; i < mGoldShopList.Count;i ++)
        {
            mGoldShopList[i].OnDestroy();
            mGoldShopList[i] = null;
        }
        RemoveListener();
        base.Destroy();
    }
}
