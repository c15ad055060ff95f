/*
 * Starts the "skillbisha" animation clip 0.4 seconds after the component's Start runs.
 */
using UnityEngine;
using System.Collections;



public class BishaEffect : MonoBehaviour
{
	void Start ()
    {
        StartCoroutine(DelaySkill());
	}
	
	
    IEnumerator DelaySkill()
    {
        yield return new WaitForSeconds(0.4f);
        GetComponent<Animation>().Play("skillbisha");
    }

    void Update()
    {
	
	}

}
