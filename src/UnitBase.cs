/*
 * Holds a unit's turn counters and combat stats as a value type, so ApplyBuff takes it by ref to
 * change the caller's copy.
 */
using UnityEngine;

public struct UnitBase
{
	public DSInt				m_mainturn			{ get; set; }
	public DSInt				m_subturn			{ get; set; }
    
    public DSInt				m_maxhp				{ get; set; }
	public DSInt				m_atk				{ get; set; }
    public DSInt				m_accuracy			{ get; set; }
    public DSInt				m_def				{ get; set; }
    public DSInt				m_evade				{ get; set; }
    public DSInt				m_block				{ get; set; }
    public DSInt				m_dr				{ get; set; }
    public DSInt				m_cdef				{ get; set; }
    public DSInt				m_defrate			{ get; set; }
}
