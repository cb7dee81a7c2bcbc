/*
 * Plain base class for grid blockers, holding type, anchor cell, spawned object and the Game
 * component.
 */
using UnityEngine;

public class BlockerBase
{
	public BlockerType 		m_type;
	public int				m_row;
	public int				m_col;
	
	public GameObject 		m_GO;
	public Game				m_GameScript;
	
	public BlockerBase(BlockerType type, int row, int col)
	{
		// Assigned before the subclass constructors run, which rely on it for grid positions.
		m_GameScript 		= GameObject.Find("Game").GetComponent<Game>();

		m_type				= type;
		m_row				= row;
		m_col				= col;
	}
	
	/// <summary>
	/// The base blocks nothing, and subclasses override it with their own cells.
	/// </summary>
	public virtual bool IsBlockingCharge(int targetRow, int targetCol)
	{
		return false;
	}
	
}
