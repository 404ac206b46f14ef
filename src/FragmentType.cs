/// <summary>
/// Part of an enemy that was hit; Head makes weapons apply headDamage instead of damage.
/// </summary>
public enum FragmentType : int
{
	None = 0,
	Head = 1,
	Body = 2
}
