/*
 * Test behaviour that, in Start, creates an AI controller for the test role from a state table and
 * sets its target, then ticks that controller every frame.
 */
using Belterio.BattleAIField;
using UnityEngine;

public class AiTest : MonoBehaviour {

    public AI_StateTable testdata;

    public RoleController test;
    public RoleController target;
    public RoleController leader;

    private AIBehaviorContrller aic;

    void Start()
    {
        aic = AIBehaviorContrller.CreatAIController(test, testdata);
        aic.SetTarget(target);
    }
    void Update()
    {
        if (aic != null)
        {
            aic.Update();
        }
    }
}
