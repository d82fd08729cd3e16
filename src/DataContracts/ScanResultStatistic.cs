/*
 * Holds the counters and state of one scan result, each exposed as a property whose setter reports
 * the change through the base class's tracking helpers under the property's name. Scan workers can
 * also bump counters through the Increment methods, which update the field atomically and then
 * report the new value. ScanDuration, a struct rather than an int, is written under a private lock
 * instead of through an Interlocked call. The MessagePack keys fix the binary layout, and JSON
 * output goes through Newtonsoft attributes.
 */
using System;
using System.Threading;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Messages.DataContracts.Common;

namespace Messages.DataContracts
{
    /// <summary>
    /// MessagePack writes each property under its integer Key, so renumbering or reusing a key
    /// breaks reading of data serialized before the change.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanResultStatistic : DeltaBase
    {
        /// <summary>
        /// Counters are plain int fields so that both Interlocked and the ref-based
        /// TrackExchangeValue can work on them directly.
        /// </summary>
        private int _highLevelVulnerabilityCount;
        private int _mediumLevelVulnerabilityCount;
        private int _lowLevelVulnerabilityCount;
        private int _potentialVulnerabilityCount;

        private int _totalBlackBoxVulnerabilityCount;
        private int _totalStaticVulnerabilityCount;
        private int _totalVulnerabilityCount;

        private int _totalFileCount;
        private int _totalUrlCount;

        private int _scannedUrlCount;
        private int _scannedFileCount;

        /// <summary>
        /// Both enums are stored as ints so they can share the same ref int exchange path as the
        /// counters.
        /// </summary>
        private int _state;
        private int _policyState;

        private TimeSpan _scanDuration;
        /// <summary>
        /// Created in the constructor and used only by the ScanDuration setter; the setter needs
        /// the constructor to have run first.
        /// </summary>
        private object _scanDurationLocker;

        [Key(0)]
        public Int32 HighLevelVulnerabilityCount
        {
            get => _highLevelVulnerabilityCount;
            // The new value and the property name go to the base class's TrackExchangeValue, which
            // receives the field by ref.
            set => TrackExchangeValue(ref _highLevelVulnerabilityCount, value, nameof(HighLevelVulnerabilityCount));
        }

        [Key(1)]
        public Int32 MediumLevelVulnerabilityCount
        {
            get => _mediumLevelVulnerabilityCount;
            set => TrackExchangeValue(ref _mediumLevelVulnerabilityCount, value, nameof(MediumLevelVulnerabilityCount));
        }

        [Key(2)]
        public Int32 LowLevelVulnerabilityCount
        {
            get => _lowLevelVulnerabilityCount;
            set => TrackExchangeValue(ref _lowLevelVulnerabilityCount, value, nameof(LowLevelVulnerabilityCount));
        }

        [Key(3)]
        public Int32 PotentialVulnerabilityCount
        {
            get => _potentialVulnerabilityCount;
            set => TrackExchangeValue(ref _potentialVulnerabilityCount, value, nameof(PotentialVulnerabilityCount));
        }


        [Key(4)]
        public Int32 TotalBlackBoxVulnerabilityCount
        {
            get => _totalBlackBoxVulnerabilityCount;
            set => TrackExchangeValue(ref _totalBlackBoxVulnerabilityCount, value, nameof(TotalBlackBoxVulnerabilityCount));
        }

        [Key(5)]
        public Int32 TotalStaticVulnerabilityCount
        {
            get => _totalStaticVulnerabilityCount;
            set => TrackExchangeValue(ref _totalStaticVulnerabilityCount, value, nameof(TotalStaticVulnerabilityCount));
        }

        [Key(6)]
        public Int32 TotalVulnerabilityCount
        {
            get => _totalVulnerabilityCount;
            set => TrackExchangeValue(ref _totalVulnerabilityCount, value, nameof(TotalVulnerabilityCount));
        }

        [Key(7)]
        public Int32 TotalFileCount
        {
            get => _totalFileCount;
            set => TrackExchangeValue(ref _totalFileCount, value, nameof(TotalFileCount));
        }

        [Key(8)]
        public Int32 TotalUrlCount
        {
            get => _totalUrlCount;
            set => TrackExchangeValue(ref _totalUrlCount, value, nameof(TotalUrlCount));
        }

        [Key(9)]
        public Int32 ScannedUrlCount
        {
            get => _scannedUrlCount;
            set => TrackExchangeValue(ref _scannedUrlCount, value, nameof(ScannedUrlCount));
        }

        [Key(10)]
        public Int32 ScannedFileCount
        {
            get => _scannedFileCount;
            set => TrackExchangeValue(ref _scannedFileCount, value, nameof(ScannedFileCount));
        }

        [Key(11)]
        public TimeSpan ScanDuration
        {
            get => _scanDuration;
            set
            {
                // Returns early when the value is unchanged, so the lock is not taken and no
                // change is tracked.
                if (_scanDuration.Equals(value))
                    return;

                // The lock serializes concurrent writers of the multi-byte TimeSpan.
                lock (_scanDurationLocker)
                {
                    _scanDuration = value;
                }

                // The change is reported only if no other writer has replaced the value since this
                // one stored it.
                if (_scanDuration == value)
                    TrackChange(_scanDuration, nameof(ScanDuration));
            }
        }

        [Key(12)]
        public ScanResultState State
        {
            // The cast back from the int field is not checked, so any int stored there comes out
            // as a ScanResultState, named or not.
            get => (ScanResultState)_state;
            set => TrackExchangeValue(ref _state, (int)value, nameof(State));
        }

        [Key(13)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PolicyState PolicyState
        {
            get => (PolicyState)_policyState;
            set => TrackExchangeValue(ref _policyState, (int)value, nameof(PolicyState));
        }


        public ScanResultStatistic()
        {
            _scanDurationLocker = new object();
        }

        public void HighLevelVulnerabilityCountIncrement()
        {
            // Interlocked.Increment returns the value this call produced; the field itself may
            // move on before the next line reads it.
            var newValue = Interlocked.Increment(ref _highLevelVulnerabilityCount);
            // Tracks only when the field still holds this call's result. For example, threads A
            // and B both start from 4: A gets 5, B gets 6. If A checks after B's increment, it
            // sees 6 and does not report, while B reports 6. The same pattern repeats in every
            // Increment and Decrement method below.
            if (newValue == _highLevelVulnerabilityCount)
                TrackChange(_highLevelVulnerabilityCount, nameof(HighLevelVulnerabilityCount));
        }

        public void MediumLevelVulnerabilityCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _mediumLevelVulnerabilityCount);
            if (newValue == _mediumLevelVulnerabilityCount)
                TrackChange(_mediumLevelVulnerabilityCount, nameof(MediumLevelVulnerabilityCount));
        }

        public void LowLevelVulnerabilityCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _lowLevelVulnerabilityCount);
            if (newValue == _lowLevelVulnerabilityCount)
                TrackChange(_lowLevelVulnerabilityCount, nameof(LowLevelVulnerabilityCount));
        }

        public void PotentialVulnerabilityCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _potentialVulnerabilityCount);
            if (newValue == _potentialVulnerabilityCount)
                TrackChange(_potentialVulnerabilityCount, nameof(PotentialVulnerabilityCount));
        }


        public void TotalBlackBoxVulnerabilityCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _totalBlackBoxVulnerabilityCount);
            if (newValue == _totalBlackBoxVulnerabilityCount)
                TrackChange(_totalBlackBoxVulnerabilityCount, nameof(TotalBlackBoxVulnerabilityCount));
        }

        public void TotalStaticVulnerabilityCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _totalStaticVulnerabilityCount);
            if (newValue == _totalStaticVulnerabilityCount)
                TrackChange(_totalStaticVulnerabilityCount, nameof(TotalStaticVulnerabilityCount));
        }

        public void TotalVulnerabilityCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _totalVulnerabilityCount);
            if (newValue == _totalVulnerabilityCount)
                TrackChange(_totalVulnerabilityCount, nameof(TotalVulnerabilityCount));
        }

        public void TotalFileCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _totalFileCount);
            if (newValue == _totalFileCount)
                TrackChange(_totalFileCount, nameof(TotalFileCount));
        }

        public void TotalFileCountDecrement()
        {
            // There is no lower bound, so decrementing from 0 yields -1.
            var newValue = Interlocked.Decrement(ref _totalFileCount);
            if (newValue == _totalFileCount)
                TrackChange(_totalFileCount, nameof(TotalFileCount));
        }

        public void TotalUrlCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _totalUrlCount);
            if (newValue == _totalUrlCount)
                TrackChange(_totalUrlCount, nameof(TotalUrlCount));
        }

        public void ScannedUrlCountIncrement()
        {
            var newValue = Interlocked.Increment(ref _scannedUrlCount);
            if (newValue == _scannedUrlCount)
                TrackChange(_scannedUrlCount, nameof(ScannedUrlCount));
        }

        public void ScannedFileCountIncrement()
        {
            // Scanned counts are kept separately from the Total counts and are not compared with
            // them anywhere in this class.
            var newValue = Interlocked.Increment(ref _scannedFileCount);
            if (newValue == _scannedFileCount)
                TrackChange(_scannedFileCount, nameof(ScannedFileCount));
        }

    }
}
