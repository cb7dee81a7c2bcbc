/*
 * Snapshots a puzzle's state, meaning the grid cells of the red and blue charges and the chain of
 * Node objects linking red to blue through m_anchorGO, and rebuilds it later. RecordGame must run
 * before RestoreRecordedGame, which repositions both charges, relinks the recorded nodes in order
 * and then calls Game.SetStringColors.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameRecorder : MonoBehaviour
{
    private int m_blueRow;
    private int m_blueCol;

    private int m_redRow;
    private int m_redCol;

    private List<GameObject> m_listNodeGO = new List<GameObject>();

    public Game m_gameScript;

    public void RecordGame() {
        m_redRow = m_gameScript.m_redChargeScript.m_row;
        m_redCol = m_gameScript.m_redChargeScript.m_col;

        m_listNodeGO.Clear();
        GameObject node = m_gameScript.m_redChargeScript.gameObject;
        GameObject anchorGO = m_gameScript.m_redChargeScript.m_anchorGO;
        Node loopNodeScript = null;
        // Follows anchors outward from red, stopping after the node whose anchor is blue (blue
        // itself is not added) or when an anchor is null.
        while (anchorGO != null) {
            m_listNodeGO.Add(anchorGO);

            node = anchorGO;
            loopNodeScript = node.GetComponent<Node>();

            if (loopNodeScript.m_anchorGO == m_gameScript.m_blueChargeScript.gameObject) {
                anchorGO = null;
            }
            else {
                anchorGO = loopNodeScript.m_anchorGO;
            }

        }

        m_blueRow = m_gameScript.m_blueChargeScript.m_row;
        m_blueCol = m_gameScript.m_blueChargeScript.m_col;
    }

    public void RestoreRecordedGame() {
        m_gameScript.m_redChargeScript.SetRowColParams(new Charge.RowColParams(m_redRow, m_redCol, false));
        m_gameScript.m_redChargeScript.ResetCharge();

        m_gameScript.m_blueChargeScript.SetRowColParams(new Charge.RowColParams(m_blueRow, m_blueCol, false));
        m_gameScript.m_blueChargeScript.ResetCharge();

        // Assumes a non-empty record; with nodes [A, B, C] the links become red→A, A→B, B→C,
        // C→blue.
        GameObject firstNodeGO = m_listNodeGO[0];
        if (null != firstNodeGO) {
            m_gameScript.m_redChargeScript.m_anchorGO = firstNodeGO;
        }

        Node nodeScript;
        int count = m_listNodeGO.Count;
        if (count > 1) {
            for (int i = 0; i < count - 1; i++) {
                nodeScript = m_listNodeGO[i].GetComponent<Node>();
                nodeScript.m_anchorGO = m_listNodeGO[i + 1];
            }
            nodeScript = m_listNodeGO[count - 1].GetComponent<Node>();
            nodeScript.m_anchorGO = m_gameScript.m_blueChargeScript.gameObject;
        }
        else {
            nodeScript = m_listNodeGO[0].GetComponent<Node>();
            nodeScript.m_anchorGO = m_gameScript.m_blueChargeScript.gameObject;
        }

        m_gameScript.SetStringColors();
    }
}
