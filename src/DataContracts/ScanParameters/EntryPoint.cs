/*
 * One entry point, made of a function name and two integers keyed 0 to 2, so MessagePack writes it
 * as an array in that order.
 */
using MessagePack;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public sealed class EntryPoint
    {
        [Key(0)]
        public string FunctionName { get; set; }

        [Key(1)]
        public int ArgsNum { get; set; }

        [Key(2)]
        public int ArgsLen { get; set; }
    }
}
