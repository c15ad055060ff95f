/*
 * Per-frame countdown for the revive prompt. Each whole second it decrements the count and updates
 * the label, while the slider drains continuously. When the count reaches zero it closes the
 * prompt and loses the fight. It also refills FightReliveController.ClickNum over time.
 */
using UnityEngine;

public class FightReliveTimerMono : IMonoBase {

    private float mIndex;
    private float mRate;
    private  int mTime;
    public float mFixedTime;
    UILabel mLabel;
    UISlider mBar;
    public FightReliveTimerMono() { }

    public void Init(int _time, int _fixedtime) {
        mIndex = 0;
        mRate = 0f;
        mTime = _time;
        mFixedTime = _fixedtime;
        
    }

    public void SetUi(UISlider _bar, UILabel _label) {
        mBar=_bar;
        mLabel = _label;
    }

    public override void Awake()
    {
        base.Awake();
        if (mBar != null)
        {
            mBar.value = 1.0f;
        }
    }
    
    public override void Update()
    {
        base.Update();
        mIndex += Time.deltaTime;
        mRate += Time.deltaTime;
        if (mIndex >= 1f)
        {
            // Resets to zero instead of carrying the remainder, so each tick waits a full second
            // after the previous one.
            mIndex = 0;
            mTime--;
            // mLabel must be set through SetUi before the first tick, or this line throws.
            mLabel.text = IHelp.GetTimeFormal(mTime);
            if (mTime <= 0) {
                FightReliveController.getInstance().CloseUi();
                FightReliveController.getInstance().BlackCloseUi();
            }
        }
        if (mBar != null)
        {
            // Drains 1/mFixedTime per second: with 6, the bar goes from 1 to 0 in about six
            // seconds.
            mBar.value -= (1 / mFixedTime) * Time.deltaTime;
        }
        if (mRate >= FightReliveController.getInstance().MinusTime) {
            mRate = 0;
            // Adds one click every MinusTime seconds and stops adding once the count reaches 10.
            if (FightReliveController.getInstance().ClickNum < 10)
            {
                FightReliveController.getInstance().ClickNum ++;
            }
        }
    }
}
