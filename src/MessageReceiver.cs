/*
 * Fills a role's damage target list from physics triggers. When a collider tagged role or NPC
 * enters, and its tag differs from the owner's, its id is pushed into the owner's DamageController
 * if that role is alive. mSelf must be assigned before Start, which copies its tag and components.
 */
using UnityEngine;

public class MessageReceiver : MonoBehaviour {
    public Transform mSelf;

    private RoleController mSelfController = null;
    private DamageController mSelfDamage = null;

    private string mTag = RoleManager.TAG_ROLE;
    // Use this for initialization
    void Start () {
        // The tag comes from mSelf, so colliders sharing the owner's tag are ignored.
        mTag = mSelf.tag;
        mSelfController = mSelf.GetComponent<RoleController>();
        mSelfDamage = mSelf.GetComponent<DamageController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == RoleManager.TAG_ROLE || other.gameObject.tag == RoleManager.TAG_NPC)
        {
            if (other.gameObject.tag == mTag)
            {
                return;
            }

            RoleController otherController = other.gameObject.GetComponent<RoleController>();
            if (otherController != null && otherController.GetState() != RoleState.DIE) {
                mSelfDamage.Push(otherController.GetId());
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == RoleManager.TAG_ROLE || other.gameObject.tag == RoleManager.TAG_NPC)
        {
            if (other.gameObject.tag == mTag)
            {
                return;
            }

            RoleController otherController = other.gameObject.GetComponent<RoleController>();
            if (otherController != null) {
            }
        }
    }

    /// <summary>
    /// Returns the text before the first underscore, e.g. "red_7" gives "red". Names without an
    /// underscore give an empty string.
    /// </summary>
    private string GetCamp(string name)
    {
        if (name.Contains("_"))
        {
            return name.Split('_')[0];
        }
        return string.Empty;
    }

    void OnDestroy()
    {
        mSelfController = null;
        mSelf = null;
        mSelfDamage = null;
    }
}
