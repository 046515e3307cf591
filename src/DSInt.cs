// Integer value wrapper used for table numbers and game values; converts to and from int both ways.
public struct DSInt
{
	int m_value;

	public DSInt(int value)
	{
		m_value = value;
	}

	public static implicit operator int(DSInt v)
	{
		return v.m_value;
	}

	public static implicit operator DSInt(int v)
	{
		return new DSInt(v);
	}

	public static DSInt operator ++(DSInt v)
	{
		return new DSInt(v.m_value + 1);
	}

	public static DSInt operator --(DSInt v)
	{
		return new DSInt(v.m_value - 1);
	}

	public override string ToString()
	{
		return m_value.ToString();
	}
}
