/*
 * uint bit flags with Inaccurate = 1, Incremental = 2 and Incorrect = 4, so Inaccurate | Incorrect
 * = 5.
 */
using System;

namespace Messages.DataContracts
{
	[Flags]
	public enum ScanResultState : uint
	{
		None = 0u,

		Inaccurate = 0b0000_0000_0000_0001,

		Incremental = 0b0000_0000_0000_0010,

		Incorrect = 0b0000_0000_0000_0100,
	}
}
