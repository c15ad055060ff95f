/*
 * Holds one shared ClientEventDispatcher. Init must run before ClientDispatcher is used, and
 * calling it again replaces the dispatcher, so earlier listeners are not carried over.
 */
using UnityEngine;

public static class IClientEventManager
{
    /// <summary>
    /// CLIENT事件分发器
    /// </summary>
    public static ClientEventDispatcher ClientDispatcher;

    /// <summary>
    /// 初始化CLIENT事件管理器
    /// </summary>
    public static void Init()
    {
        ClientDispatcher = new ClientEventDispatcher();
    }
}
