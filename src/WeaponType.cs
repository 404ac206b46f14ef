/// <summary>
/// Weapon kind codes, with None at zero followed by three named guns.
/// </summary>
public enum WeaponType : int
{
	None = 0,
	DesertEagle = 1,
	M4 = 2,
	Revolver = 3
}
