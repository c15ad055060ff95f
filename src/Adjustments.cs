/*
 * Builds a settings panel with three exclusive quality choices and on/off toggles for two audio
 * options, and keeps each choice in PlayerPrefs. InitUi looks up the child objects, shows a
 * default state, wires the click handlers, and then lets InitSettings replay any stored values
 * through those same handlers. Each handler flips the visible objects, writes its PlayerPrefs key
 * and calls IHelp.SetSettings, so loading and clicking follow one path. Destroy clears the
 * handlers and drops the cached references.
 */
using UnityEngine;

public class Adjustments : UIBase
{
	private GameObject mCloseBtn;

	/// <summary>
	/// mDown, mAmong and mHigh are the clickable frames. The matching Btn objects are the dots
	/// inside them, and only the dot of the selected choice is active.
	/// </summary>
	private Transform mDown;
	private GameObject mDownBtn;
	
	private Transform mAmong;
	private GameObject mAmongBtn;
	
	private Transform mHigh;
	private GameObject mHightBtn;
	
	/// <summary>
	/// Each toggle is a pair of objects with exactly one of them shown. Clicking the shown object
	/// switches to the other.
	/// </summary>
	private GameObject mYinxiaoOn;
	private GameObject mYinxiaoOff;
	private GameObject mMusicOn;
	private GameObject mMusicOff;
	
	public Adjustments()
	{
	}

	
	/// <summary>
	/// Raises the init event.
	/// </summary>
	public override void OnInit()
	{
		base.OnInit();
		InitUi();
	}
	
	private void InitUi()
	{
		mCloseBtn = transform.FindChild("content/CC/content/close").gameObject;
		
		mDown = transform.FindChild("content/CC/content/quality/down/kuang");
		mDownBtn = transform.FindChild("content/CC/content/quality/down/kuang/dian").gameObject;
		
		mAmong = transform.FindChild("content/CC/content/quality/zhong/kuang");
		mAmongBtn = transform.FindChild("content/CC/content/quality/zhong/kuang/dian").gameObject;
		
		mHigh = transform.FindChild("content/CC/content/quality/high/kuang");
		mHightBtn = transform.FindChild("content/CC/content/quality/high/kuang/dian").gameObject;
		
		mYinxiaoOn = transform.FindChild("content/CC/content/yinxiao/swich/on").gameObject;
		mYinxiaoOff = transform.FindChild("content/CC/content/yinxiao/swich/off").gameObject;
		mMusicOn = transform.FindChild("content/CC/content/music/swich/on").gameObject;
		mMusicOff = transform.FindChild("content/CC/content/music/swich/off").gameObject;
		
		// These are the defaults when nothing is stored: the among dot is selected and both
		// toggles show their on object.
		mDownBtn.SetActive(false);
		mAmongBtn.SetActive(true);
		mHightBtn.SetActive(false);
		
		mYinxiaoOn.SetActive(true);
		mYinxiaoOff.SetActive(false);
		mMusicOn.SetActive(true);
		mMusicOff.SetActive(false);
		RisEventListener();
		
		// This runs last so that stored values replace the defaults set above.
		InitSettings();
	}
	
	/// <summary>
	/// 根据配置进行初始化显示
	/// </summary>
	private void InitSettings()
	{
		// A missing key reads as -1, which matches no branch and keeps the defaults. Sound and
		// music store 1 while the on object is shown and 0 while the off object is; quality stores
		// 1, 2 or 3 for down, among and high. Replaying a value through its handler writes that
		// same value back and calls IHelp.SetSettings once for each setting that was applied.
		int before1 = PlayerPrefs.GetInt("game_sound", -1);
		int before2 = PlayerPrefs.GetInt("game_music", -1);
		int before3 = PlayerPrefs.GetInt("game_effect", -1);
		// 音效
		if (before1 == 1)
		{
			OnClickYinxiaoOff(null);
		}
		else if (before1 == 0)
		{
			OnClickYinxiaoOn(null);
		}
		//音乐
		if (before2 == 1)
		{
			OnClickMusicOff(null);
		}
		else if (before2 == 0)
		{
			OnClickMusicOn(null);
		}
		//质量
		if (before3 == 1)
		{
			OnClickDownBtn(null);
		}
		else if (before3 == 2)
		{
			OnClickAmongBtn(null);
		}
		else if (before3 == 3)
		{
			OnClickHightBtn(null);
		}
	}
	
	private void RisEventListener()
	{
		UIEventListener.Get(mCloseBtn).onClick = OnClickCloseBg;
		UIEventListener.Get(mDown.gameObject).onClick = OnClickDownBtn;
		UIEventListener.Get(mAmong.gameObject).onClick = OnClickAmongBtn;
		UIEventListener.Get(mHigh.gameObject).onClick = OnClickHightBtn;
		
		UIEventListener.Get(mYinxiaoOn.gameObject).onClick = OnClickYinxiaoOn;
		UIEventListener.Get(mYinxiaoOff.gameObject).onClick = OnClickYinxiaoOff;
		
		UIEventListener.Get(mMusicOn.gameObject).onClick = OnClickMusicOn;
		UIEventListener.Get(mMusicOff.gameObject).onClick = OnClickMusicOff;
	}
	
	private void RemoveListener()
	{
		UIEventListener.Get(mDown.gameObject).onClick = null;
		UIEventListener.Get(mAmong.gameObject).onClick = null;
		UIEventListener.Get(mHigh.gameObject).onClick = null;
		
		UIEventListener.Get(mYinxiaoOn.gameObject).onClick = null;
		UIEventListener.Get(mYinxiaoOff.gameObject).onClick = null;
		
		UIEventListener.Get(mMusicOn.gameObject).onClick = null;
		UIEventListener.Get(mMusicOff.gameObject).onClick = null;
	}
	
	private void OnClickCloseBg(GameObject go)
	{
		UIManager.CloseUI("force/ui/adjustmentsui/adjustmentsui");
	}
	
	private void OnClickDownBtn(GameObject go)
	{
		// Shows only this choice's dot and stores 1 under game_effect. The among and high handlers
		// do the same with 2 and 3.
		mDownBtn.SetActive(true);
		mAmongBtn.SetActive(false);
		mHightBtn.SetActive(false);
		PlayerPrefs.SetInt("game_effect", 1);
		IHelp.SetSettings();
	}
	
	private void OnClickAmongBtn(GameObject go)
	{
		mDownBtn.SetActive(false);
		mAmongBtn.SetActive(true);
		mHightBtn.SetActive(false);
		PlayerPrefs.SetInt("game_effect", 2);
		IHelp.SetSettings();
	}
	
	private void OnClickHightBtn(GameObject go)
	{
		mDownBtn.SetActive(false);
		mAmongBtn.SetActive(false);
		mHightBtn.SetActive(true);
		PlayerPrefs.SetInt("game_effect", 3);
		IHelp.SetSettings();
	}
	
	private void OnClickYinxiaoOn(GameObject go)
	{
		// Clicking the visible on object hides it, shows off and stores 0. OnClickYinxiaoOff
		// reverses this and stores 1, and the music pair follows the same pattern under
		// game_music.
		mYinxiaoOn.SetActive(false);
		mYinxiaoOff.SetActive(true);
		PlayerPrefs.SetInt("game_sound", 0);
		IHelp.SetSettings();
	}
	private void OnClickYinxiaoOff(GameObject go)
	{
		mYinxiaoOn.SetActive(true);
		mYinxiaoOff.SetActive(false);
		PlayerPrefs.SetInt("game_sound", 1);
		IHelp.SetSettings();
	}
	private void OnClickMusicOn(GameObject go)
	{
		mMusicOn.SetActive(false);
		mMusicOff.SetActive(true);
		PlayerPrefs.SetInt("game_music", 0);
		IHelp.SetSettings();
	}
	private void OnClickMusicOff(GameObject go)
	{
		mMusicOn.SetActive(true);
		mMusicOff.SetActive(false);
		PlayerPrefs.SetInt("game_music", 1);
		IHelp.SetSettings();
	}
	
	public override void Destroy()
	{
		base.Destroy();
		// Clears the handlers on the quality frames and toggles, then nulls the cached references.
		RemoveListener();
		mDown = null;
		mDownBtn = null;
		
		mAmong = null;
		mAmongBtn = null;
		
		mHigh = null;
		mHightBtn = null;
		
		mYinxiaoOn = null;
		mYinxiaoOff = null;
		
		mMusicOn = null;
		mMusicOff = null;
	}
}
