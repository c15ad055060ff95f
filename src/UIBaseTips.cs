/*
 * Base tips popup: on init its "mask" child is bound to a close handler that closes the herodetail
 * UI, and subclasses may override that handler.
 */
using UnityEngine;

/// <summary>
/// 点击  我的英雄   
///       我的英雄进阶 
///       战队进阶
///       英雄上阵
///       
/// 等功能 弹出的  英雄tips界面
/// </summary>
public class UIBaseTips : UIBase
{
	
	private GameObject mBtnClose;
	
	public  UIBaseTips():base()
    {
		
	}
  
  
  public override void OnInit()
	{
		base.OnInit();
		
		mBtnClose = transform.FindChild("mask").gameObject;
		UIEventListener.Get(mBtnClose).onClick = OnClickClose;
    InitUI();
	}
  
  private void InitUI()
  {
  	
  }
  
  protected virtual void OnClickClose(GameObject go)
  {
    UIManager.CloseUI("force/uinew/herodetail/herodetail");
  }
  public override void Destroy()
  {
  	// Unhooks the mask click before the base teardown runs.
  	UIEventListener.Get(mBtnClose).onClick = null;
  	mBtnClose = null;
  	base.Destroy();
  }
}
