using UnityEngine;

/// <summary>
/// Data-only component: carries m_type and has no behaviour of its own.
/// </summary>
public class SemiBodyEditor : MonoBehaviour 
{
	public int m_type;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
