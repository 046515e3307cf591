// Float value wrapper used for battle constants and rates; converts to and from float both ways.
public struct DSFloat
{
	float m_value;

	public DSFloat(float value)
	{
		m_value = value;
	}

	public static implicit operator float(DSFloat v)
	{
		return v.m_value;
	}

	public static implicit operator DSFloat(float v)
	{
		return new DSFloat(v);
	}
}
