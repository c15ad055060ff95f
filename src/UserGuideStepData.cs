/*
 * Data holders for the tutorial guide. A UserGuideStepData describes one step: its order index,
 * arrow, text and click placement, highlighted path, delays and reward. UserGuideCondition pairs a
 * condition type code, named in UserGuideConditionType, with a string parameter.
 */
using UnityEngine;


public class UserGuideStepData
{
	/// <summary>
	/// The number that orders steps; migration writes it into the saved step string.
	/// </summary>
	public int index = 0;						//排序下标
	public Vector3 arrowRotation;					//箭头角度
	public Vector3 arrowPos;						//箭头位置
	public Vector3 textPos;							//文字位置
	public string textAnchor;						//文字-锚点
	public Vector3 clickOffset;						//点击-偏移量
	public string clickAnchor;						//点击-锚点
	public string clickPath;						//点击的物体路径
	public string lightPath;						//高亮的物体路径
	public string triggertype;						//触发条件
	public float clickDelay;						//点击倒计时
	public bool sendOver;							//是否要客户端完成
	public bool findNext;							//失败是不是要找下一步
	public int indexadd;							//下表添加类型
	public float delay;
	public string picpath;
    public CarbonReward reward;

	public string texttype;                         //冒泡说话内容类型
	public string text;                             //冒泡说话内容
}

//触发条件
public class UserGuideCondition
{
	public int type;
	public string parme;

}
public class UserGuideConditionType
{
	public const int Type_None = 0;
	public const int Type_FightLevel = 1;
	public const int Type_FightStar = 2;
	public const int Type_GetItemId = 3;
	public const int Type_GetItemNum = 4;
	public const int Type_FightPower = 5;

	/// <summary>
	/// The codes are not contiguous: 6 to 8 and 13 to 20 are not defined here.
	/// </summary>
	public const int Type_HaveUIPath = 9;
	public const int Type_CloseUIPath = 10;
	public const int Type_BossWarning = 11;
	public const int Type_CloseUIPath2 = 12;

	public const int Type_HeroEquitState = 21;   //英雄装备的状态
}
