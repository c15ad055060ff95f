using UnityEngine;

public class UIClassName : MonoBehaviour
{
    /// <summary>
    /// Holds a name only; this component has no behaviour of its own.
    /// </summary>
    public string ClassName = string.Empty;

    void Start() 
    {

    }

	// Update is called once per frame
	void Update () 
    {
	}
}
