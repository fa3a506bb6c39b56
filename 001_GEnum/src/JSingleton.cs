/// <summary>
/// One plain instance per type, made on the first read of ins.
/// </summary>
public class JSingleton<T> where T : class, new()
{
	static T m_ins;

	public static T ins
	{
		get
		{
			if (m_ins == null)
			{
				m_ins = new T();
			}
			return m_ins;
		}
	}

	public static void ResetInstance()
	{
		m_ins = null;
	}
}
