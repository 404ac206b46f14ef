/// <summary>
/// Integer codes for the three maps, with none at zero.
/// </summary>
public enum MapType : int
{
	none = 0,
	egypt = 1,
	hawaii = 2,
	mexico = 3
}
