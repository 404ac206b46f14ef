/*
 * Permission kinds as unsigned codes: unknown, microphone, and writing to external storage.
 */
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum PermissionType : uint
	{
		[Description("UNKNOWN")]
		Unknown = 0,
		[Description("MICROPHONE")]
		Microphone = 1,
		[Description("WRITE_EXTERNAL_STORAGE")]
		WriteExternalStorage = 2
	}
}
