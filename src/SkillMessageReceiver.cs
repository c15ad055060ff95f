/*
 * Forwards Unity trigger enter and exit events to two callbacks, but only for colliders tagged
 * role or npc, passing an id parsed from the other object's name.
 */
using UnityEngine;

public class SkillMessageReceiver : MonoBehaviour 
{

    public IntDelegate mTriggerEnter; 
    IntDelegate mTriggerExit; 
    public SkillMessageReceiver()
    {
    }
	
    public void SetCallBack(IntDelegate callback1, IntDelegate callback2)
    {
        mTriggerEnter = callback1;
        mTriggerExit = callback2;
    }

	void Start () 
    {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "role" || other.gameObject.tag == "npc")
        {
            if (mTriggerEnter != null)
            {
                mTriggerEnter(GetId(other.gameObject.name));
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "role" || other.gameObject.tag == "npc")
        {
            if (mTriggerExit != null)
            {
                mTriggerExit(GetId(other.gameObject.name));
            }
        }
    }

    /// <summary>
    /// Takes the text between the first and second underscore: "npc_7" gives 7, and "hero" gives
    /// -1. A non-numeric part makes int.Parse throw.
    /// </summary>
    int GetId(string name)
    {
        if (name.Contains("_"))
        {
            return int.Parse(name.Split('_')[1]);
        }
        else
        {
            return -1;
        }
    }

    void OnDestroy()
    {
        mTriggerEnter = null;
        mTriggerExit = null;
    }
}
