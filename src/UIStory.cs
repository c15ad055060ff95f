/*
 * Plays a dialogue sequence for the story id held by StoryController. Each line is typed out
 * letter by letter through a registered StoryMono, and the speaker's model is shown through a
 * render texture. Clicking Next first finishes the current line and then advances. After the last
 * line the top and bottom bars tween back and the window closes after a delay. StoryMono's Update
 * drives the typing and calls back into UIStory once a line is fully shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStory : UIBase
{
    private GameObject mTop;
    private GameObject mBottom;
    private GameObject mContent;
    private UILabel mText;
    private UILabel mName;
    private UITexture mTexture;

    private GameObject mNext;
    
    private Transform mEnemyTrans;

    private Transform mEnemyCamera;
    private GameObject mShowModel;

    private int mId;
    /// <summary>
    /// Position in mStoryList of the line being shown; only OnClickNext advances it.
    /// </summary>
    private int mIndex;

    private List<StoryData> mStoryList;

    private StoryMono mStoryMono;
    /// <summary>
    /// True once the current line is fully on screen, either because typing finished or because a
    /// click skipped to the end.
    /// </summary>
    private bool mAllShowed = false;
    
    public UIStory()
    { 
    }

    public override void OnInit()
    {
        base.OnInit();
        Init();
    }

    void Init()
    {
        mTop = transform.FindChild("content/CT/top").gameObject;
        mBottom = transform.FindChild("content/CB/bottom").gameObject;
        mContent = transform.FindChild("content/CB/content").gameObject;
        mText = this.transform.FindChild("content/CB/content/Label").GetComponent<UILabel>();
        mName = this.transform.FindChild("content/CB/content/Name").GetComponent<UILabel>();
        mTexture = this.transform.FindChild("content/CB/content/Texture").GetComponent<UITexture>();

        mNext = transform.FindChild("content/CB/content/Next").gameObject;

        mId = StoryController.getInstance().GetStoryId();
        mStoryList = ConfigManager.Instance.StoryConfigClass.GetStory(mId);

        mEnemyTrans = GameObjectTool.Find("EnemyTrans").transform;

        mEnemyCamera = mEnemyTrans.FindChild("EnemyCamera");

        // The first line appears 0.8 seconds after init, through DelayShowContent.
        CSharpEnumerator.Instance.YieldReturn(0.8f, DelayShowContent);

        RisEventListener();
    }

    private void DelayShowContent()
    {
        if (mContent != null)
        {
            mContent.SetActive(true);
            ShowText();
        }
    }

    void ShowText()
    {
        mAllShowed = false;
        // Once the index passes the last entry (for example index 3 of a three-line list), the
        // content hides, both bars tween in reverse and DelayClose runs 0.8 seconds later.
        if (mStoryList.Count <= mIndex)
        {
            mContent.SetActive(false);
            mTop.GetComponent<TweenPosition>().PlayReverse();
            mBottom.GetComponent<TweenPosition>().PlayReverse();
            CSharpEnumerator.Instance.YieldReturn(0.8f, DelayClose);
        }
        else
        {
            // One StoryMono is registered per window and reused for later lines by resetting its
            // typing state; DelayClose unregisters it.
            if (mStoryMono == null)
            {
                mStoryMono = new StoryMono();
                mStoryMono.ClassName = "StoryMono";
                SceneScriptManager.Reg(mStoryMono);
            }
            else
            {
                mStoryMono.Reset();
            }
            mName.text = mStoryList[mIndex].name;
            mStoryMono.SetData(mText, mStoryList[mIndex].text, AllShowCallBack);
            // The icon field is split on '_': the first part is the model id and the second picks
            // the source, so "12_1" shows NPC 12.
            int icon = int.Parse(mStoryList[mIndex].icon.Split('_')[0]);
            int type = int.Parse(mStoryList[mIndex].icon.Split('_')[1]);
            // The previous speaker's model is destroyed before the new one is made, so only one
            // model sits under EnemyTrans at a time.
            if (mShowModel != null)
            {
                GameObjectTool.Destroy(mShowModel);
                mShowModel = null;
            }
            ShowModel(icon, type);
        }
    }

    /// <summary>
    /// With type 0 a hero is looked up by id, with 1 an NPC by id, and with 2 the id is ignored and
    /// the main role's hero is used. The model comes from its asset bundle first, and from
    /// Resources when that gives nothing.
    /// </summary>
    void ShowModel(int id,int type)
    {
        string roleModel = string.Empty;
        float h = 0.0f;
        float s = 0.0f;
        float v = 0.0f;
        Object resObj = null;
        if (type == 0)
        {
            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(id);
            roleModel = heroData.model;
            h = heroData.h;
            s = heroData.s;
            v = heroData.v;

            string abName = ComTool.GetABNameByPath(roleModel);
            resObj = IResManager.Instance.GetRes(roleModel, abName);
        }
        else if (type == 1)
        {
            NpcData heroData = ConfigManager.Instance.NpcConfigClass.GetNpcData(id);
            if (heroData == null)
            {
                Debug.LogError(" UI STory Npc Miss :" + id);
                return;
            }

            roleModel = heroData.model;
            h = heroData.h;
            s = heroData.s;
            v = heroData.v;
            string abName = ComTool.GetABNameByPath(roleModel);
            resObj = IResManager.Instance.GetRes(roleModel, abName);
        }
        else if (type == 2)
        {
            HeroData heroData = ConfigManager.Instance.HeroConfigClass.GetHeroData(FightManager.GetInstance().GetMainRole().heroId);
            roleModel = heroData.model;
            h = heroData.h;
            s = heroData.s;
            v = heroData.v;
            string abName = ComTool.GetABNameByPath(roleModel);
            resObj = IResManager.Instance.GetRes(roleModel, abName);
        }
        RenderTexture mRender = Resources.Load("force/render/EnemyInfo", typeof(RenderTexture)) as RenderTexture;

        if (resObj == null)
        {
            resObj = Resources.Load(roleModel);
        }

        // The model is placed at EnemyTrans with its DamageController and BoxCollider disabled. It
        // is then shown through the EnemyInfo render texture assigned to mTexture once the enemy
        // camera is switched on.
        mShowModel = GameObjectTool.Instantiate(resObj);

        mShowModel.transform.parent = mEnemyTrans;
        mShowModel.transform.localPosition = Vector3.zero;
        mShowModel.transform.localRotation = Quaternion.identity;
        mShowModel.GetComponent<DamageController>().enabled = false;
        mShowModel.GetComponent<BoxCollider>().enabled = false;
        // Two specific models get a fixed scale or offset, matched by a substring of their path.
        if (roleModel.Contains("1000004"))
        {
            mShowModel.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
        }
        if (roleModel.Contains("2000005"))
        {
            mShowModel.transform.localPosition = new Vector3(0.0f, -1.0f, 0.0f);
        }

        IHelp.SetLayer(mShowModel.transform, 9);

        mTexture.gameObject.SetActive(true);

        mEnemyCamera.gameObject.SetActive(true);

        mTexture.mainTexture = mRender;

        // Config colour shifts apply only to heroes and NPCs looked up by id; type 2 skips SetHsv.
        if (type == 0 || type == 1)
        { 
            SetHsv(mShowModel,h,s,v);
        }
    }

    private void SetHsv(GameObject model,float h,float s,float v)
    {
        if (model == null)
            return;

        model.GetComponent<RoleController>().SetHSV(h,s,v);
    }

    /// <summary>
    /// Unregisters the typing driver and closes the story window by its path; it does nothing once
    /// mContent is gone.
    /// </summary>
    private void DelayClose()
    {
        if (mContent != null)
        {
            mContent.SetActive(true);
            SceneScriptManager.UnReg(mStoryMono);
            UIManager.CloseUI("force/ui/storyui/storyui");
        }
    }

    void AllShowCallBack()
    { 
        mAllShowed = true;
    }

    void RisEventListener()
    {
        UIEventListener.Get(mNext).onClick = OnClickNext;
    }

    void RemoveListener()
    {
        UIEventListener.Get(mNext).onClick = null;
    }

    /// <summary>
    /// The first click while a line is still typing shows the whole line and stops there; only a
    /// later click moves to the next entry.
    /// </summary>
    void OnClickNext(GameObject go)
    {
        if (!mAllShowed)
        {
            if (mStoryMono != null)
                mStoryMono.ShowComplete();
            mAllShowed = true;
            return;
        }
        mIndex++;
        ShowText();
    }

    public override void Destroy()
    {
        base.Destroy();
        RemoveListener();
        mStoryMono = null;
        if (mShowModel != null)
        {
            GameObjectTool.Destroy(mShowModel);
            mShowModel = null;
        }
    }
}

/// <summary>
/// Per-frame driver that adds one more character of mText to mLabel each time the inherited time
/// value passes 0.06 seconds.
/// </summary>
public class StoryMono: IMonoBase
{
    private UILabel mLabel;
    private string mText;
    private VoidDelegate mCallBack;
    private int mIndex = 0;
    private bool mExcute = false;
    public StoryMono()
    { 
    }

    public void SetData(UILabel label, string txt, VoidDelegate callback)
    { 
        mLabel = label;
        mText = txt;
        mCallBack = callback;
        mExcute = true;
    }

    /// <summary>
    /// Restarts typing from the first character. ShowText calls SetData right after it to supply
    /// the new text and callback, which the previous line's finish had cleared.
    /// </summary>
    public void Reset()
    {
        time = 0.0f;
        mIndex = 0;
        mExcute = true;
    }

    /// <summary>
    /// Jumps straight to the full text and stops typing. The completion callback is not invoked
    /// here, so UIStory sets its own flag.
    /// </summary>
    public void ShowComplete()
    {
        mIndex = 0;
        time = 0.0f;
        mLabel.text = mText;
        mExcute = false;
    }

    public override void Update()
    {
        base.Update();
        if (!mExcute)
            return;

        // Each tick adds one character. A five-character text shows over five ticks, and the sixth
        // tick fires the callback once. The callback is then cleared, so later ticks change
        // nothing.
        if (time > 0.06f)
        {
            time = 0.0f;
            mIndex++;
            if (mIndex <= mText.Length)
            {
                mLabel.text = mText.Substring(0, mIndex);
            }
            else
            {
                if (mCallBack != null)
                {
                    mCallBack();
                    mCallBack = null;
                }              
            }
        }
    }
}
