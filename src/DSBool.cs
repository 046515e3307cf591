// Bool value wrapper used for battle state flags; converts to and from bool both ways.
public struct DSBool
{
	bool m_value;

	public DSBool(bool value)
	{
		m_value = value;
	}

	public static implicit operator bool(DSBool v)
	{
		return v.m_value;
	}

	public static implicit operator DSBool(bool v)
	{
		return new DSBool(v);
	}
}
