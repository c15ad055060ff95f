/*
 * Drives an HP bar with three child layouts. Init shows the Role child for type 0, Normal for type
 * 1 and Boss for any other type, and caches that child's power sprite, its label and the sprite's
 * full width. ChangeHp then adds a signed amount, clamps the result to 0..max and resizes the
 * sprite in proportion; Relive and ResetHp refill the bar.
 */
using UnityEngine;

public class NpcFightHp : MonoBehaviour {
    int mType;
    int mMaxHp;
    int mCurrentHp;
    GameObject mRole;
    GameObject mNormal;
    GameObject mBoss;

    UISprite hpPower;   //进度条的精灵
    UILabel mNameLabel;

    bool changing;
    int mMaxWidth;
    int mMinWidth;

    public void Init(int type, int maxHp, string name)
    {


        mNormal = transform.FindChild("Normal").gameObject;
        mRole = transform.FindChild("Role").gameObject;
        mBoss = transform.FindChild("Boss").gameObject;

        mType = type;
        if (type == 0)
        {
            mRole.SetActive(true);
            mBoss.SetActive(false);
            mNormal.SetActive(false);
            hpPower = mRole.transform.FindChild("power").GetComponent<UISprite>();
            mNameLabel = mRole.transform.FindChild("Label").GetComponent<UILabel>();
        }
        else if (type == 1)
        {
            mRole.SetActive(false);
            mBoss.SetActive(false);
            mNormal.SetActive(true);
            hpPower = mNormal.transform.FindChild("power").GetComponent<UISprite>();
            mNameLabel = mNormal.transform.FindChild("Label").GetComponent<UILabel>();
        }
        else
        {
            mRole.SetActive(false);
            mNormal.SetActive(false);
            mBoss.SetActive(true);
            hpPower = mBoss.transform.FindChild("power").GetComponent<UISprite>();
            mNameLabel = mBoss.transform.FindChild("Label").GetComponent<UILabel>();
        }
        mNameLabel.text = name;
        // The width at Init is taken as the full-health width that all later sizes scale from.
        mMaxWidth = hpPower.width;
        mMinWidth = hpPower.minWidth;
        changing = false;
        mMaxHp = maxHp;
        mCurrentHp = mMaxHp;
    }

	
	// Update is called once per frame
	void Update () {
	
	}

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ChangeHp(int hp)
    {
        // Positive values heal and negative values damage; the result is clamped before the bar is
        // redrawn.
        mCurrentHp += hp;

        if (mCurrentHp <= 0)
        {
            mCurrentHp = 0;
        }
        else if (mCurrentHp > mMaxHp)
        {
            mCurrentHp = mMaxHp;
        }
        else if (mCurrentHp < mMaxHp)
        {
        }
        HpPowerEffect();
    }

    void HpPowerEffect()
    {
        if (hpPower == null)
        {
            return;
        }
        
        // For example, a full width of 200, a max of 1000 and a current value of 250 give 0.25 and
        // a width of 50.
        float per = (float)mCurrentHp / (float)mMaxHp;
        float curHp = mMaxWidth * per;

        hpPower.width = Mathf.FloorToInt(curHp);

        // The sprite is hidden only at zero HP with the width at or below the sprite's minimum
        // width; any living value shows it again.
        if (curHp <= mMinWidth  && mCurrentHp <= 0)
        {
            hpPower.gameObject.SetActive(false);
        }
        else
        {
            hpPower.gameObject.SetActive(true);
        }
    }

    public void ResetHp(int maxHp)
    {
        mMaxHp = maxHp;
        Relive();
    }

    /// <summary>
    /// Unlike HpPowerEffect, this has no null check on hpPower, so Init must run before Relive or
    /// ResetHp.
    /// </summary>
    public void Relive()
    {
        mCurrentHp = mMaxHp;
        float per = (float)mCurrentHp / (float)mMaxHp;
        float curHp = mMaxWidth * per;

        hpPower.width = Mathf.FloorToInt(curHp);

        if (mCurrentHp <= 0)
        {
            mCurrentHp = 0;
            hpPower.gameObject.SetActive(false);
        }
        else
        {
            hpPower.gameObject.SetActive(true);
        }

    }

    bool Compare(float a, float b)
    {
        if (b > a - 0.05f && b < a + 0.05f)
        {
            return true;
        }
        return false;
    }
}
