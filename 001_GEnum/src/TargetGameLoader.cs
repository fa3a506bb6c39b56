/// <summary>
/// Loads a Target mode game (mode 2): GameStart places the target boards.
/// </summary>
public class TargetGameLoader : SingleGameLoader
{
	public TargetGameLoader() : base((int)GEnum.GameMode.Challenge)
	{
	}
}
