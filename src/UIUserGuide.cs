/*
 * Tutorial overlay that walks the player through guide steps, configured per step and index.
 * UserGuideController calls ShowUserGuide with the object to press, and after a delay ShowPanel
 * shows a paged text box. Once the last page is reached, or if the step has no text, ShowLightBtn
 * lifts that object onto an anchor of this overlay, puts it on the UserGuide layer and points the
 * arrow and circle at it. The configured trigger on that object calls OnClickNext, which undoes
 * all of this and asks the controller for the next step.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUserGuide : UIBase
{
    /// <summary>
    /// When false, ShowLightBtn does not turn on the black backdrop; it is set through SetBlak.
    /// </summary>
    private bool isShowBlack = true;
    //记录原始父节点和位置
    private Transform mOldParent;
    private Vector3 mClickOldPos;
    
    private GameObject mContentTrn;
    private Transform mContent;
    private GameObject mBtnPre;
    private GameObject mBtnNext;
    private GameObject mHintLabel;
    private GameObject mParent;
    private GameObject mMask;
    private GameObject mBlack;
    private GameObject mCicle;
    private GameObject mClick;
    private GameObject mArrow;
    private UILabel mTextLabel;
    private AsynTexture mPicTextrue;
    
    /// <summary>
    /// Step and index are read from UserGuideController in ShowUserGuide, and together they select
    /// the step data held in mData.
    /// </summary>
    private int mStep;
    private int mMaxStep;
    private int mIndex = 1;
    
    private GameObject mClickUI;
    
    private UIScrollView mScrollView;
    private int mScrollViewOrder;
    
    private string mClickPath;
    private string mLightPath;
    
    private UserGuideStepData mData;

    /// <summary>
    /// The pages of the current text, made by splitting mData.text on '|', and the page now shown,
    /// counted from 0.
    /// </summary>
    private int mTextIndex;
    private string[] mTextArr;
    
    /// <summary>
    /// Set at the end of InitUI; ShowUserGuide and HideUserGuide do nothing until then.
    /// </summary>
    private bool mInited = false;
    
    /// <summary>
    /// Records whether the highlighted object already had a UIWidget, so that OnClickNext removes
    /// only a widget that ShowLightBtn added.
    /// </summary>
    private bool haveUIWidget=false;
    private int UIWidgetOld;
    
    /// <summary>
    /// Guards ShowLightBtn so the highlight is set up once per step; OnClickNext clears it when it
    /// restores the object.
    /// </summary>
    private bool mShowBtn=false;
    
    /// <summary>
    /// Set by the first OnClickNext, so a second trigger on the same object, such as click and drag
    /// together, does not advance twice.
    /// </summary>
    private bool isNext = false;
    
    public UIUserGuide():base()
    {
    }
    public override void OnInit()
    {
        base.OnInit();
        InitUI();
    }

    private void InitUI()
    {
        mContentTrn = transform.FindChild("content/CC").gameObject;
        mContent = transform.FindChild("content/CC");
        mBlack = transform.FindChild("black").gameObject;
        mMask = transform.FindChild("mask").gameObject;
        mCicle = mContent.FindChild("quan").gameObject;
        mArrow = mContent.FindChild("shou").gameObject;
        mClick = mContent.FindChild("click").gameObject;
        mParent = mContent.FindChild("content").gameObject;
        mTextLabel = mParent.transform.FindChild("Label").GetComponent<UILabel>();
        mBtnNext = mParent.transform.FindChild("NextBtn").gameObject;
        mBtnPre = mParent.transform.FindChild("PreBtn").gameObject;
        mHintLabel = mParent.transform.FindChild("hint").gameObject;
        mPicTextrue = mParent.transform.FindChild("Pic").GetComponent<AsynTexture>();
        mMaxStep = ConfigManager.Instance.UserGuideClasee.GetTotalStepCount();

        // The overlay panel starts with sorting order -1 and stays hidden until ShowUserGuide.
        this.gameObject.GetComponent<UIPanel>().sortingOrder = -1;

        mBtnNext.SetActive(false);
        UIRoot.SetActive(false);
        mMask.SetActive(false);

        RisEventListener();

        // Each anchor group under content adapts itself once; ShowLightBtn later reparents objects
        // onto these anchors by name.
        List<SetUIRoot> adapteUIList = new List<SetUIRoot>();
        adapteUIList.Add(transform.FindChild("content/LT").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/LC").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/LB").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/CT").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/CC").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/CB").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/RT").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/RC").GetComponent<SetUIRoot>());
        adapteUIList.Add(transform.FindChild("content/RB").GetComponent<SetUIRoot>());
        foreach (SetUIRoot setUI in adapteUIList)
        {
            setUI.SetAdapte();
        }

        mInited = true;
        // Other listeners hear that the guide is open only after mInited is set.
        IClientEventManager.ClientDispatcher.DispatchEvent("Event_UserGuideOpen", null);

    }
    //设置是否显示黑色遮罩
    public void SetBlak(bool flag)
    {
        isShowBlack = flag;
    }

    private void RisEventListener()
    {
        // Handlers are added with +=, but RemoveListener clears each whole onClick, which
        // CheckContent relies on before it rebinds.
        UIEventListener.Get(mBtnNext).onClick += OnClickNextText;
        UIEventListener.Get(mBtnPre).onClick += OnClickPreText;
    }

    private void RemoveListener()
    {
        UIEventListener.Get(mBtnNext).onClick = null;
        UIEventListener.Get(mBtnPre).onClick = null;
    }
    
    private void OnClickPreText(GameObject go)
    {
        // Going back from page 1 to page 0 hides the back button; with more than one page, the
        // next button and hint come back.
        if (mTextIndex <= 0)
        {
            return;
        }
        mTextIndex--;
        string tmpText = mTextArr[mTextIndex];
        mTextLabel.text = tmpText;
        if (mTextIndex <= 0)
        {
            mBtnPre.SetActive(false);
        }
        if (mTextArr.Length > 1)
        {
            mHintLabel.SetActive(true);
            mBtnNext.SetActive(true);
        }
    }

    private void OnClickNextText(GameObject go)
    {
        if (mTextIndex >= mTextArr.Length)
        {
            return;
        }

        // With three pages, index 0 goes to 1 and the hint stays; 1 goes to 2, the last page, so
        // next and hint hide and the highlight appears.
        mTextIndex++;
        string tmpText = mTextArr[mTextIndex];
        mTextLabel.text = tmpText;
        if (mTextIndex >= mTextArr.Length - 1)
        {
            mBtnNext.SetActive(false);
            mHintLabel.SetActive(false);

            ShowLightBtn();
        }
        else
        {
            mHintLabel.SetActive(true);
        }
        if (mTextArr.Length > 1)
        {
            mBtnPre.SetActive(true);
        }
    }

    private void ShowLightBtn()
    {
        // Only the first call per step acts, whether it came from the last text page or from a
        // step with one page or no text.
        if (mShowBtn)
        {
            return;
        }
        mShowBtn = true;
        if (isShowBlack)
        {
            mBlack.SetActive(true);
        }
        
        // The original parent and local position are saved so OnClickNext can put the object back
        // after the step.
        mOldParent = mClickUI.transform.parent;
        mClickOldPos = mClickUI.transform.localPosition;
        // The target is moved onto the step's anchor, switched with all its children to the
        // UserGuide layer, then nudged by clickOffset.
        mClickUI.transform.parent = GetParentByAnchor(mData.clickAnchor);
        SetLayer(mClickUI, "UserGuide");
        mClickUI.transform.localPosition += mData.clickOffset;

        // A scroll view on the target or its children is disabled, and its panel's sorting order
        // is saved and set to 0; OnClickNext restores both.
        mScrollView = FindParentScrollViewView(mClickUI);
        if (mScrollView != null)
        {
            mScrollView.enabled = false;
            mScrollViewOrder = mScrollView.GetComponent<UIPanel>().sortingOrder;
            mScrollView.GetComponent<UIPanel>().sortingOrder = 0;
        }

        GameObject highlight = null;
        // lightPath picks a child of the target as the part that is highlighted and listened to;
        // an empty value means the target itself.
        if(mLightPath!=string.Empty)
        {
        	highlight = mClickUI.transform.FindChild(mLightPath).gameObject;
        }else{
        	highlight = mClickUI;
        }
        // A UIWidget one depth above this UI is added only when the highlight lacks one.
        if (highlight.GetComponent<UIWidget>() != null)
        {
            haveUIWidget = true;
        }
        else
        {
            highlight.AddComponent<UIWidget>().depth = UIDepth + 1;
        }
        //箭头  圆圈
        mCicle.SetActive(true);
        mClick.SetActive(false);

        //如果是点击按钮将鼠标显示出来
        mArrow.SetActive(true);

        // The arrow, circle and click marker are placed on the same anchor at arrowPos, so they
        // line up with the moved target.
        mArrow.transform.parent = GetParentByAnchor(mData.clickAnchor);
        mClick.transform.parent = GetParentByAnchor(mData.clickAnchor);
        mCicle.transform.parent = GetParentByAnchor(mData.clickAnchor);

        mArrow.transform.localPosition = mData.arrowPos;
        mCicle.transform.localPosition = mData.arrowPos;
        mClick.transform.localPosition = mData.arrowPos;
        mArrow.transform.localRotation = Quaternion.Euler(mData.arrowRotation);

        mArrow.transform.localScale = Vector3.one;

        isNext = false;
        // triggertype lists triggers split by '|'; "click|drag" subscribes OnClickNext to both,
        // and any other word subscribes nothing.
        string[] types = mData.triggertype.Split('|');
        foreach(string type in types)
        {
        	if(type == "click")
        	{
        		UIEventListener.Get(highlight).onClick += OnClickNext;
        	}else if(type == "drag")
        	{
        		UIEventListener.Get(highlight).onDragOver += OnClickNext;
        	}
        }
    }

    private void CheckContent()
    {
    	// texttype is "position-type": "1-x" uses the content box and hides content2, while "2-3"
    	// uses content2 with only its type3 variant shown. Any other position keeps the previous
    	// box.
    	string[] types = mData.texttype.Split('-');
    	int position = int.Parse(types[0]);
    	int type = int.Parse(types[1]);
    	
    	if(position ==1)
    	{
    		mParent = mContent.FindChild("content").gameObject;
    		mContent.FindChild("content2").gameObject.SetActive(false);
    
    		mTextLabel = mParent.transform.FindChild("Label").GetComponent<UILabel>();
    	}else if(position ==2)
    	{
    		mParent = mContent.FindChild("content2").gameObject;
    		mContent.FindChild("content").gameObject.SetActive(false);
    		
    		if(type == 1)
    		{
    			mParent.transform.FindChild("type1").gameObject.SetActive(true);
    			mParent.transform.FindChild("type2").gameObject.SetActive(false);
    			mParent.transform.FindChild("type3").gameObject.SetActive(false);
    			mParent.transform.FindChild("type4").gameObject.SetActive(false);
    		}else if(type == 2)
    		{
    			mParent.transform.FindChild("type1").gameObject.SetActive(false);
    			mParent.transform.FindChild("type2").gameObject.SetActive(true);
    			mParent.transform.FindChild("type3").gameObject.SetActive(false);
    			mParent.transform.FindChild("type4").gameObject.SetActive(false);
    		}else if(type ==3)
    		{
    			mParent.transform.FindChild("type1").gameObject.SetActive(false);
    			mParent.transform.FindChild("type2").gameObject.SetActive(false);
    			mParent.transform.FindChild("type3").gameObject.SetActive(true);
    			mParent.transform.FindChild("type4").gameObject.SetActive(false);
    		}else if(type == 4)
    		{
    			mParent.transform.FindChild("type1").gameObject.SetActive(false);
    			mParent.transform.FindChild("type2").gameObject.SetActive(false);
    			mParent.transform.FindChild("type3").gameObject.SetActive(false);
    			mParent.transform.FindChild("type4").gameObject.SetActive(true);
    		}
    
    		mTextLabel = mParent.transform.FindChild("Label").GetComponent<UILabel>();
    	}
    	// Buttons, hint and picture come from the panel being shown, and the page handlers move
    	// with them.
    	RemoveListener();
    	mBtnNext = mParent.transform.FindChild("NextBtn").gameObject;
        mBtnPre = mParent.transform.FindChild("PreBtn").gameObject;
        mHintLabel = mParent.transform.FindChild("hint").gameObject;
        mPicTextrue = mParent.transform.FindChild("Pic").GetComponent<AsynTexture>();
        RisEventListener();
    }
    
    public void ShowUserGuide(GameObject clickui, float delay)
    {
        if (!mInited)
        {
            return;
        }
        // Step and index come from the controller each time, so the data matches whatever step the
        // controller is on now.
        mStep = UserGuideController.getInstance().GetStep();
        mIndex = UserGuideController.getInstance().GetCurIndex();
        mData = ConfigManager.Instance.UserGuideClasee.GetIndexData(mStep, mIndex);
        CheckContent();
        mClickPath = mData.clickPath;
        mLightPath = mData.lightPath;
        mClickUI = clickui;

        // With no target the controller is asked to start the guide again; otherwise the root and
        // mask show at once, while the content waits delay seconds for ShowPanel.
        if (mClickUI == null)
        {
            UserGuideController.getInstance().StartUserGuide();
        }
        else
        {
            UIRoot.SetActive(true);
            mMask.SetActive(true);
            mBlack.SetActive(false);
            mContentTrn.SetActive(false);
            CSharpEnumerator.Instance.YieldReturn(delay, new VoidDelegate(ShowPanel));
        }
    }

    private void ShowPanel()
    {
        // The delayed call stops if transform is missing by the time it runs.
        if (transform == null)
        {
            return;
        }
        mContentTrn.SetActive(true);
        // A step with no text skips the box and goes straight to the highlight.
        if (mData.text == string.Empty)
        {
            mParent.SetActive(false);
            ShowLightBtn();
        }
        else
        {
            mParent.SetActive(true);
            mParent.transform.localPosition = mData.textPos;
            mPicTextrue.ClearData();
            mPicTextrue.SetData(mData.picpath, Vector3.one);
            mTextArr = mData.text.Split('|');
            // Several pages show the next button and hint and wait for paging; a single page hides
            // the buttons and highlights at once.
            if (mTextArr.Length > 1)
            {
                mBtnNext.SetActive(true);
                mBtnPre.SetActive(false);
                mHintLabel.SetActive(true);
            }
            //隐藏下一步
            else
            {
                mBtnNext.SetActive(false);
                mBtnPre.SetActive(false);
                ShowLightBtn();
            }

            // Page 0 is shown in either case, even when ShowLightBtn has already run.
            mTextIndex = 0;
            mTextLabel.text = mTextArr[mTextIndex];
        }
    }

    public void HideUserGuide()
    {
        if (!mInited)
        {
            return;
        }
        if (UIRoot != null)
        {
            UIRoot.SetActive(false);
        }
        if (mParent != null)
        {
            mParent.SetActive(false);
        }
        if (mMask != null)
        {
            mMask.SetActive(false);
        }
        // The pointer objects were reparented to an anchor in ShowLightBtn, and here they go back
        // under the content node.
        if (mArrow != null)
        {
            mArrow.SetActive(false);
            mClick.SetActive(false);
            mCicle.SetActive(false);
            mBlack.SetActive(false);
            mArrow.transform.parent = mContent;
            mClick.transform.parent = mContent;
            mCicle.transform.parent = mContent;
        }
    }

    void OnClickNext(GameObject go)
    {
    	if(isNext == true)
    	{
    		return;
    	}
    	isNext = true;
        mArrow.SetActive(false);
        mCicle.SetActive(false);
        mParent.SetActive(false);
        mBlack.SetActive(false);

        // The UIWidget is removed only when ShowLightBtn added it.
        if (go.GetComponent<UIWidget>() != null)
        {
            //还原准备下一步
            if (haveUIWidget)
            {
                
            }
            else
            {
                Object.Destroy(go.GetComponent<UIWidget>());
            }
        }
        // Handlers come off the object that fired, using the same trigger list, and the target
        // returns to its saved parent, position and UI layer.
        if (mOldParent != null && mClickUI != null)
        {
            //点击事件移除
            foreach (string type in mData.triggertype.Split('|'))
            {
                if (type == "click")
                {
                    UIEventListener.Get(go).onClick -= OnClickNext;
                }
                else if (type == "drag")
                {
                    UIEventListener.Get(go).onDragOver -= OnClickNext;
                }
            }

            mClickUI.transform.parent = mOldParent;
            mClickUI.transform.localPosition = mClickOldPos;
            SetLayer(mClickUI, "UI");
            mShowBtn = false;
        }

        if (mScrollView != null)
        {
            mScrollView.GetComponent<UIPanel>().sortingOrder = mScrollViewOrder;
            mScrollView.enabled = true;
            mScrollView = null;
        }
        mClickUI = null;
        // sendOver makes the controller close the current key before the next step is scheduled
        // after clickDelay.
        if (mData.sendOver)
        {
            //发送流程节点匹配
            UserGuideController.getInstance().CurrentKeyOver();
        }
        //进入下一步
        UserGuideController.getInstance().TakeNextStep(mData.clickDelay);
    }

    #region 工具方法

    private UIScrollView FindParentScrollViewView(GameObject obj)
    {
        return obj.GetComponentInChildren<UIScrollView>();
    }

    private void SetLayer(GameObject go,string layerName)
    {
	    // The object is deactivated while its own layer and each child's are set recursively, and
	    // it is reactivated only if it was active.
	    bool isActive = false;
	    if (go.activeSelf)
	    {
	       	go.SetActive(false);
	      	isActive = true;
	    }
	    int layerInt = LayerMask.NameToLayer(layerName);
	    Transform goTrans = go.transform;
	    go.layer = layerInt;
	    if (goTrans.childCount != 0)
	    {
		   	for (int i = 0; i < goTrans.childCount; i++)
		   	{
		   		SetLayer(goTrans.GetChild(i).gameObject,layerName);
		   	}
	    }
	    if (isActive)
	    {
	      	go.SetActive(true);
	    }
   }

    private Transform GetParentByAnchor(string anchor)
    {
        // An anchor such as "RB" maps to the child content/RB.
        return transform.FindChild("content/" + anchor);
    }

    
    #endregion

    public override void Destroy()
    {
        // Only the page button handlers are cleared here.
        RemoveListener();
        base.Destroy();
    }

    
}
