/*
 * Owns the main role and two ID pools, one for NPCs and one for items, each seeded with 1000000; a
 * Start after Stop rebuilds all three.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneService : IService
{
	private RoleObject mMainRole;
	private List<int> mRandomIdsNpc;
	private List<int> mRandomItemIds;
	
	public SceneService()
	{
	}

	public override void Start()
	{
		if(Started == true)
		{
			return;
		}

		base.Start();

		mMainRole = new RoleObject();

		mRandomIdsNpc = new List<int>();
		mRandomIdsNpc.Add(1000000);

		mRandomItemIds = new List<int>();
		mRandomItemIds.Add(1000000);

		DebugTool.Log("SceneService Start");
	}
	
	public override void Stop()
	{
		if(Stoped == true)
		{
			return;
		}

		base.Stop();

		mMainRole = null;
	}

	public RoleObject GetMainRole()
	{
		return mMainRole;
	}

	public int GetRandomNpcId()
	{
		// The new ID is one above the largest recorded, e.g. a fresh pool yields 1000001 then
		// 1000002; higher IDs added via AddRandomNpcId raise it further.
		int random = Max(mRandomIdsNpc) + 1;
		mRandomIdsNpc.Add(random);

		return random;
	}

	public void AddRandomNpcId(int id)
	{
		if(mRandomIdsNpc.Contains(id) == false)
		{
			mRandomIdsNpc.Add(id);
		}
	}

	public int GetRandomItemId()
	{
		int random = Max(mRandomItemIds) + 1;
		mRandomItemIds.Add(random);
		
		return random;
	}
	
	public void AddRandomItemId(int id)
	{
		if(mRandomItemIds.Contains(id) == false)
		{
			mRandomItemIds.Add(id);
		}
	}

	/// <summary>
	/// Sorts the pool in place, then reads its last element as the maximum; Start's seed keeps the
	/// list non-empty.
	/// </summary>
	private int Max(List<int> list)
	{
		list.Sort();
		return list[list.Count - 1];
	}
}
