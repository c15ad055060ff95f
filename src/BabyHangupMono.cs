/*
 * Holds two per-frame scripts for the baby hangup screen. BabyHangupMono keeps the tab scroll bar
 * and can nudge its value by 0.002 in either direction. BabaHangUpMono runs a countdown set by
 * Init: each Update subtracts Time.fixedDeltaTime, the label is refreshed about once per
 * accumulated second, and when the time runs out it dispatches Event_ChooseBabyHangupId with its
 * id.
 */
using UnityEngine;

public class BabyHangupMono : IMonoBase {

    private UIScrollBar mTabScrollBar;

    private float mTabTime;

    public void SetTabScrollBar(UIScrollBar _bar)
    {
        mTabScrollBar = _bar;
    }

    private void ClicklLeft()
    {
        mTabScrollBar.value -= 0.002f;
    }

    private void ClickReght()
    {
        mTabScrollBar.value +=  0.002f;
    }
    public override void Update()
    {
        base.Update();
    }
}
public class BabaHangUpMono : IMonoBase
{
    private float mIndex;//时间累加器
    private float timeremaining;
    private UILabel mLabel;
    private int mId;
    private bool IsChange;
    private int mCurrentTimeMin;

    public int CurrentTimeMin 
    {
        get
        {
            return mCurrentTimeMin;
        }
    }

    public void Init(int _time,UILabel _label,int _id)
    {
        timeremaining = _time;
        mCurrentTimeMin = LHelp.GetTimeMinute(_time);
        mLabel = _label;
        mId = _id;       
    }
    public override void Update()
    {
        base.Update();
        mIndex += Time.fixedDeltaTime;
        timeremaining -= Time.fixedDeltaTime;
        if (timeremaining>0)
        {
            if (mIndex>=(float)1)
            {
                // The accumulator is reset to 0 rather than reduced by 1, so any time past the
                // full second is dropped.
                mIndex = 0;
                SetLabel();
            }
        }
        else
        {            
            // IsChange is never reset, not even by Init, so an instance dispatches the event at
            // most once.
            if (!IsChange)
            {
                IsChange = true;
                //发送消息
                IClientEventManager.ClientDispatcher.DispatchEvent(BabyHangupController.Event_ChooseBabyHangupId, mId);
            }           
        }
    }

    /// <summary>
    /// Init sets CurrentTimeMin from the time it is given; after that it only changes here. It holds
    /// its last value between refreshes, and a countdown without a label keeps Init's value.
    /// </summary>
    private void SetLabel()
    {
        if (mLabel!=null)
        {
            mLabel.text = LHelp.GetTimeFormal((int)timeremaining);
            mCurrentTimeMin = LHelp.GetTimeMinute((int)timeremaining);
        }
       
    }
}
