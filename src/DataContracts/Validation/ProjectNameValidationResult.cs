namespace Messages.DataContracts.Validation
{
    /// <summary>
    /// Result of checking a project name.
    /// </summary>
    public enum ProjectNameValidationResult
    {
        Valid,

        IsEmpty,

        SpacesAtBeginningAndEnding,

        InvalidLength
    }
}
