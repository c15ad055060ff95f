/*
 * Implements the role action interface with every hook empty, so entering, pausing, resuming or
 * ticking it changes nothing.
 */
using Belterio.BattleActionField;
using UnityEngine;
public class AttackAction : IRoleAction
{
    public void OnEnter()
    {
    }

    public void OnExit()
    {
    }

    public void OnPause()
    {

    }

    public void OnResume()
    {
    }

    public void OnBehavior(float delta)
    {
    }

    public void OnDestroy()
    {

    }
}
