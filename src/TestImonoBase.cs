using UnityEngine;

/// <summary>
/// Each override only forwards to IMonoBase, leaving the base behaviour unchanged.
/// </summary>
public class TestImonoBase : IMonoBase {

	// Use this for initialization
    public override void Awake()
    {
        base.Awake();
    }

	public override void Start () 
    {
        base.Start();
	}
	
	// Update is called once per frame
	public override void Update () 
    {
        base.Update();
	}

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
