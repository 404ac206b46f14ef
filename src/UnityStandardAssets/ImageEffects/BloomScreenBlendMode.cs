/*
 * Bloom blend choice between Screen at zero and Add at one.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum BloomScreenBlendMode : int
	{
		Screen = 0,
		Add = 1
	}
}
