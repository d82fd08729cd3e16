/*
 * Bundles a new project with its scan settings for MessagePack, which reads the two values by
 * position: Project at 0 and Settings at 1.
 */
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public class AddProjectInfo
    {
        [SerializationConstructor]
        public AddProjectInfo(Project project, IScanSettings settings)
        {
            Project = project;
            Settings = settings;
        }

        [Key(0)]
        public Project Project { get; }

        [Key(1)]
        public IScanSettings Settings { get; }
    }
}
