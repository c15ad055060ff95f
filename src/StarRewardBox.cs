/*
 * Shows one star reward chest. CreatReward binds a StarRewardState to a prefab, and Init finds the
 * chest sprite and effect, draws the state and hooks a click. A click hands the state to
 * RewardBoxController, opens its UI and waits for RewardBoxClose. The state sent with that event
 * replaces the current one and redraws the chest.
 */
using UnityEngine;

public class StarRewardBox
{
    public GameObject root;
    public Transform transform;
    public UISprite rewardpic;
    public int State = 0;
    public StarRewardState rewarddata;
    private GameObject mEffect;
    private int mType;
   
    public StarRewardBox()
    {
     
    }

    public static StarRewardBox CreatReward(StarRewardState reward, GameObject model)
    {
        StarRewardBox srbox = new StarRewardBox();
        srbox.root = model;
        srbox.rewarddata = reward;
        srbox.transform = model.transform;
        srbox.Init();
        return srbox;
    }

    /// <summary>
    /// set data
    /// </summary>
    /// <param name="reward"></param>
    public void SetData(StarRewardState reward)
    {
        rewarddata = reward;
        // A null reward hides the whole chest; a state other than 1, 2 or 3 leaves the sprite as
        // it was.
        if (reward == null)
        {
            root.gameObject.SetActive(false);
        }else{
            root.gameObject.SetActive(true);
            State = rewarddata.state;

            // States 1 and 2 both show the closed chest and differ only in the effect, which state
            // 2 turns on; state 3 shows a darkened empty box.
            if (State == 2)
            {
                rewardpic.spriteName = "boxcolose";
                rewardpic.color = Color.white;
                mEffect.gameObject.SetActive(true);
            }
            else if (State == 1)   //open
            {
                rewardpic.spriteName = "boxcolose";
                rewardpic.color = Color.white;
                mEffect.gameObject.SetActive(false);
            }
            else if (State == 3)
            {
                rewardpic.spriteName = "boxempty";
                rewardpic.color = Color.black;
                mEffect.gameObject.SetActive(false);
            }
        }
    }

    public void Init()
    {
        rewardpic = transform.FindChild("pic").GetComponent<UISprite>();
        mEffect = transform.FindChild("effect").gameObject;
        // SetData uses rewardpic and mEffect, so both lookups have to come first.
        SetData(rewarddata);
        RisEventListener();
    }

    //RIS event
    private void RisEventListener()
    {
        UIEventListener.Get(rewardpic.gameObject).onClick = OnClickPic;
    }
    //remove listner
    private void RemoveListener()
    {
        UIEventListener.Get(rewardpic.gameObject).onClick = null;
    }

    private void OnClickPic(GameObject go)
    {
        RewardBoxController.getInstance().SetData(rewarddata);
        RewardBoxController.getInstance().InitUI();
        // GetRewardBoxRespon unsubscribes itself on the first close event, so it runs once per
        // subscription.
        RewardBoxController.getInstance().AddEventListener("RewardBoxClose", GetRewardBoxRespon);
        Debug.Log("ckick star reward : " + rewarddata.chapter + " " + rewarddata.starmaxnums);
    }

    private void GetRewardBoxRespon(object args)
    {
        RewardBoxController.getInstance().RemoveEventListener("RewardBoxClose", GetRewardBoxRespon);
        // args must be a StarRewardState; a null value hides the chest through SetData.
        StarRewardState data = (StarRewardState)args;
        SetData(data);
    }

    public void OnDestory()
    {
        // Removes the handler while rewardpic is still set, because RemoveListener reaches the
        // sprite through it.
        RemoveListener();
        root = null;
        transform = null;
        rewardpic = null;
        rewarddata = null;
    }
}
