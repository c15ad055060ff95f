/*
 * Backs the baby hangup popup. It is a lazily created singleton that opens UIBabyHangup and keeps
 * the player's current picks (scene name, chosen baby, left and right flags) for other code to
 * read. It also rolls rewards from config strings: GetOneRandomReward picks one group of weighted
 * entries at random, orders it with QuickSort and draws one entry by weight, while GetFixReward
 * and GetCurrencyReward parse a single Type,Id,Num entry and return null when it gives no amount.
 * InitBabyHangupMono creates and registers a BabyHangupMono once, and SetTabScrollBar passes the
 * tab scroll bar to it, so that call needs the mono to exist first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class BabyHangupController : IController {

    /// <summary>
    /// Set on the first GetInstance call; every later call returns the same object.
    /// </summary>
    public static BabyHangupController _self;

    private UIBabyHangup mUi;

    private bool mIsChooseBaby;

    private string mChooseSceneName;

    private HeroData mChooseBabyData;

    private bool mIsLeft;

    private bool mIsRight;

    /// <summary>
    /// Created and registered only by InitBabyHangupMono and null until then.
    /// </summary>
    private BabyHangupMono mBabyHangupMono;
    public static BabyHangupController GetInstance()
    {
        if (_self == null)
        {
            _self = new BabyHangupController();
        }
        return _self;
    }
    public override int GetAnchor()
    {
        return base.GetAnchor();
    }

    /// <summary>
    /// 是否压混层
    /// </summary>
    /// <returns></returns>
    public override bool GetPop()
    {
        return true;
    }

    /// <summary>
    /// 压混层的时候是否需要播放动画
    /// </summary>
    /// <returns></returns>
    public override int GetPopEffect()
    {
        return 0;
    }

    /// <summary>
    /// 位置偏移
    /// </summary>
    /// <returns></returns>
    public override Vector3 GetOffset()
    {
        return Vector3.zero;
    }

    public override string GetUIPath()
    {
        return "force/uinew/babyhangup/babyhangup";
    }

    /// <summary>
    /// Unlike most controllers here there is no GetUIInited check, so an existing UIBabyHangup is
    /// handed to base.InitUI again. DestroyUI does not clear mUi, so the same object is reused when
    /// the view is closed and reopened.
    /// </summary>
    public void InitUI()
    {
        if (mUi == null)
        {
            mUi = new UIBabyHangup();
        }
        base.InitUI(mUi);
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    public static string Event_ChangeBaby = "Event_ChangeBaby";
    public static string Event_RepChooseBaby = "Event_RepChooseBaby";
    public static string Event_ChangeScene = "Event_ChangeScene";

    public static string Event_ChooseBabyHangupId = "Event_ChooseBabyHangupId";

    public static string Event_BabyRisk = "Event_BabyRisk";

    /// <summary>
    /// Does nothing until InitUI has created mUi.
    /// </summary>
    public void PlayBuySuccessedSound()
    {
        if (mUi != null)
        {
            mUi.PlayBuySuccessedSound();
        }
    }
    /// <summary>
    /// 根据配置文件先取得奖励列表，然后按概率排序，进行抽奖
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public OneRewardData GetOneRandomReward(string _str)
    {
        string[] rewardSplit = _str.Split('|');   //格式：  Type1,Id1,Num1,概率;Type2,Id2,Num2,概率|...
        // Random.Range with int bounds excludes the upper bound, so each pipe-separated group is
        // equally likely; with 3 groups the index is 0, 1 or 2.
        int randomIndex = UnityEngine.Random.Range(0, rewardSplit.Length);
        string[] mRewardList = rewardSplit[randomIndex].Split(';');
        int AllProbability = 0;
        //按概率排序
        List<RandomReward> mSortRewardList = new List<RandomReward>();
        foreach (string mreward in mRewardList)
        {
            RandomReward _randomReward = new RandomReward();
            string[] strs = mreward.Split(',');
            // Each entry needs four comma-separated integers. int.Parse throws FormatException on
            // non-numeric text, and an entry with fewer fields throws IndexOutOfRangeException.
            _randomReward.Probability = int.Parse(strs[3]);
            AllProbability += _randomReward.Probability;
            _randomReward.RewardData = new OneRewardData(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
            mSortRewardList.Add(_randomReward);
        }

        // The count is passed as right because QuickSort treats right as one past the last index.
        QuickSort(ref mSortRewardList, 0, mSortRewardList.Count);

        // Weighted pick. For weights 10, 30 and 60 the total is 100 and the draw is 0..99. A draw
        // of 35 drops 10 to leave 25, and 25 is under 30, so the 30-weight entry wins.
        int tempAP = UnityEngine.Random.Range(0, AllProbability);
        RandomReward _tReward = new RandomReward();
        for (int i = 0; i < mSortRewardList.Count; i++)
        {
            // A draw equal to an entry's weight goes on to the next entry, so each entry gets as
            // many draws as its weight.
            if (tempAP >= mSortRewardList[i].Probability)
            {
                tempAP -= mSortRewardList[i].Probability;
            }
            else
            {
                _tReward.Probability = mSortRewardList[i].Probability;
                _tReward.RewardData = mSortRewardList[i].RewardData;
                break;
            }
        }
       
        return _tReward.RewardData;
    }
    /// <summary>
    /// 概率快速排序
    /// </summary>
    /// <param name="_rewardList"></param>
    /// <param name="left"></param>
    /// <param name="right"></param>
    private void QuickSort(ref List<RandomReward> _rewardList,int left,int right)
    {
        // Partitions around the Probability of the middle element, moving lower values toward the
        // left and higher ones toward the right, then recurses on [left, i) and [i + 1, right).
        // Because right is exclusive, j starts at right - 1. When the two swapped entries have
        // equal Probability, j steps back by one so the scan moves past them.
        if (left<right)
        {
            int i = left;
            int j = right-1;

            int mId = _rewardList[(left+right) / 2].Probability;
            while (true)
            {
                while (i < right && _rewardList[i].Probability < mId)
                {
                    i++;
                }
                while (j > 0 && _rewardList[j].Probability > mId)
                {
                    j--;
                }
                if (i == j)
                {
                    break;
                }
                RandomReward temp = new RandomReward();
                temp = _rewardList[i];
                _rewardList[i] = _rewardList[j];
                _rewardList[j] = temp;
                if (_rewardList[i].Probability == _rewardList[j].Probability)
                {
                    j -= 1;
                }
            }
            QuickSort(ref _rewardList, left, i);
            QuickSort(ref _rewardList, i + 1, right);
       }
    }

    /// <summary>
    /// 根据配置文件获取固定奖励
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public OneRewardData GetFixReward(string _str)
    {
        // Empty input gives null. Otherwise the string is Type,Id,Num, and a Num of 0 also gives
        // null: "1,2,0" yields no reward, while "1,2,5" yields one with count 5.
        if (_str!=string.Empty)
        {
            string[] strs = _str.Split(',');
            if (int.Parse(strs[2]) != 0)
            {
                OneRewardData fixReward = new OneRewardData(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
                return fixReward;
            }
            return null;
        }
        return null;
    }

    public OneRewardData GetCurrencyReward(string _str)
    {
        if (_str!=string.Empty)
        {
            string[] strs = _str.Split(',');
            // The third field is a min-max range, and the +1 makes the upper end reachable because
            // int Random.Range excludes it. For "1,2,5-10" the count is 5 to 10 inclusive. A range
            // of "0-3" draws 0, 1, 2 or 3, so it returns null a quarter of the time.
            string[] value = strs[2].Split('-');
            int targetValue = UnityEngine.Random.Range(int.Parse(value[0]), int.Parse(value[1])+1);
            if (targetValue==0)
            {
                return null;
            }
            OneRewardData currencyReward = new OneRewardData(int.Parse(strs[0]), int.Parse(strs[1]), targetValue);
            return currencyReward;
        }
        return null;
    }

    /// <summary>
    /// These properties store values with no checks, and the values survive DestroyUI because the
    /// controller is a singleton.
    /// </summary>
    public string ChooseSceneName
    {
        get
        {
            return mChooseSceneName;
        }
        set
        {
            mChooseSceneName = value;
        }
    }

    public bool isChooseBaby
    {
        get
        {
            return mIsChooseBaby;
        }
        set
        {
            mIsChooseBaby = value;
        }
    }

    public HeroData ChooseBabyData
    {
        get
        {
            return mChooseBabyData;
        }
        set
        {
            mChooseBabyData = value;
        }
    }

    public bool IsLeft
    {
        get
        {
            return mIsLeft;
        }
        set
        {
            mIsLeft = value;
        }
    }

    public bool IsRight
    {
        get
        {
            return mIsRight;
        }
        set
        {
            mIsRight = value;
        }
    }

    /// <summary>
    /// Builds the mono only once. DontDestroyOnLoad is set before registration, so the flag is
    /// already in place when SceneScriptManager receives the mono.
    /// </summary>
    public void InitBabyHangupMono()
    {
        if (mBabyHangupMono == null)
        {
            mBabyHangupMono = new BabyHangupMono();
            mBabyHangupMono.ClassName = "BabyHangupMono";
            mBabyHangupMono.DontDestroyOnLoad = true;
            SceneScriptManager.Reg(mBabyHangupMono);
        }
    }
    public void SetTabScrollBar(UIScrollBar _bar)
    {
        // Throws NullReferenceException if InitBabyHangupMono has not run yet.
        mBabyHangupMono.SetTabScrollBar(_bar);
    }
}
