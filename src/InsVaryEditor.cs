/*
 * Editor marker for a moving object: it places itself on the grid cell m_row, m_col through
 * EditorTool and draws a line from that cell to the target cell.
 */
using UnityEngine;

public class InsVaryEditor : MonoBehaviour 
{
	public int m_row = 0;
	public int m_col = 0;

	public int m_targetRow = 0;
	public int m_targetCol = 0;

	public float m_speed = 0.5f; //0.5s per grid unit
	public float m_waitTime = 1f;

	private LineRenderer m_lineRenderer;

	/// <summary>
	/// Needs Awake to have cached the LineRenderer; endpoint 0 follows the new position, and
	/// SetLineRendererPosition sets endpoint 1.
	/// </summary>
	public void SetPosition()
	{
		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		transform.position = editorTool.GetPosFromRowCol(m_row, m_col);

		m_lineRenderer.SetPosition(0, transform.position);
	}

	public void SetLineRendererPosition()
	{
		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		m_lineRenderer.SetPosition(1, editorTool.GetPosFromRowCol(m_targetRow, m_targetCol));
	}

	void Awake()
	{
		m_lineRenderer = GetComponent<LineRenderer> ();
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
