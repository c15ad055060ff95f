/// <summary>
/// These values match BuffData.type. CreateBuff maps 4 and 5 to one class, and 7 and 8 to another.
/// </summary>
public class BUFF_TYPE
{
	//眩晕
	public const int TYPE_1 = 1;
	//增加速度
	public const int TYPE_2 = 2;
	//降速
	public const int TYPE_3 = 3;
	//增加攻击 移除
	public const int TYPE_4 = 4;
	//增加攻击 消弹
	public const int TYPE_5 = 5;
	//受伤减免
	public const int TYPE_6 = 6;
	//增加血量
	public const int TYPE_7 = 7;
	//扣除血量
	public const int TYPE_8 = 8;
	//无敌
	public const int TYPE_9 = 9;
	//范围 buff
	public const int TYPE_20 = 20;
}
