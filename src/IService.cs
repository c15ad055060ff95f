/*
 * Start and Stop set the Started and Stoped flags to opposite values, so after either call exactly
 * one is true; subclasses extend both.
 */
using UnityEngine;

public class IService
{
	public const string NotificationDefine = "IService_NotificationDefine";

	public bool Started = false;
	public bool Stoped = false;

	//虚方法需被子类重写
	public virtual void Start()
	{
		Started = true;
		Stoped = false;
	}
	
	//虚方法需被子类重写
	public virtual void Stop()
	{
		Stoped = true;
		Started = false;
	}
}

public class IServiceNotificationData
{
	public string msg;
	public object data;
}
