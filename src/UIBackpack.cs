/*
 * Shows a backpack with five tabs: heroes, equipment, gems, props and pieces. Each tab has its own
 * container, on/off tab sprites, list of built items and built flag. OnInit runs InitUi, which
 * caches widgets, opens tab 1 and hooks the off sprites' clicks to ChangePanel. ChangePanel
 * switches the visible container and tab sprites, then calls that tab's Init list method. That
 * method builds the items on its first run and afterwards only calls GetShowItem on them. UIFresh
 * destroys one tab's items and clears its flag so the list is rebuilt from the main role's current
 * data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///背包
/// </summary>
public class UIBackpack : UITop
{


    private UIScrollView mScrollView;
    private UIScrollBar mScrollBar;
    private Transform mUigrid;

    private Transform mHeroItem;
    private Transform mEquipmentItem;
    private Transform mGemItem;

    private Transform mPropItem;

    private Transform mPatchItem;

    private GameObject mHeroli;
    private GameObject mEquipmentli;
    private GameObject mGemli;
    private GameObject mPropli;
    private GameObject mPatchli;

    private GameObject mHeroOn;
    private GameObject mHeroOff;

    private GameObject mEquipmentOn;
    private GameObject mEquipmentOff;

    private GameObject mGemOn;
    private GameObject mGemOff;

    private GameObject mPropOn;
    private GameObject mPropOff;

    private GameObject mPatchOn;
    private GameObject mPatchOff;


    /// <summary>
    /// Items built per tab. UIFresh calls OnDestroy on every entry of a list before clearing it for
    /// a rebuild.
    /// </summary>
    private List<BackHero> mBackJijialist;
    private List<BackEquipment> mBackEquipment;
    private List<BackGem> mBackGem;
    private List<BackPatch> mBackPatch;
    private List<BackProp> mBackProp;

    /// <summary>
    /// One built flag per tab. True means that tab's items exist and its Init list method only
    /// re-shows them. UIFresh sets a flag back to false to force a rebuild.
    /// </summary>
    private bool mBjijia;
    private bool mBEquipment;
    private bool mBGem;
    private bool mBProp;
    private bool mBPatch;
    

    private int mPage;
   
    public override void OnInit()
    {
        base.OnInit();
        InitUi();

    }


    private void InitUi()
    {

        mScrollView = transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
        // Sort order is taken from the UI for the scroll panel. Its depth is set below to UIDepth
        // + 1, so it draws one step above the UI's base depth.
        SetSortOrder(mScrollView.panel);

        mScrollBar = transform.FindChild("content/CC/content/dropdown").GetComponent<UIScrollBar>();

        mHeroItem = transform.FindChild("content/CC/content/ItemList/UIGrid/hero");
        mEquipmentItem = transform.FindChild("content/CC/content/ItemList/UIGrid/equipment");
        mGemItem = transform.FindChild("content/CC/content/ItemList/UIGrid/gem");
        mPropItem = transform.FindChild("content/CC/content/ItemList/UIGrid/prop");
        mPatchItem = transform.FindChild("content/CC/content/ItemList/UIGrid/patch");

        mHeroli = transform.FindChild("content/CC/content/jijia").gameObject;
        mEquipmentli = transform.FindChild("content/CC/content/equipment").gameObject;
        mGemli = transform.FindChild("content/CC/content/gem").gameObject;
        mPropli = transform.FindChild("content/CC/content/prop").gameObject;
        mPatchli = transform.FindChild("content/CC/content/piece").gameObject;


        mHeroOn = transform.FindChild("content/LB/content/tab/1/on").gameObject;
        mHeroOff = transform.FindChild("content/LB/content/tab/1/off").gameObject;

        mEquipmentOn = transform.FindChild("content/LB/content/tab/2/on").gameObject;
        mEquipmentOff = transform.FindChild("content/LB/content/tab/2/off").gameObject;

        mGemOn = transform.FindChild("content/LB/content/tab/3/on").gameObject;
        mGemOff = transform.FindChild("content/LB/content/tab/3/off").gameObject;

        mPropOn = transform.FindChild("content/LB/content/tab/4/on").gameObject;
        mPropOff = transform.FindChild("content/LB/content/tab/4/off").gameObject;

        mPatchOn = transform.FindChild("content/LB/content/tab/5/on").gameObject;
        mPatchOff = transform.FindChild("content/LB/content/tab/5/off").gameObject;



        mScrollView = transform.FindChild("content/CC/content/ItemList").GetComponent<UIScrollView>();
        mScrollView.panel.depth = UIDepth + 1;
        mUigrid = mScrollView.transform.FindChild("UIGrid");

        mBackJijialist = new List<BackHero>();
        mBackEquipment = new List<BackEquipment>();
        mBackGem = new List<BackGem>();
        mBackPatch = new List<BackPatch>();
        mBackProp = new List<BackProp>();

        // Initial visibility. ChangePanel(1) at the end resets every container and tab sprite,
        // including the piece container, so tab 1 is what shows first.
        mHeroItem.gameObject.SetActive(true);
        mEquipmentItem.gameObject.SetActive(false);
        mGemItem.gameObject.SetActive(false);
        mPropItem.gameObject.SetActive(false);

        mHeroOn.SetActive(true);
        mHeroOff.SetActive(false);

        mEquipmentOn.SetActive(false);
        mEquipmentOff.SetActive(true);

        mGemOn.SetActive(false);
        mGemOff.SetActive(true);

        mPropOn.SetActive(false);
        mPropOff.SetActive(true);

        mPatchOn.SetActive(false);
        mPatchOff.SetActive(true);

        // All flags start false, so each tab builds its list on its first visit.
        mBjijia = false; mBEquipment = false; mBGem = false; mBProp = false; mBPatch = false;
        ChangePanel(1);
        // Listeners go on the off sprites only. The on sprites are not hooked here, so a click on
        // the current tab's on sprite reaches none of these handlers.
        RisEventListener();
    }


    public override void UIFresh(object args)
    {
        // args must be a boxed int; anything else throws InvalidCastException at the unbox. Types
        // 1 and 13 rebuild heroes, 2 and 14 equipment, 3 gems, 4 props and 5 pieces. Any other
        // value rebuilds nothing but still scrolls and calls base.
        int type = (int)args;
        if (type == 13||type == 1)
        {
            mBjijia = false;
            // OnDestroy runs on each entry before Clear. With the flag false, InitHeorList
            // rebuilds from current role data instead of re-showing. This happens whichever tab is
            // visible, since the Init list methods do not check mPage.
            for (int i = 0; i < mBackJijialist.Count; i++)
            {
                mBackJijialist[i].OnDestroy();
               
            }
            mBackJijialist.Clear();
            InitHeorList();
        }

        else if (type == 2||type == 14)
        {
            mBEquipment = false;
            for (int i = 0; i < mBackEquipment.Count; i++)
            {
                mBackEquipment[i].OnDestroy();

            }
            mBackEquipment.Clear();
            InitEqupmentList();
        }
        else if (type == 3)
        {
            mBGem = false;
            for (int i = 0; i < mBackGem.Count; i++)
            {
                mBackGem[i].OnDestroy();

            }
            mBackGem.Clear();
            InitGemList();
        }
        else if (type == 4)
        {
            mBProp = false;
            for (int i = 0; i < mBackProp.Count; i++)
            {
                mBackProp[i].OnDestroy();

            }
            mBackProp.Clear();
            InitPropList();
        }
        else if (type == 5)
        {
            mBPatch = false;
            for (int i = 0; i < mBackPatch.Count; i++)
            {
                mBackPatch[i].OnDestroy();

            }
            mBackPatch.Clear();
            InitPieceList();

        }



        // Nudges the scroll view by 0.1 after every refresh, including values that matched no
        // branch.
        mScrollView.Scroll(0.1f);

        base.UIFresh(args);
    }

    
    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="flag"></param>
    private void ChangePanel(int flag)
    {

         // Every case resets the scroll bar to 0 and shows only its own container and on sprite.
         // It then builds or re-shows that tab's list. A flag outside 1 to 5 only updates mPage.
         mPage = flag;

        switch (flag)
        {

            case 1:
                mScrollBar.value = 0;
                mHeroItem.gameObject.SetActive(true);
                mEquipmentItem.gameObject.SetActive(false);
                mGemItem.gameObject.SetActive(false);
                mPatchItem.gameObject.SetActive(false);
                mPropItem.gameObject.SetActive(false);

                mHeroOn.SetActive(true);
                mHeroOff.SetActive(false);

                mEquipmentOn.SetActive(false);
                mEquipmentOff.SetActive(true);

                mGemOn.SetActive(false);
                mGemOff.SetActive(true);

                mPatchOn.SetActive(false);
                mPatchOff.SetActive(true);

                mPropOn.SetActive(false);
                mPropOff.SetActive(true);
                InitHeorList();
                break;

            case 2:
                mScrollBar.value = 0;
                mHeroItem.gameObject.SetActive(false);
                mEquipmentItem.gameObject.SetActive(true);
                mGemItem.gameObject.SetActive(false);
                mPatchItem.gameObject.SetActive(false);
                mPropItem.gameObject.SetActive(false);

                mHeroOn.SetActive(false);
                mHeroOff.SetActive(true);

                mEquipmentOn.SetActive(true);
                mEquipmentOff.SetActive(false);

                mGemOn.SetActive(false);
                mGemOff.SetActive(true);

                mPatchOn.SetActive(false);
                mPatchOff.SetActive(true);

                mPropOn.SetActive(false);
                mPropOff.SetActive(true);
                InitEqupmentList();
                break;

            case 3:
                mScrollBar.value = 0;
                mHeroItem.gameObject.SetActive(false);
                mEquipmentItem.gameObject.SetActive(false);
                mGemItem.gameObject.SetActive(true);
                mPatchItem.gameObject.SetActive(false);
                mPropItem.gameObject.SetActive(false);

                mHeroOn.SetActive(false);
                mHeroOff.SetActive(true);

                mEquipmentOn.SetActive(false);
                mEquipmentOff.SetActive(true);

                mGemOn.SetActive(true);
                mGemOff.SetActive(false);

                mPatchOn.SetActive(false);
                mPatchOff.SetActive(true);

                mPropOn.SetActive(false);
                mPropOff.SetActive(true);
                InitGemList();
                break;

            case 4:
                mScrollBar.value = 0;
                mHeroItem.gameObject.SetActive(false);
                mEquipmentItem.gameObject.SetActive(false);
                mGemItem.gameObject.SetActive(false);
                mPropItem.gameObject.SetActive(true);
                mPatchItem.gameObject.SetActive(false);

                mHeroOn.SetActive(false);
                mHeroOff.SetActive(true);

                mEquipmentOn.SetActive(false);
                mEquipmentOff.SetActive(true);

                mGemOn.SetActive(false);
                mGemOff.SetActive(true);

                mPatchOn.SetActive(false);
                mPatchOff.SetActive(true);

                mPropOn.SetActive(true);
                mPropOff.SetActive(false);
                InitPropList();
                break;

            case 5:
                mScrollBar.value = 0;
                mHeroItem.gameObject.SetActive(false);
                mEquipmentItem.gameObject.SetActive(false);
                mGemItem.gameObject.SetActive(false);
                mPropItem.gameObject.SetActive(false);
                mPatchItem.gameObject.SetActive(true);

                mHeroOn.SetActive(false);
                mHeroOff.SetActive(true);

                mEquipmentOn.SetActive(false);
                mEquipmentOff.SetActive(true);

                mGemOn.SetActive(false);
                mGemOff.SetActive(true);

                mPropOn.SetActive(false);
                mPropOff.SetActive(true);

                mPatchOn.SetActive(true);
                mPatchOff.SetActive(false);
                InitPieceList();
                break;
        }



    }



    private void RisEventListener()
    {
        UIEventListener.Get(mHeroOff).onClick = OpenHero;
        UIEventListener.Get(mEquipmentOff).onClick = OpenEquipment;
        UIEventListener.Get(mGemOff).onClick = OpenGem;
        UIEventListener.Get(mPropOff).onClick = OpenmProp;
        UIEventListener.Get(mPatchOff).onClick = OpenPatch;
    }


    private void RemoveListener()
    {
        UIEventListener.Get(mHeroOff).onClick = null;
        UIEventListener.Get(mEquipmentOff).onClick = null;
        UIEventListener.Get(mGemOff).onClick = null;
        UIEventListener.Get(mPatchOff).onClick = null;
        UIEventListener.Get(mPropOff).onClick = null;
    }

    private void InitHeorList()
    {

        // Already built: re-show the existing items and return without reading role data.
        if (mBjijia)
        {
            for (int i = 0; i < mBackJijialist.Count; i++)
            {
                mBackJijialist[i].GetShowItem();

            }

            return;
        }

        mBjijia = true;

       

        List<NpcObject> countlist = new List<NpcObject>();

        // Heroes are the main role's NPCs, in the order HeroInList gives them.
        countlist = HeroInList(countlist,ServiceManager.ServiceScene.GetMainRole().GetNpcs());

        // piont counts placed items, not list indices. NPCs skipped for isBaby 1 therefore leave
        // no gap in the grid.
        int piont = 0;

        for (int i = 0; i < countlist.Count; i++)
        {

            if (countlist[i].isBaby == 1)
                continue;
            // Two items per row: even slots at x -10, odd slots at x 570, and each row 160 lower.
            // For example, the fifth placed hero has piont 4, so level 2 and result 0, giving
            // position (-10, -320, 0).
            int level = piont / 2;

            int result = piont % 2;

            int num=0;

            if (result == 0)
            {
                num = -10;
            }

            else
            {
                num = 570;
            }

            Vector3 pos = new Vector3(num, -160 * level, 0);
        
            BackHero item_back = null;
            DragItemData _Dragdata = new DragItemData();
            _Dragdata.position = pos;
            _Dragdata.parent = mHeroItem;
            _Dragdata.scale = Vector3.one;
            _Dragdata.root = mHeroli;
            // index is the placed slot, which matches the layout position rather than the index in
            // countlist.
            _Dragdata.index = piont;
            item_back = BackHero.CreateBackHeroItem(countlist[i], _Dragdata);
            mBackJijialist.Add(item_back);

            piont++;

        }

        // Index of the last row is (piont + 1) / 2 - 1. With 5 items that is 6 / 2 - 1 = 2, so btm
        // sits at y -320. With 0 items the result -1 is clamped to 0.
        int count = ((piont + 1) / 2) - 1;
        if (count < 0)
            count = 0;

        mHeroItem.FindChild("btm").localPosition = new Vector3(0, count * -160, 0);

    }

    private void InitEqupmentList()
    {

        if (mBEquipment)
        {
            for (int i = 0; i < mBackEquipment.Count; i++)
            {
                mBackEquipment[i].GetShowItem();

            }

            return;
        }

        mBEquipment = true;

        List<ItemObject> countlist = new List<ItemObject>();

        // Equipment is the role's items of type 2, ordered by EquipInList. Nothing is skipped, so
        // i is both list index and layout slot.
        countlist = EquipInList(countlist,ServiceManager.ServiceScene.GetMainRole().GetItemsByType(2));

        for (int i = 0; i < countlist.Count; i++)
        {

            // Same two-column layout as heroes, driven directly by i.
            int level = i / 2;

            int result = i % 2;

            int num = 0;

            if (result == 0)
            {
                num = -10;
            }

            else
            {
                num = 570;
            }

            Vector3 pos = new Vector3(num, -160 * level, 0);

            BackEquipment item_back = null;
            DragItemData _Dragdata = new DragItemData();
            _Dragdata.position = pos;
            _Dragdata.parent = mEquipmentItem;
            _Dragdata.scale = Vector3.one;
            _Dragdata.root = mEquipmentli;
            _Dragdata.index = i;
            item_back = BackEquipment.CreateBackEquipmentItem(countlist[i], _Dragdata);
            mBackEquipment.Add(item_back);

        }

        // Same last-row formula as heroes, using the list count. For example, 3 items give 4 / 2 -
        // 1 = 1, so btm sits at y -160.
        int count = ((countlist.Count + 1) / 2) - 1;
        if (count < 0)
            count = 0;

        mEquipmentItem.FindChild("btm").localPosition = new Vector3(0, count * -160, 0);
    }

    private void InitGemList()
    {

        if (mBGem)
        {
            for (int i = 0; i < mBackGem.Count; i++)
            {
                mBackGem[i].GetShowItem();

            }

            return;
        }

        mBGem = true;

        List<ItemObject> countlist = new List<ItemObject>();

        // Gems are items of type 5, ordered by GemInList, which sorts on equipitemid rather than
        // equipheroid.
        countlist = GemInList(countlist,ServiceManager.ServiceScene.GetMainRole().GetItemsByType(5));

        

        for (int i = 0; i < countlist.Count; i++)
        {

            int level = i / 2;

            int result = i % 2;

            int num = 0;

            if (result == 0)
            {
                num = -10;
            }

            else
            {
                num = 570;
            }

            Vector3 pos = new Vector3(num, -160 * level, 0);

            BackGem item_back = null;
            DragItemData _Dragdata = new DragItemData();
            _Dragdata.position = pos;
            _Dragdata.parent = mGemItem;
            _Dragdata.scale = Vector3.one;
            _Dragdata.root = mGemli;
            _Dragdata.index = i;
            item_back = BackGem.CreateBackGemItem(countlist[i], _Dragdata);
            mBackGem.Add(item_back);

        }

        // Last row for the gem grid. For example, 2 gems give 3 / 2 - 1 = 0, so btm stays at y 0.
        int count = ((countlist.Count + 1) / 2) - 1;
        if (count < 0)
            count = 0;

        mGemItem.FindChild("btm").localPosition = new Vector3(0, count * -160, 0);
    }

    private void InitPropList()
    {
        if (mBProp)
        {
            for (int i = 0; i < mBackProp.Count; i++)
            {
                mBackProp[i].GetShowItem();

            }

            return;
        }

        mBProp = true;

        List<ItemObject> countlist = new List<ItemObject>();

        // Props are items of type 1 and reuse EquipInList, so they are also ordered by
        // equipheroid.
        countlist = EquipInList(countlist,ServiceManager.ServiceScene.GetMainRole().GetItemsByType(1));

        for (int i = 0; i < countlist.Count; i++)
        {

            int level = i / 2;

            int result = i % 2;

            int num = 0;

            if (result == 0)
            {
                num = -10;
            }

            else
            {
                num = 570;
            }

            Vector3 pos = new Vector3(num, -160 * level, 0);

            BackProp item_back = null;
            DragItemData _Dragdata = new DragItemData();
            _Dragdata.position = pos;
            _Dragdata.parent = mPropItem;
            _Dragdata.scale = Vector3.one;
            _Dragdata.root = mPropli;
            _Dragdata.index = i;
            item_back = BackProp.CreateBackPropItem(countlist[i], _Dragdata);
            mBackProp.Add(item_back);

        }

        // Last row for the prop grid, using the same formula and clamp.
        int count = ((countlist.Count + 1) / 2) - 1;
        if (count < 0)
            count = 0;

        mPropItem.FindChild("btm").localPosition = new Vector3(0, count * -160, 0);
    }

    private void InitPieceList()
    {
        if (mBPatch)
        {
            for (int i = 0; i < mBackPatch.Count; i++)
            {
                mBackPatch[i].GetShowItem();

            }

            return;
        }

        mBPatch = true;

        // Pieces merge items of type 4, then type 3. Each PieceInList call places its whole group
        // after what countlist already holds, so type 4 pieces come first.
        List<ItemObject> countlist_loth = ServiceManager.ServiceScene.GetMainRole().GetItemsByType(4);

        List<ItemObject> countlist_loth1 = ServiceManager.ServiceScene.GetMainRole().GetItemsByType(3);

        List<ItemObject> countlist= new List<ItemObject>();

        countlist = PieceInList(countlist, countlist_loth);

        countlist = PieceInList(countlist, countlist_loth1);

        Debug.LogError("itemlist :" + countlist_loth.Count);

        for (int i = 0; i < countlist.Count; i++)
        {

            int level = i / 2;

            int result = i % 2;

            int num = 0;

            if (result == 0)
            {
                num = -10;
            }

            else
            {
                num = 570;
            }

            Vector3 pos = new Vector3(num, -160 * level, 0);

            BackPatch item_back = null;
            DragItemData _Dragdata = new DragItemData();
            _Dragdata.position = pos;
            _Dragdata.parent = mPatchItem;
            _Dragdata.scale = Vector3.one;
            _Dragdata.root = mPatchli;
            _Dragdata.index = i;
            item_back = BackPatch.CreateBackPatchItem(countlist[i], _Dragdata);
            mBackPatch.Add(item_back);

        }

        // Last row for the merged piece grid, counted over both groups together.
        int count = ((countlist.Count + 1) / 2) - 1;
        if (count < 0)
            count = 0;

        mPatchItem.FindChild("btm").localPosition = new Vector3(0, count * -160, 0);
    }

    /// <summary>
    /// Sorts the input with LHelp.mFastHeroCountSort, then moves NPCs with isFormation above 0 to
    /// the front, in sorted order, followed by the rest. start_index starts at addlist's current
    /// count and grows with each insert, so earlier contents stay ahead. For example, sorted A(0),
    /// B(2), C(1) gives B, C, A.
    /// </summary>
    private List<NpcObject> HeroInList(List<NpcObject> addlist, List<NpcObject> countlist)
    {
        List<NpcObject> list = LHelp.mFastHeroCountSort(countlist);
        int start_index = addlist.Count ;
        for (int i = 0; i < countlist.Count; i++)
        {
            int a = list[i].isFormation;

            if (a > 0)
            {

                addlist.Insert(start_index, list[i]);
                start_index++;
            }

            else
                addlist.Add(list[i]);


        }

        return addlist;
    }


    /// <summary>
    /// Walks the sorted list from its end. Items with equipheroid above 0 fill a front block and
    /// the others follow, so each block ends up in reverse sorted order. For example, sorted A(1),
    /// B(0), C(2), walked as C, B, A, gives C, A, B.
    /// </summary>
    private List<ItemObject> EquipInList(List<ItemObject> addlist, List<ItemObject> countlist)
    {
        List<ItemObject> list = LHelp.mFastEquipCountSort(countlist);
        int start_index = addlist.Count ;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            int a = list[i].equipheroid;

            if (a > 0)
            {

                addlist.Insert(start_index, list[i]);
                start_index++;
            }

            else
                addlist.Add(list[i]);

        }

        return addlist;
    }

    /// <summary>
    /// Same ordering as EquipInList, but the front block holds items whose equipitemid is above 0.
    /// </summary>
    private List<ItemObject> GemInList(List<ItemObject> addlist, List<ItemObject> countlist)
    {
        List<ItemObject> list = LHelp.mFastEquipCountSort(countlist);
        int start_index = addlist.Count ;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            int a = list[i].equipitemid;

            if (a > 0)
            {

                addlist.Insert(start_index, list[i]);
                start_index++;
            }

            else
                addlist.Add(list[i]);

        }

        return addlist;
    }

    /// <summary>
    /// Front block holds items whose itemnum reaches the recipe's piecenum, looked up by itemid;
    /// the walk runs from the end as in EquipInList. Every itemid needs a recipe entry, since the
    /// lookup result is used directly. For example, with piecenum 10, itemnum 10 goes to the front
    /// and 9 goes after.
    /// </summary>
    private List<ItemObject> PieceInList(List<ItemObject> addlist, List<ItemObject> countlist)
    {

        List<ItemObject> list = LHelp.mFastEquipCountSort(countlist);
        int start_index = addlist.Count;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            int num = ConfigManager.Instance.RecipeidConfigClass.GetData(list[i].itemid).piecenum;

            if (list[i].itemnum >= num)
            {
                addlist.Insert(start_index, list[i]);
                start_index++;
                Debug.LogError("count :" + addlist.Count + " inset_index" + start_index + " id" +list[i].itemid);

            }

            else
                addlist.Add(list[i]);


        }

        return addlist;
    }

    /// <summary>
    /// Each tab handler maps its off sprite to a fixed ChangePanel number from 1 to 5.
    /// </summary>
    private void OpenHero(GameObject go)
    {
        ChangePanel(1);
    }

    private void OpenEquipment(GameObject go)
    {
        ChangePanel(2);
    }

    private void OpenGem(GameObject go)
    {
        ChangePanel(3);
    }

    private void OpenmProp(GameObject go)
    {
        ChangePanel(4);
    }

    private void OpenPatch(GameObject go)
    {
        ChangePanel(5);
    }



    public override void Destroy()
    {
        // RemoveListener reads the off sprites, so it must run before these references are
        // cleared. base.Destroy runs last.
        RemoveListener();
        mScrollView = null;
        mUigrid = null;
        mHeroItem = null;
        mEquipmentItem = null;
        mGemItem = null;
        mPatchItem = null;
        mPropItem = null;
        mHeroOn = null;
        mHeroOff = null;
        mEquipmentOn = null;
        mEquipmentOff = null;
        mGemOn = null;
        mGemOff = null;
        mPatchOn = null;
        mPatchOff = null;
        mPropOn = null;
        mPropOff = null;
        mHeroli = null;
        mEquipmentli = null;
        mGemli = null;
        mPropli = null;

        base.Destroy();
            
    }









}
