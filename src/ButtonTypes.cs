/// <summary>
/// Three integer codes for an undefined, previous or next button.
/// </summary>
public enum ButtonTypes : int
{
	NotDefined = 0,
	Previous = 1,
	Next = 2
}
