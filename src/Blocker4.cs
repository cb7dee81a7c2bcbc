/*
 * Blocks charges on a 2 by 2 square of grid cells whose top-left corner is the given row and
 * column. It spawns the location's blocker_4 prefab at the square's center and reports whether a
 * target falls in any of the four cells.
 */
using UnityEngine;

public class Blocker4 : BlockerBase 
{
	public int		m_row2;
	public int		m_col2;
	public int		m_row3;
	public int		m_col3;
	public int		m_row4;
	public int		m_col4;
	
	public Blocker4(int row, int col) : base(BlockerType.BLOCKER_4, row, col) 
	{
		// For example, row 2 and column 3 cover cells (2,3), (2,4), (3,3) and (3,4).
		m_row2			= row;
		m_col2			= col+1;
		m_row3			= row+1;
		m_col3			= col;
		m_row4			= row+1;
		m_col4			= col+1;
		
		// Location numbers outside 1 to 4 fall back to Location_1's prefab.
		int				cl = GameProgress.m_currentLocation;
		if ( cl < 1 || cl > 4 )
			cl = 1;
		string			pathPrefab = "Prefabs/Location_" + cl.ToString() + "/";
		
		Object				blockResource = Resources.Load(pathPrefab + "blocker_4");
		m_GO 				= (GameObject)Object.Instantiate(blockResource, Vector3.zero, Quaternion.identity);
		
		SetPosition();
	}
	
	void SetPosition() {
		
		Vector3		posGO = m_GameScript.GetPosFromRowCol(m_row, m_col);
		Vector3		posGO2 = m_GameScript.GetPosFromRowCol(m_row4, m_col4);
		
		// The midpoint of opposite corners (row,col) and (row+1,col+1) is the square's center.
		m_GO.transform.position		= Vector3.Lerp(posGO, posGO2, 0.5f);
	}
	
	public override bool IsBlockingCharge(int targetRow, int targetCol) {
		
		if (	targetRow==m_row && targetCol==m_col ||
		    	targetRow==m_row2 && targetCol==m_col2 ||
		    	targetRow==m_row3 && targetCol==m_col3 ||
		    	targetRow==m_row4 && targetCol==m_col4 ) {
			
			return true;
		}
		
		return false;
	}
}
