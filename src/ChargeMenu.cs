using UnityEngine;

/// <summary>
/// One of the two charges on the menu; it glides to the place of each page.
/// </summary>
public class ChargeMenu : MonoBehaviour
{
	/// <summary>
	/// Canvas units per second.
	/// </summary>
	const float		GLIDE_SPEED = 2000f;

	public Vector3	m_mainPos;
	public Vector3	m_locationPos;
	public Vector3	m_storePos;

	Vector3			m_targetPos;

	void Awake ()
	{
		m_targetPos = transform.localPosition;
	}

	void Update ()
	{
		float distance	= Vector3.Distance(transform.localPosition, m_targetPos);
		float step		= GLIDE_SPEED * Time.deltaTime;

		if ( distance <= step )
			transform.localPosition = m_targetPos;
		else
			transform.localPosition = Vector3.Lerp(transform.localPosition, m_targetPos, step / distance);
	}

	public void MoveToMainPosition()
	{
		m_targetPos = m_mainPos;
	}

	public void MoveToLocationPosition()
	{
		m_targetPos = m_locationPos;
	}

	public void MoveToStorePosition()
	{
		m_targetPos = m_storePos;
	}

	public void SetPosition(Vector3 pos)
	{
		m_targetPos = pos;
		transform.localPosition = pos;
	}
}
