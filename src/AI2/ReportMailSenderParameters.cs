/*
 * Carries SMTP settings for mailing scan reports as a MessagePack object whose ten members each
 * have a fixed Key. Equals and GetHashCode walk the same members in the same order with ordinal
 * string comparison, so equal instances hash alike. Clone makes an independent instance by a
 * MessagePack round trip. Populate copies every member onto an existing instance.
 * IsEmailSettingsValid checks that recipients, sender and server address each hold non-whitespace
 * text.
 */
using MessagePack;
using System;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.AI2
{
    [MessagePackObject]
    public sealed class ReportMailSenderParameters : IEquatable<ReportMailSenderParameters>
    {
        /// <summary>
        /// Key numbers fix each member's slot in the MessagePack array. Renumbering or reusing one
        /// makes previously serialized data read into the wrong members.
        /// </summary>
        [Key(0)]
        public string SmtpServerAddress { get; set; }
        [Key(1)]
        public string UserName { get; set; }
        [Key(2)]
        public string Password { get; set; }
        [Key(3)]
        public bool UseDefaultSettings { get; set; }
        [Key(4)]
        public string EmailRecipients { get; set; }
        [Key(5)]
        public bool EnableSsl { get; set; }
        [Key(6)]
        public string Subject { get; set; }
        [Key(7)]
        public bool ConsiderCertificateErrors { get; set; }
        [Key(8)]
        public string SenderEmail { get; set; }
        [Key(9)]
        public Guid? CredentialsId { get; set; }

        /// <summary>
        /// When other is null, UseDefaultSettings == other?.UseDefaultSettings compares a bool with
        /// null, which is false, so the result cannot be true.
        /// </summary>
        public bool Equals(ReportMailSenderParameters other)
        {
            return SmtpServerAddress.OrdinalEquals(other?.SmtpServerAddress)
                && UserName.OrdinalEquals(other?.UserName)
                && Password.OrdinalEquals(other?.Password)
                && UseDefaultSettings == other?.UseDefaultSettings
                && EmailRecipients.OrdinalEquals(other?.EmailRecipients)
                && EnableSsl == other?.EnableSsl
                && Subject.OrdinalEquals(other?.Subject)
                && ConsiderCertificateErrors == other?.ConsiderCertificateErrors
                && SenderEmail.OrdinalEquals(other?.SenderEmail)
                && CredentialsId == other?.CredentialsId;
        }

        /// <summary>
        /// Starts from a seed and adds the members in the same order as Equals. Strings use
        /// StringComparer.Ordinal so the hash agrees with OrdinalEquals.
        /// </summary>
        public override int GetHashCode()
            => (int)new HashCode(1024237422)
                .Add(SmtpServerAddress, StringComparer.Ordinal)
                .Add(UserName, StringComparer.Ordinal)
                .Add(Password, StringComparer.Ordinal)
                .Add(UseDefaultSettings)
                .Add(EmailRecipients, StringComparer.Ordinal)
                .Add(EnableSsl)
                .Add(Subject, StringComparer.Ordinal)
                .Add(ConsiderCertificateErrors)
                .Add(SenderEmail, StringComparer.Ordinal)
                .Add(CredentialsId);

        public ReportMailSenderParameters Clone() =>
            MessagePackSerializer.Deserialize<ReportMailSenderParameters>(MessagePackSerializer.Serialize(this));

        /// <summary>
        /// Writes every member onto the given instance in place. The ref reference itself is never
        /// reassigned, and a null target returns with nothing done.
        /// </summary>
        public void Populate(ref ReportMailSenderParameters parameters)
        {
            if (parameters == null)
                return;

            parameters.ConsiderCertificateErrors = ConsiderCertificateErrors;
            parameters.EmailRecipients = EmailRecipients;
            parameters.EnableSsl = EnableSsl;
            parameters.Password = Password;
            parameters.SenderEmail = SenderEmail;
            parameters.SmtpServerAddress = SmtpServerAddress;
            parameters.Subject = Subject;
            parameters.UseDefaultSettings = UseDefaultSettings;
            parameters.UserName = UserName;
            parameters.CredentialsId = CredentialsId;
        }

        public bool IsEmailSettingsValid()
            => !string.IsNullOrWhiteSpace(EmailRecipients)
            && !string.IsNullOrWhiteSpace(SenderEmail)
            && !string.IsNullOrWhiteSpace(SmtpServerAddress);
    }
}
