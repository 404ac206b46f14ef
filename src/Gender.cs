/// <summary>
/// Integer codes for gender, with UNKNOW at zero as the default value.
/// </summary>
public enum Gender : int
{
	UNKNOW = 0,
	MALE = 1,
	FEMALE = 2
}
