/*
 * Shows one purchasable hero slot: icon, name, a power value from attack and hp, stars by quality,
 * and a price whose display depends on the slot's PosRoleData cost type. mIndex both selects the
 * PosRoleData and decides which purchase path ShopBtn takes. Depending on
 * GameConfig.GetGreenVersion(), slots 1 to 3 either pay in-game through costMoneyGet or open the
 * SeldedexChargeController dialog. The in-game path deducts diamonds or gold, and ConfirmAdd then
 * grants the rewards listed in a ChargeData entry. Slot 4 goes through DXIGame.Pay or
 * DragonNewGiftController. The NpcObject's isLock flag decides whether the buy button or the
 * already marker is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopHeroCell : UIDragItem
{
    private int mIndex;
    private NpcObject mData;
    private HeroData mHeroData;

    private PosRoleData mPosdata;

    private AsynTexture mIcon;
    private UILabel mNameLabel;
    private UILabel mFightLabel;
    private GameObject[] mStars;
    private GameObject mShopBtn;
    private UISprite mShopBtnSprite;
    private UILabel mShopBtnLabel1;
    private UILabel mShopBtnLabel2;
    private Transform mAlready;

    public ShopHeroCell()
    {

    }

    public static ShopHeroCell CreateHeroItem(int _index, NpcObject _data, DragItemData _parameter)
    {
        ShopHeroCell cell = new ShopHeroCell();
        cell.mIndex = _index;
        cell.mData = _data;
        cell.CreatDragItem(_parameter);
        return cell;
    }

    public override void Init()
    {
        base.Init();
        mIcon = eg.FindChild("pic").GetComponent<AsynTexture>();
        mNameLabel = eg.FindChild("Label1").GetComponent<UILabel>();
        mFightLabel = eg.FindChild("Label2").GetComponent<UILabel>();
        mShopBtn = eg.FindChild("btn").gameObject;
        mShopBtnSprite = eg.FindChild("btn/sprite").GetComponent<UISprite>();
        mShopBtnLabel1 = eg.FindChild("btn/Label1").GetComponent<UILabel>();
        mShopBtnLabel2 = eg.FindChild("btn/Label2").GetComponent<UILabel>();
        mStars = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            mStars[i] = eg.FindChild("staron/" + i).gameObject;
        }
        mAlready = eg.FindChild("already");
        SetData();
        RisEventListener();
    }

    private void SetData()
    {
        mHeroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(mData.npcId);
        mIcon.SetData(mHeroData.icon, Vector3.one);
        mNameLabel.text = mHeroData.name;
        int attack = mData.GetNpcAttack();
        int hp = mData.GetNpcHp();
        mFightLabel.text = LHelp.GetHeroPower(attack, hp).ToString();
        mPosdata = ConfigManager.Instance.HeroConfigClass.GetPosDataByIndex(mIndex);
        // Cost type 1 appears as formatted money text in Label1. Every other type shows the plain
        // number in Label2 and enables btn/sprite; costMoneyGet charges type 2 in diamonds and
        // type 3 in gold.
        if (mPosdata.CostType == 1)
        {
            mShopBtnLabel1.text = string.Format(TextItemManager.getInstance().GetText("costmoney_format2"), mPosdata.CostNum);
            mShopBtnLabel1.gameObject.SetActive(true);
            mShopBtnSprite.gameObject.SetActive(false);
            mShopBtnLabel2.gameObject.SetActive(false);
        }
        else
        {
            mShopBtnLabel2.text = mPosdata.CostNum.ToString();
            mShopBtnLabel1.gameObject.SetActive(false);
            mShopBtnSprite.gameObject.SetActive(true);
            mShopBtnLabel2.gameObject.SetActive(true);
        }
        ChangeBtnType(mData.isLock);
        SetStar(mHeroData.quality);
    }

    /// <summary>
    /// A locked hero shows the buy button and hides the already marker. An unlocked hero shows the
    /// marker and hides the button, so an owned hero cannot be bought again from this cell.
    /// </summary>
    public void ChangeBtnType(bool isLock)
    {
        if (isLock)
        {
            mAlready.gameObject.SetActive(!isLock);
            mShopBtn.SetActive(isLock);
        }
        else
        {
            mAlready.gameObject.SetActive(!isLock);
            mShopBtn.SetActive(isLock);
        }
    }

    private void SetStar(int _num)
    {
        // Activates the first _num star objects; for example, quality 4 lights stars 0 to 3. Stars
        // from _num onward are not touched here.
        for (int i = 0; i < _num; i++)
        {
            mStars[i].SetActive(true);
        }
    }

    private void RisEventListener()
    {
        UIEventListener.Get(mShopBtn).onClick = ShopBtn;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mShopBtn).onClick = null;
    }

    private void costMoneyGet()
    {
        // Cost types other than 2 and 3 do nothing. Each branch accepts a balance equal to
        // CostNum, deducts it, grants the rewards through ConfirmAdd and dispatches
        // Event_ChangeRoleDia. When the balance is short, it calls the LHelp shortage handler for
        // the current green version instead.
        if (mPosdata.CostType == 2 || mPosdata.CostType == 3)
        {
            if (mPosdata.CostType == 2)
            {
                int m = ServiceManager.ServiceScene.GetMainRole().GetDiamond();
                if (m >= mPosdata.CostNum)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddDiamond(-mPosdata.CostNum);
                    ConfirmAdd();
                    IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
                }
                else
                {
                    LHelp.GreenVersionNotDiamondCase(GameConfig.GetGreenVersion(), null);
                }

            }
            else if (mPosdata.CostType == 3)
            {
                int m = ServiceManager.ServiceScene.GetMainRole().GetGold();
                if (m >= mPosdata.CostNum)
                {
                    ServiceManager.ServiceScene.GetMainRole().AddGold(-mPosdata.CostNum);
                    ConfirmAdd();
                    IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRoleDia, null);
                }
                else
                {
                    LHelp.GreenVersionNotGoldCase(GameConfig.GetGreenVersion());
                }
                   
            }
        }
    }

    private void ShopBtn(GameObject go)
    {
        // The event and the dialog path are set before any branch, so they happen even for slots
        // outside 1 to 4 or version values outside 0 to 2.
        IClientEventManager.ClientDispatcher.DispatchEvent(ShopController.Event_ChangeRole, mIndex);
        SeldedexChargeController.getInstance().SetPath("force/uinew/shopping/shopping");
        if (mIndex == 1)
        {
            // Slots 1, 2 and 3 follow the same rule. Versions 0 and 2 pay with in-game currency.
            // Version 1 passes 5, the first hero id, the cost, the cost type and the PayCode to
            // the charge dialog.
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    costMoneyGet();
                    break;
                case 1:
                    SeldedexChargeController.getInstance().SetChargeInfo(5, mPosdata.GetFirstHeroId(), mPosdata.CostNum, mPosdata.CostType, mPosdata.PayCode);
                    SeldedexChargeController.getInstance().InitUI();
                    break;
                case 2:
                    costMoneyGet();
                    break;
            }

        }
        else if (mIndex == 2)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    costMoneyGet();
                    break;
                case 1:
                    SeldedexChargeController.getInstance().SetChargeInfo(5, mPosdata.GetFirstHeroId(), mPosdata.CostNum, mPosdata.CostType, mPosdata.PayCode);
                    SeldedexChargeController.getInstance().InitUI();
                    break;
                case 2:
                    costMoneyGet();
                    break;
            }
        }
        else if (mIndex == 3)
        {
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    costMoneyGet();
                    break;
                case 1:
                    SeldedexChargeController.getInstance().SetChargeInfo(5, mPosdata.GetFirstHeroId(), mPosdata.CostNum, mPosdata.CostType, mPosdata.PayCode);
                    SeldedexChargeController.getInstance().InitUI();
                    break;
                case 2:
                    costMoneyGet();
                    break;
            }
        }

        else if (mIndex == 4)
        {

            // Slot 4 does not use the PosRoleData cost. Versions 0 and 2 start DXIGame.Pay for
            // "SuperDragon" and mark entry 1051 through SetAstrictshop straight after the call.
            // Version 1 opens the dragon gift controller for id 1051.
            switch (GameConfig.GetGreenVersion())
            {
                case 0:
                    DXIGame.Pay("SuperDragon", "force/uinew/shopping/shopping");
                    ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1051 + "");
                    break;
                case 1:
                    DragonNewGiftController.GetInstance().Id = 1051;
                    DragonNewGiftController.GetInstance().InitUI();
                    break;
                case 2:
                    DXIGame.Pay("SuperDragon", "force/uinew/shopping/shopping");
                    ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1051 + "");
                    break;
            }
        }

    }

    private void ConfirmAdd()
    {


        // Plays the purchase sound, then picks the reward entry by the slot's first hero id:
        // 3000002 reads charge 1027 and 3000003 reads charge 1028.
        ShopController.getInstance().PlayBuySuccessedSound();
        ChargeData data = null;
        if (mPosdata.GetFirstHeroId() == 3000002)
        {
            data = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1027);
        }
        else if (mPosdata.GetFirstHeroId() == 3000003)
        {
            data = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1028);
        }
        List<CarbonReward> list = new List<CarbonReward>();
        // items is a semicolon-separated list of comma triples in the form type,id,num. For
        // example, "4,7,1;2,0,500" parses into a hero reward for id 7 and a coin reward of 500;
        // int.Parse throws on a part that is not a number.
        string _str = data.items;
        string[] _spli = _str.Split(';');
        for (int a = 0; a < _spli.Length; a++)
        {
            CarbonReward pac = new CarbonReward();
            string[] npacker = _spli[a].Split(',');
            pac.type = int.Parse(npacker[0]);
            pac.id = int.Parse(npacker[1]);
            pac.num = int.Parse(npacker[2]);
            list.Add(pac);
        }
        string content = string.Empty;
        // Type 2 adds coins, type 1 adds gold, type 6 adds baby experience, type 3 adds only items
        // 4002 to 4004, and type 4 unlocks a hero. Rewards of other types are not granted here.
        for (int i = 0; i < list.Count; i++)
        {
            CarbonReward gd = list[i];
            if (gd.type == 2)
            {
                ServiceManager.AddCoin(gd.num);
                content = string.Format(TextItemManager.getInstance().GetText("coin_formation"), gd.num);
            }
            else if (gd.type == 1)
            {
                ServiceManager.AddGold(gd.num);
                content = string.Format(TextItemManager.getInstance().GetText("gold_formation"), gd.num);
            }
            else if (gd.type == 6)
            {
                ServiceManager.ServiceScene.GetMainRole().AddBabyExp(gd.num);
                content = string.Format(TextItemManager.getInstance().GetText("babyexp_formation"), gd.num);
            }
            else if (gd.type == 3)
            {
                if (gd.id == 4002 || gd.id == 4003 || gd.id == 4004)
                {
                    ServiceManager.AddItem(gd.id, gd.num);
                    ItemsData itdata1 = ConfigManager.Instance.ItemsConfigClass.GetItemData(gd.id);
                    content = itdata1.name + "x" + gd.num;
                }
            }
            else if (gd.type == 4)
            {
                NpcObject npdata = ServiceManager.ServiceScene.GetMainRole().GetNpcByNpcId(gd.id);
                // The hero is saved through InsertNpcInfo only when it was still locked. If it is
                // a baby and no baby is in the formation yet, it is placed there. In every type 4
                // case, Event_BuyHeroSuccess is dispatched with the hero id.
                if (npdata.isLock)
                {
                    npdata.isLock = false;
                    ServiceManager.InsertNpcInfo(npdata);
                }
                if (npdata.isBaby == 1)
                {
                    NpcObject npcdata = ServiceManager.ServiceScene.GetMainRole().GetFormationBabyNpc();
                    if (npcdata == null)
                        ServiceManager.ServiceScene.GetMainRole().SetBabyFormationOn(npdata);
                }
                HeroData hdata = ConfigManager.Instance.HeroConfigClass.GetHeroData(gd.id);

                content = hdata.name;

                IClientEventManager.ClientDispatcher.DispatchEvent("Event_BuyHeroSuccess", gd.id);
            }
        }
        // The gain hint receives the whole parsed list, including entries that the loop above did
        // not grant.
        GainHintController.getInstance().InitUI(list);
    }

    public override void OnDestroy()
    {
        // Clears the button handler and drops the NpcObject and HeroData references after base
        // teardown.
        base.OnDestroy();
        RemoveListener();
        mData = null;
        mHeroData = null;

    }
}
