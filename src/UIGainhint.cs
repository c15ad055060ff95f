/*
 * Reward popup. Init reads GainHintController.Type to pick a reward source, plays a sound if
 * enabled, and builds one cloned cell per reward laid out in a centred grid. Each GainhintItem
 * fills its icon, border and name from config, plays staggered tweens, and opens
 * PropDetailController when clicked. Clicking the background runs the controller's Close callback
 * once, unpauses the game and closes the UI. Destroy removes the cells and empties the
 * controller's reward lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGainhint : UIBase {


    GameObject mCloseBtn;

    UIPanel mItemList;
    Transform mUigrid;
    GameObject mItem;


    List<OneRewardData> RewardDataList;
    List<GainhintItem> GainhintList;

    AudioSource mBuysuccessAudio;
    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    public void Init()
    {

        // The "bg" object acts as the close button; RisEventListener wires its click.
        mCloseBtn = transform.FindChild("bg").gameObject;
        mItemList = transform.FindChild("content/CC/content/ItemList").GetComponent<UIPanel>();
        SetSortOrder(mItemList);
        mUigrid = mItemList.transform.FindChild("uigrid");
        // Template cell that InitList clones once per reward.
        mItem = mUigrid.FindChild("item").gameObject;

        mBuysuccessAudio = transform.FindChild("content/CC").GetComponent<AudioSource>();


        GainhintList = new List<GainhintItem>();

        // Type 1 parses a string, type 2 uses the controller's list as is, and type 3 converts
        // CarbonReward entries. Any other type leaves RewardDataList null, and InitList then
        // builds nothing.
        if (GainHintController.getInstance().Type == 1)
            ConvertRewardData(GainHintController.getInstance().RewardStr);
        else if (GainHintController.getInstance().Type == 2)
            RewardDataList = GainHintController.getInstance().OneRewardList;
        else if (GainHintController.getInstance().Type == 3)
            ConvertRewardData(GainHintController.getInstance().CarbonRewardList);



        // The sound plays only when IHelp.GetSound() returns 1.
        if (IHelp.GetSound() == 1)
            mBuysuccessAudio.Play();
        

        InitList();
        RisEventListener();
    }

    /// <summary>
    /// Expects entries "type,id,num" separated by ';'. Every piece must hold at least three
    /// integers, otherwise indexing or int.Parse throws; an empty string splits into one empty
    /// piece and so throws too.
    /// </summary>
    public void ConvertRewardData(string _str)
    {
        RewardDataList = new List<OneRewardData>();
        string[] allReward = _str.Split(';');

        foreach (string pstr in allReward)
        {
            string[] onereward = pstr.Split(',');

            OneRewardData data = new OneRewardData(int.Parse(onereward[0]), int.Parse(onereward[1]), int.Parse(onereward[2]));
            RewardDataList.Add(data);
        }
    }

    /// <summary>
    /// Copies type, id and num from each CarbonReward, one entry per element.
    /// </summary>
    public void ConvertRewardData(List<CarbonReward> mList)
    {                
        RewardDataList = new List<OneRewardData>();

        foreach(CarbonReward _c in mList)
        {
            OneRewardData data = new OneRewardData(_c.type,_c.id,_c.num);            
            RewardDataList.Add(data);
        }
    }

    /// <summary>
    /// Places cells 140 apart, four per row, centred on the grid's origin, using i / col for the
    /// row and i - (i / col) * col for the column. For example, six rewards make two rows at y = 70
    /// and y = -70, with columns at x = -210, -70, 70 and 210. The second row's two cells sit at
    /// -210 and -70, so a partial row stays aligned to the full row's columns.
    /// </summary>
    public void InitList()
    {
        if (RewardDataList == null || RewardDataList.Count == 0)
            return;

        int RewardCount =RewardDataList.Count;

        Vector3 mPos;
        mPos = new Vector3();

        int stepx = 140;
        int stepy = 140;
        int col = 4;

        // Row count is rounded up, so five rewards need two rows.
        double row =(double) RewardCount / (double)col;
        int rowCount = (int)System.Math.Ceiling(row);

        int posx = 0;
        int posy = 0;

        for (int i = 0; i < RewardDataList.Count; i++)
        {
            if (RewardCount > col)
            {

                // With an odd row count the middle row sits at y = 0. For example, three rows sit
                // at 140, 0 and -140.
                if (rowCount % 2 == 1)
                {
                    if (i / col < rowCount / 2)
                    {
                        posy = (rowCount / 2 - i / col) * stepy;
                    }

                    else if (i / col == rowCount / 2)
                    {
                        posy = 0;
                    }

                    else
                    {
                        posy = ((i / col) - (rowCount / 2)) * -stepy;
                    }
                }

                else
                {
                    // With an even row count the rows straddle y = 0 at half a step, giving ±70,
                    // then ±210.
                    if (i / col < rowCount / 2)
                    {
                        posy = stepy / 2 + ((rowCount / 2 - i / col - 1) * stepy);
                    }
                    else
                    {
                        posy = -stepy / 2 + ((i / col - rowCount / 2) * -stepy);
                    }
                }

                // Odd column counts centre the middle column at x = 0; even ones offset it by half
                // a step.
                if (col % 2 == 1)
                {
                    if (i - ((i / col) * col) < col / 2)
                    {
                        posx = -stepx * (col / 2 - (i - (i / col) * col));
                    }
                    else if (i - ((i / col) * col) == col / 2)
                    {
                        posx = 0;
                    }
                    else
                    {
                        posx = stepx * (i - (i / col) * col - col / 2);
                    }
                }

                else
                {
                    if (i - ((i / col) * col) < col / 2)
                    {
                        posx = -stepx / 2 + ((col / 2 - (i - (i / col) * col + 1)) * -stepx);
                    }
                    else
                    {
                        posx = stepx / 2 + ((i - (i / col) * col - col / 2) * stepx);
                    }
                }
            }

            else
            {
                // Four or fewer rewards form one centred row. Three rewards sit at -140, 0 and
                // 140; four sit at -210, -70, 70 and 210.
                posy = 0;
                if (RewardCount % 2 == 1)
                {
                    if (RewardCount == 1)
                    {
                        posx = 0;
                    }
                    else if (i < RewardCount / 2)
                    {
                        posx = -stepx * (RewardCount / 2 - i);
                    }
                    else if (i == RewardCount / 2)
                    {
                        posx = 0;
                    }
                    else
                    {
                        posx = stepx * (i - RewardCount / 2);
                    }
                }
                else
                {
                    if (i <= RewardCount / 2 - 1)
                    {
                        posx = -stepx / 2 + ((RewardCount / 2 - (i + 1)) * -stepx);
                    }
                    else
                    {
                        posx = stepx / 2 + ((i - (RewardCount / 2)) * stepx);
                    }
                }
            }

            mPos = new Vector3(posx,posy,0);

            GameObject gobj = GameObjectTool.Instantiate(mItem);
            gobj.SetActive(true);
            // The clone's name is its reward index.
            gobj.name = i.ToString();
            gobj.transform.parent = mUigrid;
            gobj.transform.localPosition = mPos;
            gobj.transform.localRotation = Quaternion.identity;
            // Each clone starts at zero scale and so stays hidden until the TweenScale started in
            // GainhintItem.init changes it.
            gobj.transform.localScale = Vector3.zero;

            GainhintItem Item = GainhintItem.CreateItem(gobj, RewardDataList[i],i);
            GainhintList.Add(Item);
        }
    }

    /// <summary>
    /// The Close callback is cleared after it runs, so it fires at most once per set callback.
    /// </summary>
    void ClickClose(GameObject go)
    {
        if (GainHintController.getInstance().Close != null)
        {
            GainHintController.getInstance().Close();
            GainHintController.getInstance().Close = null;
        }
        HeroDetailController.getInstance().IsHerodetail = false;
        IHelp.SetGamePause(false);
        UIManager.CloseUI("force/uinew/gainhint/gainhintui");
    }
    #region Register Listener
    void RisEventListener()
    {
        UIEventListener.Get(mCloseBtn).onClick = ClickClose;
    }

    void RemoveListener()
    {
        UIEventListener.Get(mCloseBtn).onClick = null;
    }

    #endregion
    /// <summary>
    /// For type 2, RewardDataList is the controller's OneRewardList itself, so clearing that list
    /// here empties it as well.
    /// </summary>
    public override void Destroy()
    {
        RemoveListener();
        for (int i = 0; i < GainhintList.Count; i++)
            GainhintList[i].OnDestroy();
        GainHintController.getInstance().OneRewardList.Clear();
        GainHintController.getInstance().CarbonRewardList.Clear();
        base.Destroy();
    }
}


/// <summary>
/// One reward cell. It owns its cloned GameObject and destroys it in OnDestroy.
/// </summary>
public class GainhintItem
{

    GameObject mRoot;

    OneRewardData mData;

    int mIndex;

    AsynTexture mPic;

    UILabel mName;

    UISprite mBorder;

    GameObject mDebris;

    static Dictionary<string, int> eh;

    public static GainhintItem CreateItem(GameObject root, OneRewardData data,int _index)
    {
        GainhintItem item = new GainhintItem();
        item.mRoot = root;
        item.mData = data;
        item.mIndex = _index;
        item.init();
        return item;
    }



    /// <summary>
    /// Data is filled before the tweens start. Each cell waits 0.2 seconds per index, so cell 3
    /// begins at 0.6 seconds.
    /// </summary>
    void init()
    {
        mPic = mRoot.transform.FindChild("pic").GetComponent<AsynTexture>();
        mName = mRoot.transform.FindChild("name").GetComponent<UILabel>();
        mBorder = mRoot.transform.FindChild("border").GetComponent<UISprite>();
        mDebris = mRoot.transform.FindChild("debris").gameObject;
        SetData();

        mRoot.GetComponent<TweenScale>().delay = mIndex * 0.2f;
        mRoot.GetComponent<TweenScale>().PlayForward();
        mRoot.GetComponent<TweenAlpha>().delay = mIndex * 0.2f;
        mRoot.GetComponent<TweenAlpha>().PlayForward();
        RisEventListener();
    }

    /// <summary>
    /// Types 1, 2 and 6 use fixed icons and show only the amount; type 3 reads item config and type
    /// 4 reads hero config. Any other type leaves the cell's picture and name untouched, with
    /// debris hidden.
    /// </summary>
    void SetData()
    {
        mDebris.SetActive(false);
        if (mData.type == 2)
        {
            mPic.SetData("force/icons/item/coin", Vector3.one);
            mName.text = "x" + mData.num;
            SetBorder("squareborder");
        }
        else if (mData.type == 1)
        {
            mPic.SetData("force/icons/item/gold", Vector3.one);
            mName.text = "x" + mData.num;
            SetBorder("squareborder");
        }
        else if (mData.type == 3)
        {
            ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(mData.id);

            // Items of config type 4 show the debris overlay.
            if (data.type == 4)
            {
                mDebris.SetActive(true);
            }

            // kuang "0", "1" and "2" choose hidden, square or round borders; any other value
            // leaves the border as it was.
            if (data.kuang == "0")
                SetBorder("hideborder");
            else if (data.kuang == "1")
                SetBorder("squareborder");
            else if (data.kuang == "2")
                SetBorder("roundborder");
            mPic.SetData(data.icon, Vector3.one);
            mName.text = data.name + "x" + mData.num;
        }
        else if (mData.type == 4)
        {
            HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mData.id);
            mPic.SetData(data.icon, Vector3.one);
            mName.text = data.name;
            SetBorder("roundborder2");
        }

        else if (mData.type == 6)
        {
            mPic.SetData("force/icons/item/4006", Vector3.one);
            mName.text = "x" + mData.num;
            SetBorder("squareborder");
        }
    }


    /// <summary>
    /// Unknown style names fall through the switch and change nothing.
    /// </summary>
    void SetBorder(string _bordertype)
    {
        switch(_bordertype)
        {
            case "hideborder":
                mBorder.gameObject.SetActive(false);
                break;
            case "squareborder":
                mBorder.gameObject.SetActive(true);
                mBorder.spriteName = "iconbg_blue";
                break;
            case "roundborder":
                mBorder.gameObject.SetActive(true);
                mBorder.spriteName = "bg_skill";
                break;
            case "roundborder2":
                mBorder.gameObject.SetActive(true);
                mBorder.spriteName = "bg_topkuang";
                break;
          
        }
    }

    /// <summary>
    /// Maps reward type to PropDetailController type: 2→2, 1→3, 4→5, 6→6, 3→1. Currency cells pass
    /// the amount, while hero and item cells pass the id from the config entry. Other reward types
    /// do nothing.
    /// </summary>
    void ClickRoot(GameObject go)
    {

        if (mData.type == 2)
        {
            PropDetailController.getInstance().SetType(2);
            PropDetailController.getInstance().SetData(mData.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (mData.type == 1)
        {
            PropDetailController.getInstance().SetType(3);
            PropDetailController.getInstance().SetData(mData.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (mData.type == 4)
        {
            HeroData data = ConfigManager.Instance.HeroConfigClass.GetHeroData(mData.id);
            PropDetailController.getInstance().SetType(5);
            PropDetailController.getInstance().SetData(data.id);
            PropDetailController.getInstance().InitUi();
        }
        else if (mData.type == 6) {
            PropDetailController.getInstance().SetType(6);
            PropDetailController.getInstance().SetData(mData.num);
            PropDetailController.getInstance().InitUi();
        }
        else if (mData.type == 3)
        {
            ItemsData data = ConfigManager.Instance.ItemsConfigClass.GetItemData(mData.id);
            PropDetailController.getInstance().SetType(1);
            PropDetailController.getInstance().SetData(data.id);
            PropDetailController.getInstance().InitUi();
        }
    }

    #region Register Listener
    void RisEventListener()
    {
        UIEventListener.Get(mRoot).onClick = ClickRoot;
    }
    void RemoveListener()
    {
        UIEventListener.Get(mRoot).onClick = null;
    }

    #endregion
    /// <summary>
    /// Detaches the click handler before the clone is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        RemoveListener();
        GameObjectTool.Destroy(mRoot);
        mRoot = null;
    }
}
