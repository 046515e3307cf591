/*
 * Keeps a scene-wide instance set in Awake and a flag that SetProcess stores; IsProcess returns
 * false whatever the flag holds, and Init has an empty body.
 */
using UnityEngine;

public class IOS_InAppPurchaseManager : MonoBehaviour
{
    private static IOS_InAppPurchaseManager m_instance = null;
    public static IOS_InAppPurchaseManager Instance
    {
        get { return m_instance; }
    }
	private bool m_bProcess;
	
    private void Awake()
    {
        m_instance = this;
		m_bProcess = false;
    }
	
	public void SetProcess(bool p_Process) {m_bProcess = p_Process;}
	public bool IsProcess() 
	{
		return false;
	}
	
	public void Init()    
	{
    }
}
