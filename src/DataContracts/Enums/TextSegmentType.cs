/*
 * Kinds of marked text segment, numbered 0 to 5 in order. None = 0 is the default.
 */
namespace Messages.DataContracts.Enums
{
	public enum TextSegmentType
	{
		None,
		EntryPoint,
		DataEntryPoint,
		DataOperation,
		PVF,
		BestPlaceToFix
	}
}
