/*
 * Message carrying what a scan needs: the scan result record, settings, scan type, a user SID and
 * extra string parameters. The short constructor draws a fresh message id and delegates to the
 * id-taking constructor, which serializers call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MessagePack;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [SuppressMessage("Minor Code Smell", "S2365:Properties should not make collection or array copies", Justification = "Intended.")]
    [MessagePackObject]
    public sealed class EnqueueScanMessage : AutoAckQueueMessage
    {
        [Key(1)]
        public ScanResult ScanResult { get; }

        [Key(2)]
        public IScanSettings Settings { get; }

        /// <summary>
        /// Unlike ScanResult and Settings, ScanType, UserSid and AdditionalParameters have setters
        /// and can be changed after construction.
        /// </summary>
        [Key(3)]
        public ScanType ScanType { get; set; }

        [Key(4)]
        public string UserSid { get; set; }

        [Key(5)]
        public IDictionary<string, string> AdditionalParameters { get; set; }

        public EnqueueScanMessage(ScanResult scanResult, IScanSettings settings, ScanType scanType, string userSid, IDictionary<string, string> additionalParameters) : 
            this(Guid.NewGuid(), scanResult, settings, scanType, userSid, additionalParameters)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public EnqueueScanMessage(Guid id, ScanResult scanResult, IScanSettings settings, ScanType scanType, string userSid, IDictionary<string, string> additionalParameters) : 
            base(id)
        {
            ScanResult = scanResult;
            Settings = settings;
            ScanType = scanType;
            UserSid = userSid;
            // The dictionary reference is kept as passed, so later changes made by the caller show
            // through this message.
            AdditionalParameters = additionalParameters;
        }
    }
}
