/// <summary>
/// Water quality levels, declared High first but valued Low zero to High two.
/// </summary>
public enum WaterQuality : int
{
	High = 2,
	Medium = 1,
	Low = 0
}
