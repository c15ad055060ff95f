/*
 * Shows a story popup over a cleared screen: InitUI turns off FightHero click press and hides all
 * other UI, and DestroyUI shows that UI again and then runs, once, the callback stored by
 * SetStoryId.
 */
using UnityEngine;

public class StoryController
    : IController
{
	private int mStoryId;
	private VoidDelegate mCallBack;
	
	private  StoryController()
	{
		
	}
	
	private static StoryController _self = null;
	
	public static StoryController getInstance()
	{
		if(_self == null)
		{
			_self = new StoryController();		
		}
		return _self;
	}
	
	public override int GetAnchor()
	{
		return (int)UIWidget.Pivot.Center;
	}
	public override bool GetPop()
	{
		return true;
	}
    public override int GetPopEffect()
    {
        return (int)IController.PopEffect.Lesser;
    }
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}
	public override string GetUIPath()
	{
		return "force/ui/storyui/storyui";
	}
	public void InitUI()
	{
		if (GetUIInited == true)
        {
            return;
        }

        UIStory mUIStory = new UIStory();
		FightHeroController.getInstance().SetClickPress(false);
        UIManager.HideAllUI();

        InitUI(mUIStory);
	}

	public override void DestroyUI()
    {
        base.DestroyUI();
        UIManager.ShowAllUI();

		// The callback is cleared after it runs, so a second DestroyUI does not run it twice; it
		// runs after ShowAllUI, so the other UI is visible again by then.
		if(mCallBack != null ) {
			mCallBack();
			mCallBack = null;
		}
	}


	public void SetStoryId( int id, VoidDelegate callback )
	{
		mStoryId = id;
		// Replaces any earlier callback without calling it.
		mCallBack = callback;
	}

	public int GetStoryId()
	{
		return this.mStoryId;
	}
}
