// Stand-in for the NGUI UI toolkit: UISlider. Written from the project's callers; not NGUI's code.
public class UISlider : UIProgressBar
{
}
