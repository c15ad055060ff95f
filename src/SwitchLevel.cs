using UnityEngine;

/// <summary>
/// Scene changes go through the "Loading" scene: LoadLevel remembers the scene asked for and loads
/// "Loading", whose LoadingWatch (LSharpInterface.FunctionType) loads it once its data is ready.
/// </summary>
public class SwitchLevel
{
	private static string mCurrentSceneName = string.Empty;
	private static string mNextSceneName = string.Empty;

	public static void LoadLevel(string sceneName)
	{
		mNextSceneName = sceneName;
		// A fight left lets its scene's data go (FightManager.UnLoad has no other caller).
		if (mCurrentSceneName.Contains("Fight"))
		{
			FightManager.GetInstance().UnLoad();
		}
		UIManager.CloseAllUI();
		SceneScriptManager.SetLoadingState(true);
		Application.LoadLevel("Loading");
	}

	public static string GetCurrentSceneName()
	{
		return mCurrentSceneName;
	}

	//场景加载完成时由 LSharpInterface.FunctionType 设置
	public static void SetCurrentSceneName(string sceneName)
	{
		mCurrentSceneName = sceneName;
	}

	public static string GetNextSceneName()
	{
		return mNextSceneName;
	}
}
