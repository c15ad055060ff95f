/*
 * Base for plain objects that mirror Unity's lifecycle methods. The base Awake and Start set
 * flags, and the base Update adds the frame's delta time to time, so overrides need to call base
 * to keep these working.
 */
using UnityEngine;

public class IMonoBase
{

    /// <summary>
    /// 是否激活
    /// </summary>
    public bool Activate = true;

    //慎重要求：具有继承关系类请务必要有此变量,每个继承类必须拥有自己的名字

    /// <summary>
    /// 脚本的类名 = system.type.name
    /// </summary>
    public string ClassName = "IMonoBase";

    /// <summary>
    /// 按照关系规范应当存在不被删除属性 
    /// </summary>
    public bool DontDestroyOnLoad = false;


    //慎重要求，请勿修改。脚本的激活状态
    //该部分由父节点对子节点的管理相关
    //改变对应脚本的激活
    public bool Awaked = false;
    public bool Started = false;

    /// <summary>
    /// Seconds added up from Time.deltaTime, one addition per base Update call.
    /// </summary>
    public float time;

    public virtual void Awake()
    {
        Awaked = true;
    }

    public virtual void Start()
    {
        Started = true;
    }

    public virtual void Update()
    {
        time += Time.deltaTime;
    }

    public virtual void FixedUpdate()
    {

    }

    public virtual void OnDestroy()
    {

    }

}
