/// <summary>
/// Loads a Speed game (mode 1): play ends once the 45 second clock has run out.
/// </summary>
public class TimeGameLoader : SingleGameLoader
{
	public TimeGameLoader() : base((int)GEnum.GameMode.Redo)
	{
	}
}
