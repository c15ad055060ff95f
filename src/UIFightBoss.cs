/*
 * Shows a timed boss banner. It optionally plays its audio source when sound is on, slides the top
 * part left and the bottom part right by one unit per OnUpdate call, and closes itself by path
 * after mTime seconds.
 */
using UnityEngine;

public class UIFightBoss : UIBase
{
	private Transform mTop;
	private Transform mBottom;
	private float mIndex;
	private AudioSource  mAS;
	private float mTime = 3;
	public UIFightBoss ()
	{
		
	}

	public override void OnInit ()
	{
		base.OnInit ();
		InitUI ();
	}

	private void InitUI ()
	{
		mTop = transform.FindChild ("content/CC/content/Top");
		mBottom = transform.FindChild ("content/CC/content/Bottom");

		mAS = transform.GetComponent<AudioSource>();
		if(IHelp.GetSound() == 1) 
		mAS.Play();
	}

	public void OnUpdate ()
	{
		// OnUpdate can arrive before InitUI has found the parts, so it does nothing until then.
		if (!Inited)
			return;
		// The slide is per call, not per second, so its speed follows the frame rate.
		mTop.localPosition += new Vector3 (-1, 0, 0);
		mBottom.localPosition += new Vector3 (1, 0, 0);

		mIndex += Time.deltaTime;
		// Time accumulates in mIndex, so the close happens after about 3 seconds whatever the
		// frame rate.
		if (mIndex >= mTime) {
			UIManager.CloseUI ("force/uinew/bossui/bossui");
		}
	}

	public override void Destroy ()
	{
		base.Destroy ();
		mTop = null;
		mBottom = null;
	}
	
}
