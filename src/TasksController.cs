/*
 * Singleton controller for the task list popup; InitUi builds one UITasks and does nothing while
 * the view already exists.
 */
using UnityEngine;

public class TasksController
    : IController
{
	private  TasksController()
	{
		
	}
	
	private static TasksController _self = null;
	
	public static TasksController getInstance()
	{
		if(_self == null)
		{
			_self = new TasksController();		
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
        return (int)IController.PopEffect.Zoom;
    }
	public override Vector3 GetOffset()
	{
		return Vector3.zero;
	}

    public override string GetUIPath()
    {
        return "force/uinew/tasksui/tasksui";
    }
	public void InitUi()
	{
		// This guard means the view is created at most once per open; after DestroyUI, the next
		// InitUi builds a new one.
		if( GetUIInited == true ) {
			return ;
		}
		
		UITasks mUITasks = new UITasks();
		InitUI(mUITasks);
		
	}
	
	public override void DestroyUI()
	{
        base.DestroyUI();
	}
}
