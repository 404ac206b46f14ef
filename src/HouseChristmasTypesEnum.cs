/// <summary>
/// Six house variants numbered zero to five, HouseA through HouseF.
/// </summary>
public enum HouseChristmasTypesEnum : int
{
	HouseA = 0,
	HouseB = 1,
	HouseC = 2,
	HouseD = 3,
	HouseE = 4,
	HouseF = 5
}
