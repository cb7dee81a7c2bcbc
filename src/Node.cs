using UnityEngine;

/// <summary>
/// A link of the chain; the anchor is the next piece towards the blue charge.
/// </summary>
public class Node : MonoBehaviour
{
	public GameObject	m_anchorGO;
}
