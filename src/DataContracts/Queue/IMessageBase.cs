using System;

namespace Messages.DataContracts.Queue
{
    /// <summary>
    /// The contract every queue message keeps.
    /// </summary>
    public interface IMessageBase
    {
        Guid SessionId { get; set; }
    }
}
