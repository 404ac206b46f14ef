/// <summary>
/// Integer codes for enemy kinds, with none at zero and random last.
/// </summary>
public enum EnemyType : int
{
	none = 0,
	bigEye = 1,
	giant = 2,
	worm = 3,
	octopus = 4,
	lizard = 5,
	turtle = 6,
	snowMan = 7,
	crab = 8,
	random = 9
}
