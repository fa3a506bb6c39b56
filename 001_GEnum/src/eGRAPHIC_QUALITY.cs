/// <summary>
/// Quality levels LOW 0, MID 1, HIGH 2, with MAX 3.
/// </summary>
public enum eGRAPHIC_QUALITY
{
	LOW,
	MID,
	HIGH,
	MAX
}
