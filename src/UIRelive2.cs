/*
 * Revive screen where tapping a button fills a heart. After enough taps a purchase starts:
 * "NewPlayer_Charge" if the gift-shop check for 1015 passes, otherwise "Relive_Charge". Setup
 * resets FightReliveController's click count and flags and hands it the slider and label to drive.
 * The pay callback, filtered by a fixed path, parses the bought charge's reward string, grants
 * each entry, closes through the controller and revives. A "-1" id closes and loses the fight.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRelive2 : UIBase
{
    private GameObject mAddBtn;

    private UISprite mBarbg;
    private UISlider mBar;
    private int mBarwidth;

    private int mFixedTime;
    private float mRatio;

    UILabel mBarLabel;

    UILabel mBtnLabel;

    UITexture mHeartOn;


    ChargeData mChargeData;
    UILabel mPriceLabel;//代价

    public override void OnInit()
    {
        base.OnInit();

        InitUI();
    }

    void InitUI()
    {
        mAddBtn = transform.FindChild("content/CC/content/btnok").gameObject;
        mBarbg = transform.FindChild("content/CC/content/bar/barbg").GetComponent<UISprite>();
        mBar = transform.FindChild("content/CC/content/bar/bar").GetComponent<UISlider>();
        mBarLabel = transform.FindChild("content/CC/content/bar/label").GetComponent<UILabel>();

        mBtnLabel = transform.FindChild("content/CC/content/btnok/label").GetComponent<UILabel>();

        mHeartOn = transform.FindChild("content/CC/content/heart/on").GetComponent<UITexture>();

        mPriceLabel = transform.FindChild("content/CC/content/bg/label").GetComponent<UILabel>();

        mChargeData = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1021);


        // Price text uses the sale of charge 1021, the same entry granted on a "Relive_Charge"
        // success.
        mPriceLabel.text = string.Format(TextItemManager.getInstance().GetText("packagecharge"), mChargeData.sale);

        // The button label stays hidden until the purchase is triggered.
        mBtnLabel.gameObject.SetActive(false);

        mHeartOn.fillAmount = 0;


        // Copies the controller's Time into this UI.
        mFixedTime = FightReliveController.getInstance().Time;
        // Each click decrements ClickNum and payment starts once it reaches 4, so on the sixth
        // click. The heart is then filled to 6 × 0.024 = 0.144.
        FightReliveController.getInstance().ClickNum = 10;

        FightReliveController.getInstance().IsShowPay = false;

        FightReliveController.getInstance().IsNoUi = false;

        // The controller drives the slider and its label from here on.
        FightReliveController.getInstance().InitMono(mBar, mBarLabel);
        
        RigEventListener();
    }

    #region ButtonEvent

    void RigEventListener()
    {
        UIEventListener.Get(mAddBtn).onClick = OnClickAdd;

        IClientEventManager.ClientDispatcher.AddEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void RemoveEventListener()
    {
        UIEventListener.Get(mAddBtn).onClick = null;

        IClientEventManager.ClientDispatcher.RemoveEventListener("Event_PayCallBack", OnPayCallBack);
    }

    void OnPayCallBack(object obj)
    {
        PayCallBackEventArgs callbackargs = obj as PayCallBackEventArgs;

        // Must match the path passed to DXIGame.Pay in OnClickAdd.
        if (callbackargs.uipath != "force/ui/fightherosui/reliveui2")
        { return; }
        string id = callbackargs.id;
        if (IAPPropID.IDContrains("Relive_Charge", id))
        {
            // Each ';' entry is "type,id,num"; a piece with fewer than three integer fields makes
            // the parse throw.
            string items = mChargeData.items;
            string[] itemss = items.Split(';');

            List<CarbonReward> itemlist = new List<CarbonReward>();

            foreach (string rewarddata in itemss)
            {
                CarbonReward reward = new CarbonReward();
                reward.type = int.Parse(rewarddata.Split(',')[0]);
                reward.id = int.Parse(rewarddata.Split(',')[1]);
                reward.num = int.Parse(rewarddata.Split(',')[2]);
                itemlist.Add(reward);
            }


            for (int i = 0; i < itemlist.Count; i++)
            {
                CarbonReward reward = itemlist[i];
                // Type 2 adds coins, 1 adds gold, 3 adds items except id 4005, and 4 adds an NPC
                // by id; other types are ignored.
                if (reward.type == 2)
                {
                    ServiceManager.AddCoin(reward.num);
                }
                else if (reward.type == 1)
                {
                    ServiceManager.AddGold(reward.num);
                }
                else if (reward.type == 3)
                {
                    if (reward.id != 4005)
                    {
                        ServiceManager.AddItem(reward.id, reward.num);
                    }
                }
                else if (reward.type == 4)
                {
                    ServiceManager.AddNPC(reward.id);
                }
            }

            // The UI is closed before the revive runs.
            FightReliveController.getInstance().CloseUi();
            FightManager.GetInstance().Relive();

           
        }
        else if (IAPPropID.IDContrains("NewPlayer_Charge", id))
        {
            // Grants the package from charge 1015 instead of mChargeData, after recording 1015 on
            // the main role through SetAstrictshop.
            ChargeData chargedata = ConfigManager.Instance.ChargeConfigClass.GetChargeData(1015);

            ServiceManager.ServiceScene.GetMainRole().SetAstrictshop(1015 + string.Empty);

            string items = chargedata.items;
            string[] itemss = items.Split(';');

            List<CarbonReward> itemlist = new List<CarbonReward>();

            foreach (string rewarddata in itemss)
            {
                CarbonReward reward = new CarbonReward();
                reward.type = int.Parse(rewarddata.Split(',')[0]);
                reward.id = int.Parse(rewarddata.Split(',')[1]);
                reward.num = int.Parse(rewarddata.Split(',')[2]);
                itemlist.Add(reward);
            }


            for (int i = 0; i < itemlist.Count; i++)
            {
                CarbonReward reward = itemlist[i];
                if (reward.type == 2)
                {
                    ServiceManager.AddCoin(reward.num);
                }
                else if (reward.type == 1)
                {
                    ServiceManager.AddGold(reward.num);
                }
                else if (reward.type == 3)
                {
                    if (reward.id != 4005)
                    {
                        ServiceManager.AddItem(reward.id, reward.num);
                    }
                }
                else if (reward.type == 4)
                {
                    ServiceManager.AddNPC(reward.id);
                }
            }
            FightReliveController.getInstance().CloseUi();
            FightManager.GetInstance().Relive();
        }
        else if (id == "-1")
        {
            // A "-1" id closes the screen and ends the fight as lost.
            FightReliveController.getInstance().CloseUi();
            FightManager.GetInstance().FightLose();
        }
    }

    void OnClickAdd(GameObject go)
    {
        mHeartOn.fillAmount += 0.024f;
        FightReliveController.getInstance().ClickNum--;

        if (FightReliveController.getInstance().ClickNum <= 4) {
            // Setting 1000 keeps later clicks from reaching the threshold again and starting a
            // second purchase while this screen is open.
            FightReliveController.getInstance().ClickNum = 1000;
            mBtnLabel.gameObject.SetActive(true);

            // When CheckGiftShopOverCount passes for 1015 with count 1, the new-player package is
            // offered in place of the plain revive.
            if (ServiceManager.ServiceScene.GetMainRole().CheckGiftShopOverCount(1015 + string.Empty, 1))
                DXIGame.Pay("NewPlayer_Charge", "force/ui/fightherosui/reliveui2");
            else
                DXIGame.Pay("Relive_Charge", "force/ui/fightherosui/reliveui2");

            // Marks on the controller that the payment prompt has been shown.
            FightReliveController.getInstance().IsShowPay = true;
        }
        
    }

    #endregion
    public override void Destroy()
    {
        base.Destroy();
        RemoveEventListener();
    }
}
