using UnityEngine;

/// <summary>
/// The level editor's grid: columns run to the right and rows downward from cell (0, 0).
/// </summary>
public class EditorTool : MonoBehaviour
{
	public Vector3	m_gridOrigin;
	public float	m_cellSize = 1f;

	public Vector3 GetPosFromRowCol(int row, int col)
	{
		return m_gridOrigin + new Vector3(col * m_cellSize, -row * m_cellSize, 0f);
	}
}
