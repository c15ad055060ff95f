/*
 * Keeps a floating level tag above each hero in the main city, with one label per hero at the same
 * list index. Init hides every label and turns Update on. Each frame, Update looks up the hero by
 * the number in its object name, moves its label to the projected point above it, and shows either
 * the level text or a max marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainCityMono : IMonoBase
{
	private List<Transform> mLabels;
	private List<Transform> mHeros;

	private bool mInited = false;

	public MainCityMono()
	{
	}

	public void Init(List<Transform> labels,  List<Transform> heros)
	{
		for (var i = 0; i < labels.Count; i++)
		{
			labels[i].gameObject.SetActive(false);
		}
		// Labels and heroes are matched by index, so labels must have at least as many entries as
		// heroes.
		mLabels = labels;
		mHeros = heros;
		mInited = true;
	}

	public override void Update()
	{
		base.Update();
		if (!mInited)
		{
			return;
		}
		for (var i = 0; i < mHeros.Count; i++)
		{
			if (mHeros[i] == null)
			{
				continue;
			}
			if (mHeros[i].name.Contains("left"))
			{
				continue;
			}
			// Hero names that do not contain "left" must be integer NPC ids, because int.Parse
			// throws on anything else.
			var id = int.Parse(mHeros[i].name);
			var npc = ServiceManager.ServiceScene.GetMainRole().GetNpcById(id);
			if (npc != null)
			{
				if (mLabels[i].gameObject.activeSelf == false)
				{			
					mLabels[i].gameObject.SetActive(true);
				}
				if (mHeros[i] == null)
				{
					continue;
				}
				// Projects a point 1.6 units above the hero's origin into screen space to place
				// the label.
				mLabels[i].position = IHelp.Pos3Dto2D(mHeros[i].position + new Vector3(0, 1.6f, 0));
				var s = "Lv." + npc.level;
				// At level 60 or more only the max child is shown. The Lv. text is still written
				// but stays hidden.
				if (npc.level >= 60)
				{
					mLabels[i].FindChild("bg").gameObject.SetActive(false);
					mLabels[i].FindChild("max").gameObject.SetActive(true);
					mLabels[i].FindChild("Label").gameObject.SetActive(false);
				}
				else
				{
					mLabels[i].FindChild("max").gameObject.SetActive(false);
					mLabels[i].FindChild("bg").gameObject.SetActive(true);
					mLabels[i].FindChild("Label").gameObject.SetActive(true);
				}
				mLabels[i].FindChild("Label").GetComponent<UILabel>().text = s;
			}	
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
