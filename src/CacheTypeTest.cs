/// <summary>
/// Two integer codes, none and test, with none at zero.
/// </summary>
public enum CacheTypeTest : int
{
	none = 0,
	test = 1
}
