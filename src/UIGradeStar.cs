/*
 * Shows a grade by activating child objects star1 to star6; star N is on when the grade is at
 * least N, so grade 3 lights three stars.
 */
using UnityEngine;

public class UIGradeStar : MonoBehaviour {

	GameObject[] m_stars = new GameObject[6];
	
	void SetChilds()
	{
		for (int i=0; i<6; i++)
		{
			m_stars[i] = DSUtil.FindChild(gameObject, string.Format("star{0}", i+1));
		}
	}
	
	public void SetGrade(int grade)
	{
		SetChilds();
		
		for (int i=0; i<6; i++)
		{
			if ( m_stars[i] != null )
				m_stars[i].SetActive(grade > i);
		}
	}
}
