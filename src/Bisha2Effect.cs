/*
 * Plays this object's "attack" animation clip each time BianshenComplete is called.
 */
using UnityEngine;

public class Bisha2Effect : MonoBehaviour
{
    public void BianshenComplete()
    {
        GetComponent<Animation>().Play("attack");
    }
}
