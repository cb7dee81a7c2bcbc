/*
 * Editor marker for a sliding piece: it sits on the grid cell m_row, m_col via EditorTool, draws a
 * line to the target cell and records the slide direction.
 */
using UnityEngine;

public class SemiTransEditor : MonoBehaviour 
{
	public int m_row = 0;
	public int m_col = 0;

	public int m_targetRow = 0;
	public int m_targetCol = 0;

	private LineRenderer m_lineRenderer;

	public int m_dir = 0; //1: horizontal; 2: vertical

	//-----------------------------------
	void SetDir()
	{
		// Horizontal unless the columns match, so a target in the same column, including the same
		// cell, counts as vertical; both setters recompute it after moving a line endpoint.
		m_dir = 1;
		if (m_col == m_targetCol) {
			m_dir = 2;
		}
	}

	public void SetPosition()
	{
		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		transform.position = editorTool.GetPosFromRowCol(m_row, m_col);

		m_lineRenderer.SetPosition(0, transform.position);

		SetDir ();
	}

	public void SetLineRendererPosition()
	{
		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		m_lineRenderer.SetPosition(1, editorTool.GetPosFromRowCol(m_targetRow, m_targetCol));

		SetDir ();
	}

	void Awake()
	{
		m_lineRenderer = GetComponent<LineRenderer> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
