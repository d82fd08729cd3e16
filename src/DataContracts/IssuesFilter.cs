/*
 * Option enums for filtering and grouping issues. The Flags enums each define All as the OR of
 * their other nonzero members, so a filter can hold any subset. IssuesGrouping and
 * IssuesFilterActualStatus are plain single choices.
 */
using MessagePack;
using System;

namespace Messages.DataContracts
{
    public interface IIssuesFilterType
    {
        bool Equals(object obj);

        int GetHashCode();
    }

    public enum IssuesGrouping : byte
    {
        None = 0,
        ParentVulnerability = 1,
        TypeVulnerability = 2,
        BestPlaceToFix = 3
    }

    /// <summary>
    /// Undefined = 0 differs from None = 1 here: None is a real bit, so None | Approved = 3 selects
    /// both.
    /// </summary>
    [Flags]
    public enum IssuesFilterConfirmationStatus : byte
    {
        Undefined = 0,
        None = 0b0001,
        Approved = 0b0010,
        AutoApproved = 0b0100,
        Discarded = 0b1000,
        All = 0b1111
    }

    [Flags]
    public enum IssuesFilterExploitationCondition : byte
    {
        None = 0x00,
        NoCondition = 0x01,
        UnderCondition = 0x02,
        All = 0x03
    }

    /// <summary>
    /// Potential is the highest bit here (8), whereas in IssueLevel it is the lowest nonzero value
    /// (10).
    /// </summary>
    [Flags]
    public enum IssuesFilterLevel : byte
    {
        None = 0,
        Low = 0b0001,
        Medium = 0b0010,
        High = 0b0100,
        Potential = 0b1000,
        All = 0b1111
    }

    [Flags]
    public enum IssuesFilterSuppressStatus : byte
    {
        None = 0,
        Suppressed = 0b0001,
        ExceptSuppressed = 0b0010,
        All = 0b0011
    }

    /// <summary>
    /// This is not a Flags enum. All = 0 is the default, IsNew = 1 and NotIsNew = 2.
    /// </summary>
    public enum IssuesFilterActualStatus : byte
    {
        All,
        IsNew,
        NotIsNew
    }

    /// <summary>
    /// Values differ from ScanMode (FromEntryPoint is 0 there and 1 here), so converting between
    /// the two needs a mapping, not a cast.
    /// </summary>
    [Flags]
    public enum IssuesFilterScanMode : byte
    {
        None = 0x00,
        FromEntryPoint = 0x01,
        FromPublicProtected = 0x02,
        FromOther = 0x04,
        All = 0x07
    }

    [Flags]
    public enum IssuesFilterSourceType : byte
    {
        None = 0,
        Static = 0b0001,
        BlackBox = 0b0010,
        All = 0b0011
    }
}
