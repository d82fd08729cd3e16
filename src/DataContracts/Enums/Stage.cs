/*
 * Explicit stage codes. VFSSetup through Finalize are 1 to 5; Done, Failed, Aborted, Enqueued and
 * Autocheck are 6 to 10.
 */
namespace Messages.DataContracts.Enums
{
	public enum Stage
	{
		Unknown = 0,

		VFSSetup = 1,

		Initialize = 2,

		Precheck = 3,

		Scan = 4,

		Finalize = 5,

		Done = 6,

		Failed = 7,

		Aborted = 8,

		Enqueued = 9,

		/// <summary>
		/// Самопроверка.
		/// </summary>
		Autocheck = 10,
	}
}
