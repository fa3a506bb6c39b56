/// <summary>
/// A full screen UI (menu, options, batting view).
/// </summary>
public class UIMainContainer : UIContainer
{
}
