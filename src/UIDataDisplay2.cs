/*
 * Like UIDataDisplay but bound to two UIData values. The label is formatted with both strings, and
 * the slider shows the first divided by the second. The hide flags check only the first value.
 */
using UnityEngine;

public class UIDataDisplay2 : UIDataObserver2
{
	public bool disableZero = false;
	public bool disableOne = false;
	
	private UILabel		label;
	private UISlider	slider;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
		slider = GetComponent<UISlider>();
	}

	public override void UpdateUI()
	{
		bool disabled = (disableZero && Data1.GetValueInt() == 0)
								|| (disableOne && Data1.GetValueInt() == 1);
								
		if(label != null)			label.enabled = !disabled;
		if(slider != null)			slider.enabled = !disabled;
		
		if(label != null)
		{
			UILabelFormat.Format(label, new System.Object[]{Data1.GetValueStr(), Data2.GetValueStr()} );
		}
		
		if(slider)
		{
			float val1 = Data1.GetValueFloat();
			float val2 = Data2.GetValueFloat();
				
			// A zero second value leaves the slider unchanged; 30 over 120 gives 0.25.
			if(val2 != 0.0f)
				slider.value = val1/val2;
		}
	}
}
