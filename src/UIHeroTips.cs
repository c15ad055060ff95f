/*
 * Hero tips popup that adds only an empty local InitUI on top of the base mask-close setup.
 */
using UnityEngine;

public class UIHeroTips : UIBaseTips
{
	
	
	public  UIHeroTips():base()
    {
		
	}
  
  
  public override void OnInit()
	{
		base.OnInit();
    InitUI();
	}
  
  private void InitUI()
  {
  	
  }
  
  
  public override void Destroy()
  {
  	base.Destroy();
  }
}
