/// <summary>
/// One plain instance per type, made on the first GetInstance, which then runs its Init.
/// </summary>
public class BaseSingleton<T> where T : class, new()
{
	static T m_instance;

	public static T GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = new T();
			(m_instance as BaseSingleton<T>).Init();
		}
		return m_instance;
	}

	/// <summary>
	/// Drops the instance, so the next GetInstance makes and initialises a new one.
	/// </summary>
	public static void ResetInstance()
	{
		m_instance = null;
	}

	protected virtual void Init()
	{
	}
}
