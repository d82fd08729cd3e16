/*
 * Defines the broadcast messages about scans, projects, rules and issue tickets, each an immutable
 * BroadcastMessage subclass carrying a few ids or objects. Every type follows one pattern: a short
 * constructor stamps a fresh Guid.NewGuid() id and chains to a full constructor that takes that
 * id. Both Json.NET and MessagePack read the message back through the full constructor. Payload
 * properties are get-only and set once there, with integer MessagePack keys starting at 1 in each
 * class. None of the classes validates or transforms its arguments.
 */
using MessagePack;
using Messages.Common;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using System;

namespace Messages.DataContracts.Queue
{
    /// <summary>
    /// Announces a scan entering the queue and carries its whole ScanResult. Each call to the
    /// one-argument constructor gives the announcement its own new id.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanEnqueuedMessage : BroadcastMessage
    {
        public ScanEnqueuedMessage(ScanResult scanResult) : this(Guid.NewGuid(), scanResult)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ScanEnqueuedMessage(Guid id, ScanResult scanResult) : base(id)
        {
            ScanResult = scanResult;
        }
        /// <summary>
        /// Integer keys set each member's position in the MessagePack array. Renumbering a key
        /// breaks reading of data written with the old layout.
        /// </summary>
        [Key(1)]
        public ScanResult ScanResult { get; }
    }

    /// <summary>
    /// Unlike ScanEnqueuedMessage, this carries only the id of the scan result, not the ScanResult
    /// object.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanDequeuedMessage : BroadcastMessage
    {
        public ScanDequeuedMessage(Guid scanResultId) : this(Guid.NewGuid(), scanResultId)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ScanDequeuedMessage(Guid id, Guid scanResultId) : base(id)
        {
            ScanResultId = scanResultId;
        }
        [Key(1)]
        public Guid ScanResultId { get; }
    }

    /// <summary>
    /// Carries both the scan result and its settings. The settings are typed as the IScanSettings
    /// interface rather than a concrete class.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanStartedMessage : BroadcastMessage
    {
        public ScanStartedMessage(ScanResult result, IScanSettings settings) : this(Guid.NewGuid(), result, settings)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ScanStartedMessage(Guid id, ScanResult result, IScanSettings settings) : base(id)
        {
            Result = result;
            Settings = settings;
        }
        [Key(1)]
        public ScanResult Result { get; }
        [Key(2)]
        public IScanSettings Settings { get; }
    }

    /// <summary>
    /// Reports the removal of a scan result together with its project id. DeleteGroup is a flag
    /// stored exactly as passed in.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanResultRemovedMessage : BroadcastMessage
    {
        public ScanResultRemovedMessage(Guid scanResultId, Guid projectId, bool deleteGroup) : this(Guid.NewGuid(), scanResultId, projectId, deleteGroup)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ScanResultRemovedMessage(Guid id, Guid scanResultId, Guid projectId, bool deleteGroup) : base(id)
        {
            ScanResultId = scanResultId;
            ProjectId = projectId;
            DeleteGroup = deleteGroup;
        }

        [Key(1)]
        public Guid ScanResultId { get; }
        [Key(2)]
        public Guid ProjectId { get; }
        [Key(3)]
        public bool DeleteGroup { get; }
    }

    /// <summary>
    /// Carries a full ScanResult, with the same shape as ScanFinishedMessage. Only the class
    /// distinguishes the two payloads.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanResultMessage : BroadcastMessage
    {
        public ScanResultMessage(ScanResult result) : this(Guid.NewGuid(), result)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ScanResultMessage(Guid id, ScanResult result) : base(id)
        {
            Result = result;
        }
        [Key(1)]
        public ScanResult Result { get; }
    }

    /// <summary>
    /// Pairs a scan result id with a Stage value. A stage change is sent as the id plus the new
    /// value, not the whole result.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanStageMessage : BroadcastMessage
    {
        public ScanStageMessage(Guid scanResultId, Stage stage) : this(Guid.NewGuid(), scanResultId, stage)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ScanStageMessage(Guid id, Guid scanResultId, Stage stage) : base(id)
        {
            ScanResultId = scanResultId;
            Stage = stage;
        }
        [Key(1)]
        public Guid ScanResultId { get; }
        [Key(2)]
        public Stage Stage { get; }
    }

    /// <summary>
    /// Has the same id-plus-value shape as ScanStageMessage but carries a ScanProgress. Each report
    /// built through the short constructor gets a new message id.
    /// </summary>
    [MessagePackObject]
    public sealed class ProgressMessage : BroadcastMessage
    {
        public ProgressMessage(Guid scanResultId, ScanProgress progress) : this(Guid.NewGuid(), scanResultId, progress)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProgressMessage(Guid id, Guid scanResultId, ScanProgress progress) : base(id)
        {
            ScanResultId = scanResultId;
            Progress = progress;
        }
        [Key(1)]
        public Guid ScanResultId { get; }
        [Key(2)]
        public ScanProgress Progress { get; }
    }

    /// <summary>
    /// Carries the final ScanResult object itself rather than just its id.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanFinishedMessage : BroadcastMessage
    {
        public ScanFinishedMessage(ScanResult result) : this(Guid.NewGuid(), result)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ScanFinishedMessage(Guid id, ScanResult result) : base(id)
        {
            Result = result;
        }
        [Key(1)]
        public ScanResult Result { get; }
    }

    /// <summary>
    /// Carries the whole Project. The name, file-pattern and source messages below carry only the
    /// project id and, at most, the changed detail.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectUpdatedMessage : BroadcastMessage
    {
        public ProjectUpdatedMessage(Project project) : this(Guid.NewGuid(), project)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectUpdatedMessage(Guid id, Project project) : base(id)
        {
            Project = project;
        }
        [Key(1)]
        public Project Project { get; }
    }

    /// <summary>
    /// Carries the project id and its new name. The name is not checked, so a null or empty string
    /// passes through as given.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectNameUpdatedMessage : BroadcastMessage
    {
        public ProjectNameUpdatedMessage(Guid projectId, string name) : this(Guid.NewGuid(), projectId, name)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectNameUpdatedMessage(Guid id, Guid projectId, string name) : base(id)
        {
            ProjectId = projectId;
            Name = name;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public string Name { get; }
    }

    /// <summary>
    /// Signals only that the file patterns changed. No pattern data is included, just the project
    /// id.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectFilePatternsUpdatedMessage : BroadcastMessage
    {
        public ProjectFilePatternsUpdatedMessage(Guid projectId) : this(Guid.NewGuid(), projectId)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectFilePatternsUpdatedMessage(Guid id, Guid projectId) : base(id)
        {
            ProjectId = projectId;
        }
        [Key(1)]
        public Guid ProjectId { get; }
    }

    /// <summary>
    /// Carries only the id of the removed project.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectRemovedMessage : BroadcastMessage
    {
        public ProjectRemovedMessage(Guid projectId) : this(Guid.NewGuid(), projectId)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectRemovedMessage(Guid id, Guid projectId) : base(id)
        {
            ProjectId = projectId;
        }
        [Key(1)]
        public Guid ProjectId { get; }
    }

    /// <summary>
    /// Carries a bare int count with no range check, so zero or negative values are sent as given.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectsCountMessage : BroadcastMessage
    {
        public ProjectsCountMessage(int count) : this(Guid.NewGuid(), count)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectsCountMessage(Guid id, int count) : base(id)
        {
            Count = count;
        }
        [Key(1)]
        public int Count { get; }
    }

    /// <summary>
    /// Carries only the project id, as ProjectSourceUpdatedMessage does. Only the class tells the
    /// two events apart.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectSourceDeletedMessage : BroadcastMessage
    {
        public ProjectSourceDeletedMessage(Guid projectId) : this(Guid.NewGuid(), projectId)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSourceDeletedMessage(Guid id, Guid projectId) : base(id)
        {
            ProjectId = projectId;
        }
        [Key(1)]
        public Guid ProjectId { get; }
    }

    [MessagePackObject]
    public sealed class ProjectSourceUpdatedMessage : BroadcastMessage
    {
        public ProjectSourceUpdatedMessage(Guid projectId) : this(Guid.NewGuid(), projectId)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSourceUpdatedMessage(Guid id, Guid projectId) : base(id)
        {
            ProjectId = projectId;
        }
        [Key(1)]
        public Guid ProjectId { get; }
    }

    /// <summary>
    /// Unlike the deleted and updated messages, this one also carries a Progress value for the
    /// source update in progress.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectSourceUpdatingMessage : BroadcastMessage
    {
        public ProjectSourceUpdatingMessage(Guid projectId, Progress progress) : this(Guid.NewGuid(), projectId, progress)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectSourceUpdatingMessage(Guid id, Guid projectId, Progress progress) : base(id)
        {
            ProjectId = projectId;
            Progress = progress;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public Progress Progress { get; }
    }

    /// <summary>
    /// Carries an int hash alongside the project and settings ids. The hash is stored as given and
    /// never recomputed here.
    /// </summary>
    [MessagePackObject]
    public sealed class SettingsChangedMessage : BroadcastMessage
    {
        public SettingsChangedMessage(Guid projectId, Guid settingsId, int settingsHashcode) : this(Guid.NewGuid(), projectId, settingsId, settingsHashcode)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public SettingsChangedMessage(Guid id, Guid projectId, Guid settingsId, int settingsHashcode) : base(id)
        {
            ProjectId = projectId;
            SettingsId = settingsId;
            SettingsHashcode = settingsHashcode;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public Guid SettingsId { get; }
        [Key(3)]
        public int SettingsHashcode { get; }
    }

    [MessagePackObject]
    public sealed class PermissionsSettingsChangedMessage : BroadcastMessage
    {
        public PermissionsSettingsChangedMessage(Guid projectId, int rulesHashcode) : this(Guid.NewGuid(), projectId, rulesHashcode)
        {
        }
        /// <summary>
        /// Json.NET matches constructor parameter names to JSON property names. Here
        /// permissionsHashcode must agree with the property; the short constructor's rulesHashcode
        /// name plays no part in reading.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public PermissionsSettingsChangedMessage(Guid id, Guid projectId, int permissionsHashcode) : base(id)
        {
            ProjectId = projectId;
            PermissionsHashcode = permissionsHashcode;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public int PermissionsHashcode { get; }
    }

    /// <summary>
    /// Has the same shape as the permissions message: a project id plus an int rules hash, passed
    /// through unchanged.
    /// </summary>
    [MessagePackObject]
    public sealed class PoliciesRulesChangedMessage : BroadcastMessage
    {
        public PoliciesRulesChangedMessage(Guid projectId, int rulesHashcode) : this(Guid.NewGuid(), projectId, rulesHashcode)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public PoliciesRulesChangedMessage(Guid id, Guid projectId, int rulesHashcode) : base(id)
        {
            ProjectId = projectId;
            RulesHashcode = rulesHashcode;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public int RulesHashcode { get; }
    }

    /// <summary>
    /// Attaches the rules hash to a ScanAppType rather than to a project, unlike the policies and
    /// permissions messages.
    /// </summary>
    [MessagePackObject]
    public sealed class SastRulesChangedMessage : BroadcastMessage
    {
        public SastRulesChangedMessage(ScanAppType type, int rulesHashcode) : this(Guid.NewGuid(), type, rulesHashcode)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public SastRulesChangedMessage(Guid id, ScanAppType type, int rulesHashcode) : base(id)
        {
            Type = type;
            RulesHashcode = rulesHashcode;
        }
        [Key(1)]
        public ScanAppType Type { get; }
        [Key(2)]
        public int RulesHashcode { get; }
    }

    /// <summary>
    /// Carries only a rules hash, with no project or scan type attached.
    /// </summary>
    [MessagePackObject]
    public sealed class YaraRulesChangedMessage : BroadcastMessage
    {
        public YaraRulesChangedMessage(int rulesHashcode): this(Guid.NewGuid(), rulesHashcode)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public YaraRulesChangedMessage(Guid id, int rulesHashcode): base(id)
        {
            RulesHashcode = rulesHashcode;
        }
        [Key(1)]
        public int RulesHashcode { get; }
    }

    /// <summary>
    /// Identifies the scan by both its project id and its scan result id. No issue data is
    /// included.
    /// </summary>
    [MessagePackObject]
    public sealed class StartChangingIssuesStatesMessage : BroadcastMessage
    {
        public StartChangingIssuesStatesMessage(Guid projectId, Guid scanResultId):
            this(Guid.NewGuid(), projectId, scanResultId)
        {
        }
        [JsonConstructor]
        [SerializationConstructor]
        public StartChangingIssuesStatesMessage(Guid id, Guid projectId, Guid scanResultId) : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public Guid ScanResultId { get; }
    }

    /// <summary>
    /// Identifies the issue by project, scan result and issue id together, and carries the
    /// TicketLink. TicketUnlinkedFromIssueMessage has the identical layout.
    /// </summary>
    [MessagePackObject]
    public sealed class TicketLinkedToIssueMessage : BroadcastMessage
    {
        public TicketLinkedToIssueMessage(Guid projectId, Guid scanResultId, Guid issueId, TicketLink ticketLink):
            this(Guid.NewGuid(), projectId, scanResultId, issueId, ticketLink)
        {
        }
        /// <summary>
        /// The last parameter is named link so that Json.NET can bind it to the Link property. The
        /// short constructor's ticketLink name does not matter for reading.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public TicketLinkedToIssueMessage(Guid id, Guid projectId, Guid scanResultId, Guid issueId, TicketLink link) : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
            IssueId = issueId;
            Link = link;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public Guid ScanResultId { get; }
        [Key(3)]
        public Guid IssueId { get; }
        [Key(4)]
        public TicketLink Link { get; }
    }

    /// <summary>
    /// Mirrors TicketLinkedToIssueMessage key for key; only the class signals whether a link was
    /// added or removed.
    /// </summary>
    [MessagePackObject]
    public sealed class TicketUnlinkedFromIssueMessage : BroadcastMessage
    {
        public TicketUnlinkedFromIssueMessage(Guid projectId, Guid scanResultId, Guid issueId, TicketLink ticketLink):
            this(Guid.NewGuid(), projectId, scanResultId, issueId, ticketLink)
        { }
        [JsonConstructor]
        [SerializationConstructor]
        public TicketUnlinkedFromIssueMessage(Guid id, Guid projectId, Guid scanResultId, Guid issueId, TicketLink link) : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
            IssueId = issueId;
            Link = link;
        }
        [Key(1)]
        public Guid ProjectId { get; }
        [Key(2)]
        public Guid ScanResultId { get; }
        [Key(3)]
        public Guid IssueId { get; }
        [Key(4)]
        public TicketLink Link { get; }
    }

    /// <summary>
    /// UserCreator defaults to null in both constructors. A message built without it carries null
    /// under key 2.
    /// </summary>
    [MessagePackObject]
    public sealed class ProjectCreatedMessage : BroadcastMessage
    {
        public ProjectCreatedMessage(Project project, string userCreator = null) : this(Guid.NewGuid(), project, userCreator)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ProjectCreatedMessage(Guid id, Project project, string userCreator = null) : base(id)
        {
            Project = project;
            UserCreator = userCreator;
        }

        [Key(1)]
        public Project Project { get; }

        [Key(2)]
        public string UserCreator { get; }
    }
}
