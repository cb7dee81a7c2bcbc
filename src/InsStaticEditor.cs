using UnityEngine;

/// <summary>
/// Snaps to its grid cell. Needs a scene object named "EditorTool".
/// </summary>
public class InsStaticEditor : MonoBehaviour 
{
	public int m_row = 0;
	public int m_col = 0;

	public void SetPosition()
	{
		EditorTool editorTool = GameObject.Find ("EditorTool").GetComponent<EditorTool> ();
		transform.position = editorTool.GetPosFromRowCol(m_row, m_col);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
