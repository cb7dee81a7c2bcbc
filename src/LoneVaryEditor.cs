using UnityEngine;

public class LoneVaryEditor : MonoBehaviour 
{
	public int m_row = 0;
	public int m_col = 0;

	public int m_color; //1: red; 2: blue
	public float m_fieldStrengthStart;
	public float m_fieldStrengthEnd;

	public void SetPosition()
	{
		// Needs a scene object named "EditorTool".
		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		transform.position = editorTool.GetPosFromRowCol(m_row, m_col);
	}

	public void SetFieldScale(float scale)
	{
		// Z scale is zeroed; x and y take the same value, keeping the field round.
		this.transform.localScale = new Vector3 (scale, scale, 0f);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
