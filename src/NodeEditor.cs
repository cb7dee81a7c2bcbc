/*
 * Grid node that keeps two neighbour cells, one red and one blue, shown as direction markers, plus
 * a line to an anchor object. Start builds the markers from the stored neighbour cells, so those
 * must be set beforehand. UpdateParamsByAngle later re-aims a marker and its neighbour cell. Each
 * frame the line is redrawn to the anchor and coloured by its length.
 */
using UnityEngine;

public class NodeEditor : MonoBehaviour 
{
	/// <summary>
	/// Line-length thresholds for SetColorByLength: above 8 the line turns orange, at 10 or more it
	/// turns red.
	/// </summary>
	private const float VIBRATION_BEGIN_LENGTH = 8f;
	private const float VIBRATION_BREAK_LENGTH = 10f;

	private LineRenderer m_lineRenderer;

	public GameObject m_anchorGO;

	public int m_row;
	public int m_col;

	public int m_redRow;
	public int m_redCol;

	public int m_blueRow;
	public int m_blueCol;

	public GameObject m_redMarkerGO;
	public GameObject m_blueMarkerGO;

	/// <summary>
	/// Stays -1 until SetNodeIndex assigns an index.
	/// </summary>
	public int m_nodeIndex = -1; //used when game play

	//--------------------------------------------------
	public class RowColParams 
	{
		public int row;
		public int col;
		public RowColParams(int row, int col)
		{
			this.row = row;
			this.col = col;
		}
	}

	public class DisconnectParams
	{
		public int redRow;
		public int redCol;
		public int blueRow;
		public int blueCol;

		public DisconnectParams(int redRow, int redCol, int blueRow, int blueCol)
		{
			this.redRow = redRow;
			this.redCol = redCol;
			this.blueRow = blueRow;
			this.blueCol = blueCol;
		}
	}

	//--------------------------------

	private void SetRowColParams(RowColParams param)
	{
		m_row = param.row;
		m_col = param.col;

		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		transform.position = editorTool.GetPosFromRowCol(m_row, m_col);
	}

	private void SetDisconnectParams(DisconnectParams param)
	{
		m_redRow = param.redRow;
		m_redCol = param.redCol;
		m_blueRow = param.blueRow;
		m_blueCol = param.blueCol;
	}

	private void SetNodeIndex(int index)
	{
		m_nodeIndex = index;
	}

	/// <summary>
	/// Rounds the angle so the exact comparisons below can match; only 0, 90, 180 and 270 change
	/// the neighbour cell, and any other angle just moves the marker. Rows grow downward: 90 picks
	/// row - 1 and 270 picks row + 1. Example: color 1 at 89.6 rounds to 90, giving the red cell
	/// (m_row - 1, m_col) and a marker at about (0, 0.4).
	/// </summary>
	public void UpdateParamsByAngle(int color, float angle)
	{
		angle = Mathf.Round (angle);

		float rad = angle * Mathf.Deg2Rad; //Assuming all grids are always squared.

		float dist = 0.4f; //unit in grids
		Vector3 pos = new Vector3 (dist * Mathf.Cos(rad), dist * Mathf.Sin(rad), 0f);
		if (angle == 0f) {
			if(color == 1)
			{
				m_redRow = m_row;
				m_redCol = m_col + 1;
			}
			else
			{
				m_blueRow = m_row;
				m_blueCol = m_col + 1;
			}
		}

		if (angle == 90f) {
			if(color == 1)
			{
				m_redRow = m_row - 1;
				m_redCol = m_col;
			}
			else
			{
				m_blueRow = m_row - 1;
				m_blueCol = m_col;
			}
		}

		if (angle == 180f) {
			if(color == 1)
			{
				m_redCol = m_col - 1;
				m_redRow = m_row;
			}
			else
			{
				m_blueCol = m_col - 1;
				m_blueRow = m_row;
			}
		}

		if (angle == 270f) {
			if(color == 1)
			{
				m_redRow = m_row + 1;
				m_redCol = m_col;
			}
			else
			{
				m_blueRow = m_row + 1;
				m_blueCol = m_col;
			}
		}

		//Set marker local pos
		if (color == 1) {
			m_redMarkerGO.transform.localPosition = pos;
		} else {
			m_blueMarkerGO.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Places each marker 20% of the way from the node to its neighbour cell and turns it toward
	/// that cell with Atan2; a neighbour straight above gives 90 degrees. Parenting lets the
	/// markers move with the node, and UpdateParamsByAngle uses these references.
	/// </summary>
	private void CreateDirectionMarkers()
	{
		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		Vector3 finalRedPos = editorTool.GetPosFromRowCol (m_redRow, m_redCol);
		Vector3 interPosRed = Vector3.Lerp(transform.position, finalRedPos, 0.2f);

		m_redMarkerGO = (GameObject)Instantiate(Resources.Load("Prefabs/Node/node_dir_red"), interPosRed, Quaternion.identity);

		Vector3 dirRed = finalRedPos - transform.position;
		float angleRed =  Mathf.Atan2 (dirRed.y, dirRed.x) * Mathf.Rad2Deg;
		m_redMarkerGO.transform.Rotate (0f, 0f, angleRed);

		Vector3 finalBluePos = editorTool.GetPosFromRowCol (m_blueRow, m_blueCol);
		Vector3 interPosBlue = Vector3.Lerp(transform.position, finalBluePos, 0.2f);

		m_blueMarkerGO = (GameObject)Instantiate(Resources.Load("Prefabs/Node/node_dir_blue"), interPosBlue, Quaternion.identity);

		Vector3 dirBlue = finalBluePos - transform.position;
		float angleBlue =  Mathf.Atan2 (dirBlue.y, dirBlue.x) * Mathf.Rad2Deg;
		m_blueMarkerGO.transform.Rotate (0f, 0f, angleBlue);

		m_redMarkerGO.SetActive (true);
		m_blueMarkerGO.SetActive (true);

		m_redMarkerGO.transform.parent = gameObject.transform;
		m_blueMarkerGO.transform.parent = gameObject.transform;
	}
		
	/// <summary>
	/// Example: a length of 9 is over 8 but under 10, so the line is orange; exactly 8 stays green.
	/// </summary>
	private void SetColorByLength()
	{
		float length = Vector3.Distance (transform.position, m_anchorGO.transform.position);
		Color col = Color.green;
		if (length >= VIBRATION_BREAK_LENGTH) {
			col = Color.red;
		} else if (length > VIBRATION_BEGIN_LENGTH) {
			col = new Color(1.0f, 0.5f, 0f); //Orange
		}
		m_lineRenderer.SetColors (col, col);
	}

	// Use this for initialization
	void Start () 
	{
		CreateDirectionMarkers ();

		m_lineRenderer = GetComponent<LineRenderer> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The line is left untouched while either the LineRenderer or the anchor is missing.
		if (null != m_lineRenderer && null != m_anchorGO) {
			m_lineRenderer.SetPosition (0, transform.position);
			m_lineRenderer.SetPosition (1, m_anchorGO.transform.position);

			SetColorByLength ();
		}
	} 
}
