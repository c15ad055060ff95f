/*
 * Drives a boss health display made of stacked HP bars plus a second "yz" gauge. CreatBossHp
 * stores the root, id and max HP, then Init finds the sprites and SetData loads the NPC's name,
 * icon and bar count from config. ChangeHp chooses which stacked bar is active and sizes it, and
 * OnUpdate then shrinks the background sprite toward that bar a step at a time. OnUpdate must
 * therefore run every frame after ChangeHp. ReSetBoss reuses the same sprites for another boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossHpData {

    /// <summary>
    /// Full pixel width of one HP bar; every bar width is scaled from it.
    /// </summary>
    const int HpWith = 410;
    const int HpWithDisMin = 28;


    public int HpMax;

    /// <summary>
    /// Number of bars already emptied; ChangeHp compares it with the new index to detect a switch
    /// to the next bar.
    /// </summary>
    int HpBarIndex;
    int HpBarNum;
    int HpBarMax;
    int HpBarCurrent;
    /// <summary>
    /// True while the background is still sliding down to the bar; OnUpdate clears it.
    /// </summary>
    bool Change;

    /// <summary>
    /// Float width of the trailing background, and how far it moves each frame.
    /// </summary>
    float oldWidth;
    float changeWidth;

    GameObject root;

    UISprite mYZBar;
    UISprite mHpBar;
    UISprite mHpBarBG; 
    GameObject mHpBarShader;
    UISprite mBarNumLabel;
    AsynTexture mBossIcon;
    UILabel mBossLabel;

    int HeroId;
    NpcData npcdata;

    /// <summary>
    /// Sprites powerbg1 to powerbg10; entry 0 is the same object as mHpBarShader.
    /// </summary>
    List<UISprite> mHpBgList;




    /// <summary>
    /// The fields must be set before Init, because SetData reads HeroId and SetHpData reads HpMax.
    /// </summary>
    public static BossHpData CreatBossHp(GameObject _root, int _id,int _maxHp)
    {
        BossHpData adHp = new BossHpData();
        adHp.root = _root;
        adHp.HeroId = _id;
        adHp.HpMax = _maxHp;
        adHp.Init();

        return adHp;
    }

    public void ReSetBoss(int _id, int _maxHp)
    {
        HeroId = _id;
        HpMax = _maxHp;
       
        HpBarIndex = 0;
        Init();
        oldWidth = 0;
        HpBarNum = 0;
        HpBarMax = 0;

        // Init points mHpBar back at the "power" sprite, and ChangeHp may have hidden layers while
        // switching, so both are shown again here.
        mHpBar.gameObject.SetActive(true);
        mHpBarShader.gameObject.SetActive(true);

        mHpBarShader.GetComponent<UISprite>().width = HpWith;
        mHpBarBG.width = HpWith;

        for (int i = 1; i < 11; i++)
        {
            mHpBgList.Add(root.transform.FindChild("power/hp/powerbg" + i).GetComponent<UISprite>());
            mHpBgList[i].width = HpWith;
        }
        SetData();
    }

    private void SetData()
    {
        npcdata = ConfigManager.Instance.NpcConfigClass.GetNpcData(HeroId);
        mHpBar.width = HpWith;

        mBossLabel.text = npcdata.name;
        mBossIcon.ClearData();
        mBossIcon.SetData(npcdata.icon, Vector3.one);
        Change = false;
        SetHpData();

        root.SetActive(true);
    }

    private void Init()
    {
        mHpBar = root.transform.FindChild("power/hp/power").GetComponent<UISprite>();
        mHpBarBG = root.transform.FindChild("power/hp/powerbg").GetComponent<UISprite>();
        mHpBarShader = root.transform.FindChild("power/hp/powerbg1").gameObject;
        mBarNumLabel = root.transform.FindChild("power/hp/barnum/num").GetComponent<UISprite>();
        mHpBarShader.GetComponent<UISprite>().spriteName = "health3";
        mBossLabel = root.transform.FindChild("name").GetComponent<UILabel>();

        mBossIcon = root.transform.FindChild("hero/rolepic").GetComponent<AsynTexture>();

        mYZBar = root.transform.FindChild("power/yz/power").GetComponent<UISprite>();

        mHpBgList = new List<UISprite>();
        for (int i = 1; i < 11; i++)
            mHpBgList.Add(root.transform.FindChild("power/hp/powerbg" + i).GetComponent<UISprite>());


        SetData();
    }

    /// <summary>
    /// The step is subtracted as a float and floored, so small per-frame steps still add up. Once
    /// the background reaches or passes the bar it snaps to the bar's width and stops.
    /// </summary>
    public void OnUpdate()
    {


        if (Change)
        {
            oldWidth -= changeWidth;
            mHpBarBG.width = Mathf.FloorToInt(oldWidth);

            if (mHpBarBG.width <= mHpBar.width)
            {
                Change = false;
                changeWidth = 0;
                mHpBarBG.width = mHpBar.width;
            }
        }
    }



    public void SetHpData()
    {
        // Splits HpMax evenly over hpbarnum + 1 bars. For example, HpMax 1000 and hpbarnum 4 give
        // five bars of 200 each, with the counter showing "h4".
        HpBarMax = HpMax / (npcdata.hpbarnum + 1);
        HpBarNum = npcdata.hpbarnum;
        HpBarCurrent = HpBarMax;

        mBarNumLabel.spriteName = "h" + HpBarNum;
    }
    public void ChangeYZ(int max_yz,int current_yz)
    {
        // Scales the gauge to 242 pixels. For example, max 100 and current 37 give floor(89.5) =
        // 89. At zero the gauge is hidden and the sibling "state" object is shown instead.
        mYZBar.width = Mathf.FloorToInt(242f * current_yz / max_yz);
        if (current_yz <= 0)
        {
            mYZBar.gameObject.SetActive(false);
            mYZBar.transform.parent.FindChild("state").gameObject.SetActive(true);
        }
        else
        {
            if (mYZBar.gameObject.activeSelf == false)
            {
                mYZBar.gameObject.SetActive(true);
                mYZBar.transform.parent.FindChild("state").gameObject.SetActive(false);
            }
            if (current_yz == max_yz)
            {
                mYZBar.width = 242;
            }
        }
    }

    public void ChangeHp(int currentHp)
    {
        if (currentHp <= 0)
        {
            currentHp = 0;
            mHpBarBG.width = 0;
            mHpBar.width = 0;
        }

        // With 200 HP per bar and HpBarNum 4, currentHp 650 gives index 4 - 3 = 1 and HpBarCurrent
        // 650 - 3*200 = 50, so the width is floor(410*50/200) = 102. Full HP gives index 0 and a
        // full bar.
        int index = Mathf.Max(0, HpBarNum - (currentHp / HpBarMax));

        HpBarCurrent = Mathf.Min(HpBarMax, currentHp - ((HpBarNum - index) * HpBarMax));

        Change = true;

        mHpBar.width = Mathf.FloorToInt((float)HpWith * HpBarCurrent / HpBarMax);
        if (index != HpBarIndex)
        {
            HpBarIndex = index;
            mHpBar.gameObject.SetActive(false);
            // The sprite used is entry HpBarNum - index, so at zero HP entry 0 is active. NGUI
            // draws the higher depth on top.
            mHpBar = mHpBgList[HpBarNum - index];
            mHpBar.gameObject.SetActive(true);
            mHpBar.depth = 11;

            mBarNumLabel.spriteName = "h" + (HpBarNum - HpBarIndex);


            // The layer behind is given whichever of the two sprite names the new active bar does
            // not use.
            if (mHpBar.spriteName == "ptscrollbar02")
            {
                mHpBarShader.GetComponent<UISprite>().spriteName = "health3";
            }
            else if (mHpBar.spriteName == "health3")
            {
                mHpBarShader.GetComponent<UISprite>().spriteName = "ptscrollbar02";
            }


        }

        // Width the bar now has, divided by the target frame rate, so OnUpdate moves the
        // background in per-frame steps.
        changeWidth = (float)HpWith * (float)HpBarCurrent / (float)HpBarMax;

        changeWidth /= Application.targetFrameRate;

        Change = true;

        // The trail starts from the background's current width.
        oldWidth = mHpBarBG.width;
    }

    public void OnDestroy()
    {
        mHpBar = null;
        mHpBarBG = null;
        mBarNumLabel = null;
        mBossLabel = null;
        mBossIcon = null;
        npcdata = null;
        mHpBgList.Clear();
        mHpBgList = null; 
    }
	
}
