/*
 * Antialiasing technique choices for the image effects, numbered zero to six.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum AAMode : int
	{
		FXAA2 = 0,
		FXAA3Console = 1,
		FXAA1PresetA = 2,
		FXAA1PresetB = 3,
		NFAA = 4,
		SSAA = 5,
		DLAA = 6
	}
}
