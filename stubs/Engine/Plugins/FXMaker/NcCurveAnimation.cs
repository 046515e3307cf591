// Stands in for FXMaker's NcCurveAnimation: keeps its timing and its per-curve switches; the curves themselves are art and are not played.
using System.Collections.Generic;
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
	public class NcInfoCurve
	{
		public bool m_bEnabled;
	}

	public float m_fDelayTime;
	public float m_fDurationTime;
	public List<NcInfoCurve> m_CurveInfoList = new List<NcInfoCurve>();

	public void ResetAnimation()
	{
	}
}
