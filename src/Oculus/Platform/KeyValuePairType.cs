/*
 * Value kinds of a key-value pair: string, integer, double, and Unknown at three.
 */
using System;
using System.ComponentModel;

namespace Oculus.Platform
{
	public enum KeyValuePairType : uint
	{
		[Description("STRING")]
		String = 0,
		[Description("INTEGER")]
		Int = 1,
		[Description("DOUBLE")]
		Double = 2,
		[Description("UNKNOWN")]
		Unknown = 3
	}
}
