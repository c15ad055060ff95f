/*
 * Relays trigger contacts to two callbacks. When a collider tagged role or npc enters or leaves,
 * it passes an id parsed from that object's name. Touching a collider tagged wall destroys this
 * object.
 */
using System;
using UnityEngine;

public class BalliMessageReceiver : MonoBehaviour
{
    public IntDelegate mTriggerEnter;
    IntDelegate mTriggerExit;

    public void SetCallBack(IntDelegate callback1, IntDelegate callback2)
    {
        mTriggerEnter = callback1;
        mTriggerExit = callback2;
    }

	// Use this for initialization
	void Start () {
	
	}
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "role" || other.gameObject.tag == "npc")
        {
            if (mTriggerEnter != null)
            {
                mTriggerEnter(GetId( other.gameObject.name));
            }
        }
        else if(other.gameObject.tag == "wall")
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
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
    /// Returns the text after the first underscore as an int, so "role_7" gives 7. A name with no
    /// underscore gives -1. A non-numeric second part makes int.Parse throw.
    /// </summary>
    int GetId(string name)
    {
        if (name.Contains("_"))
        {
            return int.Parse(name.Split('_')[1]);
        }
        return -1;
    }

    private void OnDestroy()
    {
        mTriggerEnter = null;
        mTriggerExit = null;
    }
}
