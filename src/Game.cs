using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level being played: its state, the board pieces of the chain from the red charge through
/// the nodes and the bulb to the blue charge, and the grid that places them.
/// </summary>
public class Game : MonoBehaviour
{
	const float STRING_VIBRATION_LENGTH	= 8f;
	const float STRING_BREAK_LENGTH		= 10f;

	public enum GameState
	{
		PLAYING,
		WON,
		LOST,
	}

	/// <summary>
	/// 1 is the red (female) charge, 2 the blue (male) one.
	/// </summary>
	public enum ColorCharge
	{
		NONE = 0,
		NEGATIVE = 1,
		POSITIVE = 2,
	}

	/// <summary>
	/// The order matches MenuIngame's own enum, which the int codes are cast to.
	/// </summary>
	public enum ScoreBoard_Enemy
	{
		TIMER,
		STRING,
		INSULATOR,
		LONE_CHARGE,
	}

	/// <summary>
	/// "level_objective", e.g. "17_2", or "a_1" / "b_1" for the tutorials.
	/// </summary>
	public static string m_strLevelToPlay;

	public GameState			m_gameState;
	public List<GameObject>		m_listBattery = new List<GameObject>();
	public List<GameObject>		m_listNode = new List<GameObject>();
	/// <summary>
	/// The red charge first, then the blue one.
	/// </summary>
	public List<GameObject>		m_listCharge = new List<GameObject>();
	public GameObject			m_bulbNodeGO;
	public Charge				m_redChargeScript;
	public Charge				m_blueChargeScript;
	public TutorialManager		m_tutorialManager;
	public MenuIngame			m_menuIngameScript;
	public GameRecorder			m_gameRecorder;
	public bool					m_videoContinueShown;
	public bool					m_hintsMode;

	/// <summary>
	/// Cell (0, 0) and the cell size; columns run to the right and rows downward.
	/// </summary>
	public Vector3				m_gridOrigin;
	public float				m_cellSize = 1f;

	/// <summary>
	/// The charge of the loss (1 red, 2 blue, -1 none), which the gameplay sets when it detects the
	/// loss, and its enemy, which ShowVideoContinue stores.
	/// </summary>
	public int					m_lostCharge = 1;
	public ScoreBoard_Enemy		m_lostEnemy = ScoreBoard_Enemy.STRING;

	void Start ()
	{
		// The hints mode is asked for by the scene that loaded this one, for this start only.
		m_hintsMode = GameProgress.m_startWithHints;
		GameProgress.m_startWithHints = false;

		m_tutorialManager.CheckTutorialLevel();

		foreach ( GameObject batteryGO in m_listBattery )
			batteryGO.GetComponent<Battery>().SpawnBattery();

		// Recorded at the start, so a continue after a loss puts this chain back.
		m_gameRecorder.RecordGame();
	}

	public Vector3 GetPosFromRowCol(int row, int col)
	{
		return m_gridOrigin + new Vector3(col * m_cellSize, -row * m_cellSize, 0f);
	}

	/// <summary>
	/// Colours each link of the chain by its length: green, orange past 8, red from 10.
	/// </summary>
	public void SetStringColors()
	{
		SetStringColor(m_redChargeScript.gameObject, m_redChargeScript.m_anchorGO);

		foreach ( GameObject nodeGO in m_listNode )
			SetStringColor(nodeGO, nodeGO.GetComponent<Node>().m_anchorGO);
	}

	void SetStringColor(GameObject fromGO, GameObject anchorGO)
	{
		LineRenderer line = fromGO.GetComponent<LineRenderer>();
		if ( null == line || null == anchorGO )
			return;

		line.SetPosition(0, fromGO.transform.position);
		line.SetPosition(1, anchorGO.transform.position);

		float length = Vector3.Distance(fromGO.transform.position, anchorGO.transform.position);
		Color col = Color.green;
		if ( length >= STRING_BREAK_LENGTH )
			col = Color.red;
		else if ( length > STRING_VIBRATION_LENGTH )
			col = new Color(1.0f, 0.5f, 0f);
		line.SetColors(col, col);
	}

	public void RestoreBulbOpacity()
	{
		SpriteRenderer bulbRenderer = m_bulbNodeGO.GetComponent<SpriteRenderer>();
		Color color = bulbRenderer.color;
		color.a = 1f;
		bulbRenderer.color = color;
	}

	public void GameLostVideoNoContinue()
	{
		m_gameState = GameState.LOST;
		m_menuIngameScript.HideHUD();
		m_menuIngameScript.ShowScoreboardLost(m_lostCharge, (int)m_lostEnemy);
	}
}
