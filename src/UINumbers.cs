/*
 * Draws a number as one sprite per digit under a grid, then moves the grid so the digits align
 * left, right or centre. AddNumbers builds a new instance from a cached prefab and sets it up in
 * one call.
 */
using UnityEngine;

public class UINumbers : MonoBehaviour {

	public enum AlignmentType : int{
		LEFT = 0,
		CENTER,
		RIGHT
	}
	
	public UIGrid m_grid;

    private GameObject m_prefab;

    private static GameObject m_numbersprefab = null;
    

	void Clear()
	{
		// DestroyImmediate removes the child at once so childCount drops each pass; with a
		// deferred Destroy the loop would never end.
		while (m_grid.transform.childCount > 0)
		{
			DestroyImmediate(m_grid.transform.GetChild(0).gameObject);
		}
	}
	
	void AddNumber(int number, int font)
	{
        if (m_prefab == null)
        {
            m_prefab = Resources.Load("FX/DamageNumber") as GameObject;
        }
        UISprite temp = ((GameObject)Instantiate(m_prefab)).GetComponent<UISprite>();
		// Example: font 1, digit 7 gives the sprite name font_num01_7.
		temp.spriteName = "font_num0"+font.ToString()+"_"+number.ToString();
		temp.transform.parent = m_grid.transform;
		temp.MakePixelPerfect();
	}
	
	public void SetNumbers(int numbers, int font, float width, AlignmentType alignment)
	{
		Clear();
		string str = numbers.ToString();
	
		for(int i=0; i<str.Length; i++)
		{
			// Subtracting '0' turns a digit character into its value, e.g. '7' gives 7.
			AddNumber(str[i]-'0', font);
		}
		
		m_grid.cellWidth = width;
		
		m_grid.Reposition();

        if (alignment == AlignmentType.LEFT)
        {
            m_grid.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (alignment == AlignmentType.RIGHT)
        {
            // Right alignment moves left by the full width and centre by half; e.g. 3 digits at
            // width 20 give x = -60 or -30.
            float pos_x = -width * str.Length;
            m_grid.transform.localPosition = new Vector3(pos_x, 0, 0);
        }
        else
        {
            m_grid.transform.localPosition = new Vector3(-width*str.Length/2, 0, 0);
        }
	}
	
	public static GameObject AddNumbers(Transform parent, int numbers, int font, float width, AlignmentType alignment)
	{
        if (m_numbersprefab == null)
        {
            m_numbersprefab = Resources.Load("FX/Numbers") as GameObject;
        }
        GameObject temp = (GameObject)Instantiate(m_numbersprefab);
		temp.GetComponent<UINumbers>().SetNumbers(numbers, font, width, alignment);
		if(parent != null){
			temp.transform.parent = parent;
		}
		temp.transform.localScale = Vector3.one;
		return temp;
	}
}
