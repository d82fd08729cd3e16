/*
 * Plain settings bag that extends the scan settings with a project name, a custom YARA rules file,
 * email and report parameters.
 */
namespace Messages.DataContracts
{
    public sealed class ProjectSettingsFile : ScanSettings
    {
        public string ProjectName { get; set; }

        public string CustomYaraRulesFile { get; set; }

        public Messages.AI2.ReportMailSenderParameters EmailSettings { get; set; }

        public Messages.DataContracts.Report.UserReportParameters ReportParameters { get; set; }
    }

}
