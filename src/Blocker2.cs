/*
 * Blocks charges on two grid cells: it spawns the location's blocker_2 prefab midway between the
 * two cells and reports whether a target cell is one of them.
 */
using UnityEngine;

public class Blocker2 : BlockerBase 
{
	public int		m_row2;
	public int		m_col2;
	
	public Blocker2(int row, int col, int row2, int col2) : base(BlockerType.BLOCKER_2, row, col) 
	{
		m_row2			= row2;
		m_col2			= col2;
		
		// Location numbers outside 1 to 4 fall back to 1; for example, location 3 loads
		// Prefabs/Location_3/blocker_2.
		int				cl = GameProgress.m_currentLocation;
		if ( cl < 1 || cl > 4 )
			cl = 1;
		string			pathPrefab = "Prefabs/Location_" + cl.ToString() + "/";
		
		Object				blockResource = Resources.Load(pathPrefab + "blocker_2");
		m_GO 				= (GameObject)Object.Instantiate(blockResource, Vector3.zero, Quaternion.identity);
		
		SetPosition();
	}
	
	void SetPosition() {
		
		Vector3		posGO = m_GameScript.GetPosFromRowCol(m_row, m_col);
		Vector3		posGO2 = m_GameScript.GetPosFromRowCol(m_row2, m_col2);
		
		m_GO.transform.position		= Vector3.Lerp(posGO, posGO2, 0.5f);
		
		// Differing rows mean the cells are stacked vertically, so the prefab is turned -90
		// degrees to span them.
		if ( m_row != m_row2 ) {
			m_GO.transform.Rotate(0, 0, -90.0f);
		}
		
	}
	
	public override bool IsBlockingCharge(int targetRow, int targetCol) {
		
		if (targetRow==m_row && targetCol==m_col ||
		    targetRow==m_row2 && targetCol==m_col2 ) {
			
			return true;
		}
		
		return false;
	}
}
