using UnityEngine;

/// <summary>
/// One of the two charges on the board, placed on a grid cell and tied to its anchor.
/// </summary>
public class Charge : MonoBehaviour
{
	public int			m_row;
	public int			m_col;
	public GameObject	m_anchorGO;

	public class RowColParams
	{
		public int		row;
		public int		col;
		public bool		animate;

		public RowColParams(int row, int col, bool animate)
		{
			this.row		= row;
			this.col		= col;
			this.animate	= animate;
		}
	}

	/// <summary>
	/// Stores the cell and puts the charge there at once.
	/// </summary>
	public void SetRowColParams(RowColParams param)
	{
		m_row	= param.row;
		m_col	= param.col;
		PlaceOnCell();
	}

	/// <summary>
	/// Puts the charge back on the board, active, on its cell.
	/// </summary>
	public void ResetCharge()
	{
		gameObject.SetActive(true);
		PlaceOnCell();
	}

	void PlaceOnCell()
	{
		Game gameScript = GameObject.Find("Game").GetComponent<Game>();
		transform.position = gameScript.GetPosFromRowCol(m_row, m_col);
	}
}
