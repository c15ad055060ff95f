/*
 * Fills a hero card for the team formation list from an NpcObject: hero config supplies quality
 * frames, star count, nature badge, name and portrait, and the main role's attack and hp give a
 * power number drawn with digit sprites. Clicking the card opens hero detail in mode 3 for this
 * NPC. Clicking its button moves the hero into the slot of the formation controller's previous
 * item, taking off any hero already there, and broadcasts SetHeroPosition. OnDestroy detaches both
 * handlers when isSpawn is set, before base cleanup.
 */
using UnityEngine;
using System.Collections;

public class HeroCardItem : UIDragItem
{
    public NpcObject data;
    GameObject mFormationBtn;
    Transform mStarTrans;
    UILabel mName;
    UILabel mPower;
    UILabel mLevel;
    UISprite mPorpType;

    public static HeroCardItem CreatItem(NpcObject _data, DragItemData _parameter)
    {
        // The NpcObject is assigned before CreatDragItem, since Init reads data.
        HeroCardItem item = new HeroCardItem();
        item.data = _data;
        item.CreatDragItem(_parameter);
        return item;
    }

    public override void Init()
    {
        base.Init();

        mFormationBtn = eg.FindChild("btn").gameObject;
        mStarTrans = eg.FindChild("stars");
        mLevel = eg.FindChild("level").GetComponent<UILabel>();
        mName = eg.FindChild("name").GetComponent<UILabel>();
        
        // Looked up by npcId; quality drives the frame sprites and stars, natural the tag badge.
        HeroData herodata = ConfigManager.Instance.HeroConfigClass.GetHeroData(data.npcId);

        //头像框
        Transform bg = eg.FindChild("bg");

        bg.FindChild("top/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(herodata.quality);
        bg.FindChild("top/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityTopSpriteName(herodata.quality);
        bg.FindChild("btm/l").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(herodata.quality);
        bg.FindChild("btm/r").GetComponent<UISprite>().spriteName = LHelp.GetQualityBtmSpriteName(herodata.quality);
        bg.FindChild("centre").GetComponent<UISprite>().spriteName = LHelp.GetQualityCentreSpriteName(herodata.quality);

        // natural 0 hides the tag badge; any other value shows it with a matching sprite.
        if (herodata.natural == 0)
        {
            this.eg.FindChild("tag").transform.gameObject.SetActive(false);
        }
        else
        {
            this.eg.FindChild("tag").transform.gameObject.SetActive(true);
            this.eg.FindChild("tag/nature").GetComponent<UISprite>().spriteName = LHelp.GetNatualSpriteName(herodata.natural);
        }

        //战力:
        int attack = ServiceManager.ServiceScene.GetMainRole().GetHeroAttack(data, 0);
        int hp = ServiceManager.ServiceScene.GetMainRole().GetHeroHp(data, 0);

        // Power is derived from the main role's attack and hp for this NPC, both read with a
        // second argument of 0.
        int power = LHelp.GetHeroPower(attack, hp);

        Transform mNum = this.eg.FindChild("power/num");
        // Index 0 holds the child named "5" and index 5 the child named "0", so the array runs in
        // the reverse of the child names.
        UISprite[] mSpriteNums = new UISprite[6];
        mSpriteNums[0] = mNum.FindChild("5").GetComponent<UISprite>();
        mSpriteNums[1] = mNum.FindChild("4").GetComponent<UISprite>();
        mSpriteNums[2] = mNum.FindChild("3").GetComponent<UISprite>();
        mSpriteNums[3] = mNum.FindChild("2").GetComponent<UISprite>();
        mSpriteNums[4] = mNum.FindChild("1").GetComponent<UISprite>();
        mSpriteNums[5] = mNum.FindChild("0").GetComponent<UISprite>();

        // Shifts the number left 17 units per unused slot of six: power 1234 has 4 digits, so
        // mulitple = 2 and x = -34. x is reset to 0 first so it does not build on an earlier
        // offset; more than six digits gives a negative mulitple and a shift right.
        int mulitple = mSpriteNums.Length - power.ToString().Length;
        Vector3 firstVec = mNum.localPosition;
        firstVec.x = 0;
        firstVec.x = firstVec.x - mulitple * 17;
        mNum.localPosition = firstVec;
        LHelp.SetFightPowerNum("gj", LabelHelp.ParseNum(power), mSpriteNums);

        mLevel.text = "Lv:" + data.level;
        mName.text = herodata.name;

        int quality = herodata.quality;

        // Stars 1 to 6 are shown up to quality: quality 4 shows 1 to 4 and hides 5 and 6, quality
        // 0 hides all. Children named "1" to "6" must exist.
        for (int i = 1; i <= 6; i++)
        {
            if (quality >= i)
            {
                mStarTrans.FindChild(i.ToString()).gameObject.SetActive(true);
            }
            else
            {
                mStarTrans.FindChild(i.ToString()).gameObject.SetActive(false);
            }
        }

        eg.FindChild("pic").GetComponent<AsynTexture>().SetData(herodata.modelicon, Vector3.one);

        RisEventListener();
    }

    void RisEventListener()
    {
        UIEventListener.Get(mFormationBtn).onClick = FormationEvent;
        // The whole card opens details, the button places the hero.
        UIEventListener.Get(root).onClick = ShowFormationInfo;
    }

    void RemoveListener()
    {
        UIEventListener.Get(mFormationBtn).onClick = null;
        UIEventListener.Get(root).onClick = null;
    }

    void ShowFormationInfo(GameObject go)
    {
        HeroDetailController.getInstance().SetType(3);
        HeroDetailController.getInstance().SetData(data);
        HeroDetailController.getInstance().InitUI();
    }

    void FormationEvent(GameObject go)
    {
        // The target slot comes from the previous item; its current hero, if any, is taken off
        // before this one is put on at the same index.
        FormationItem item = TeamFormationController.getInstance().GetPreItem();
        int index = item.Position;
        NpcObject preNpc = (NpcObject)item.data;
        if (preNpc != null)
        {
            ServiceManager.ServiceScene.GetMainRole().SetHeroFormationOff(preNpc);
        }
        ServiceManager.ServiceScene.GetMainRole().SetHeroFormationOn(data, index);
        // Payload is [slot index, NpcObject].
        ArrayList list = new ArrayList();
        list.Add(index);
        list.Add(data);
        Debug.LogError(data.npcId);
        TeamFormationController.getInstance().DispatchEvent("SetHeroPosition", list);
    }

    public override void OnDestroy()
    {
        // Handlers and references are cleared only when isSpawn is set.
        if (isSpawn)
        {
            RemoveListener();
            mFormationBtn = null;
            mStarTrans = null;
            mLevel = null;
            mPower = null;
            mName = null;
        }
        base.OnDestroy();
    }

}
