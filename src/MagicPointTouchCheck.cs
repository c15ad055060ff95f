/*
 * Calls the callback given to Init whenever a collider whose object has a RoleController of role
 * type 0 enters this trigger; Init must run first.
 */
using UnityEngine;

public class MagicPointTouchCheck : MonoBehaviour {

    private VoidDelegate callback;
    public void Init(VoidDelegate _callback)
    {
        callback = _callback;
    }

    void OnTriggerEnter(Collider collision)
    {
        RoleController rc = collision.gameObject.GetComponent<RoleController>();
        if (rc != null && rc.GetRoleType() == 0)
        {
            callback();
        }
    }
}
