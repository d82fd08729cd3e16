/*
 * Flags enum with Rejected = 1 and Confirmed = 2. Both together give 3, and None = 0.
 */
using System;

namespace Messages.DataContracts
{
    [Flags]
    public enum PolicyState
    {
      None = 0x00,
      Rejected = 0x01,
      Confirmed = 0x2,
    }
}
