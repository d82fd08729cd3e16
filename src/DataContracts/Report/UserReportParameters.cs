/*
 * Report generation settings that can be serialized with MessagePack, compared by value and
 * copied. GetDefault builds a starting set from a report folder and the available templates.
 * Equals and GetHashCode agree on the same eleven members, with the save path compared
 * case-insensitively. Clone makes a separate copy by a MessagePack round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.Common;
using Utilities.Common.Extensions;
using MessagePack;

namespace Messages.DataContracts.Report
{
    [MessagePackObject]
    public sealed class UserReportParameters : IEquatable<UserReportParameters>
    {
        /// <summary>
        /// String keys make MessagePack write this type as a map of named fields, so renaming a key
        /// string breaks reading data written earlier.
        /// </summary>
        [Key("Id")]
        public long Id { get; set; }

        [Key("SaveAsPath")]
        public string SaveAsPath { get; set; }

        [Key("UseFilters")]
        public bool UseFilters { get; set; }

        [Key("IncludeDFD")]
        public bool IncludeDFD { get; set; }

        [Key("IncludeGlossary")]
        public bool IncludeGlossary { get; set; }

        [Key("ReportTemplateId")]
        public Guid ReportTemplateId { get; set; }
        
        [Key("FormatType")]
        public ReportFormatType FormatType { get; set; }
        
        [Key("CreatePdfPrintVersion")]
        public bool CreatePdfPrintVersion { get; set; }

        [Key("IncludeSuppressedVulnerabilities")]
        public bool IncludeSuppressedVulnerabilities { get; set; }

        [Key("IncludeDiscardedVulnerabilities")]
        public bool IncludeDiscardedVulnerabilities { get; set; }

        [Key("IncludeSuspectedVulnerabilities")]
        public bool IncludeSuspectedVulnerabilities { get; set; }

        public static UserReportParameters GetDefault(string reportFolder, IReadOnlyCollection<ReportTemplate> reports)
        {
            // A null, empty or whitespace-only folder is rejected with ArgumentNullException, and
            // so is a null template collection.
            if (string.IsNullOrWhiteSpace(reportFolder))
            {
                throw new ArgumentNullException(nameof(reportFolder));
            }

            if (reports == null)
            {
                throw new ArgumentNullException(nameof(reports));
            }

            // The first template flagged IsFavorite wins; with none flagged, the first template is
            // used, and an empty collection makes First throw InvalidOperationException.
            var report = reports.FirstOrDefault(x => x.IsFavorite) ?? reports.First();
            // Only these members are set, so Id stays 0 and the remaining flags, such as
            // UseFilters and CreatePdfPrintVersion, stay false.
            var parameters = new UserReportParameters
            {
                SaveAsPath = reportFolder,
                IncludeGlossary = true,
                IncludeDFD = true,
                FormatType = ReportFormatType.Html,
                ReportTemplateId = report.Id
            };
            return parameters;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a UserReportParameters becomes null here and therefore
            // compares unequal.
            return Equals(obj as UserReportParameters);
        }

        public bool Equals(UserReportParameters other)
        {
            // Every member takes part, but SaveAsPath compares ignoring case, so "C:\Reports" and
            // "c:\reports" count as the same path.
            return
                other != null &&
                Id == other.Id &&
                SaveAsPath.OrdinalIgnoreCaseEquals(other.SaveAsPath) &&
                UseFilters == other.UseFilters &&
                IncludeDFD == other.IncludeDFD &&
                IncludeGlossary == other.IncludeGlossary &&
                ReportTemplateId.Equals(other.ReportTemplateId) &&
                FormatType == other.FormatType &&
                CreatePdfPrintVersion == other.CreatePdfPrintVersion &&
                IncludeSuppressedVulnerabilities == other.IncludeSuppressedVulnerabilities &&
                IncludeDiscardedVulnerabilities == other.IncludeDiscardedVulnerabilities &&
                IncludeSuspectedVulnerabilities == other.IncludeSuspectedVulnerabilities;
        }

        public override int GetHashCode()
        {
            // SaveAsPath is hashed with the ordinal case-insensitive comparer to mirror Equals, so
            // objects whose paths differ only in letter case hash alike.
            var result = new HashCode(-810779764)
                .Add(Id)
                .Add(SaveAsPath, StringComparer.OrdinalIgnoreCase)
                .Add(UseFilters)
                .Add(IncludeDFD)
                .Add(IncludeGlossary)
                .Add(ReportTemplateId.GetHashCode())
                .Add((int)FormatType)
                .Add(CreatePdfPrintVersion)
                .Add(IncludeSuppressedVulnerabilities)
                .Add(IncludeDiscardedVulnerabilities)
                .Add(IncludeSuspectedVulnerabilities);

            return result;
        }

        public UserReportParameters Clone()
        {
            // Each keyed member is written and read back, so the copy is a new instance built from
            // the serialized values rather than a reference to this one.
            var serialized = MessagePackSerializer.Serialize(this);
            return MessagePackSerializer.Deserialize<UserReportParameters>(serialized);
        }
    }
}
