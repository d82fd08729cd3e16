/*
 * Records property changes as name-to-value pairs once tracking is enabled and renders them as a
 * compact JSON object, nesting the deltas of values that are themselves DeltaBase. PopulateDelta
 * applies such JSON back onto the instance. Subclass setters call TrackChange or
 * TrackExchangeValue, which take the property name from CallerMemberName. Until EnableTracker
 * runs, the map is null and nothing is recorded. Each method copies the map reference into a
 * local, then holds the shared lock object while it works on the map.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Messages.DataContracts.Common
{
    public abstract class DeltaBase
    {
        public DeltaBase() => _dataLocker = new object();

        /// <summary>
        /// Records the value even when it equals the current one.
        /// </summary>
        protected void TrackChange(object value, [CallerMemberName] string propertyName = null)
        {
            var properties = _propertiesData;
            if (properties != null)
            {
                lock (_dataLocker)
                {
                    properties[propertyName] = value;
                }
            }
        }

        protected void TrackExchangeValue(ref int value, int newValue, [CallerMemberName] string propertyName = null)
        {
            // Exchange returns the old value, and the right operand is read afterwards, when it
            // already holds newValue, so only a real change is recorded: 5 to 7 records 7, while 5
            // to 5 records nothing.
            if (Interlocked.Exchange(ref value, newValue) != value)
            {
                var properties = _propertiesData;
                if (properties != null)
                {
                    lock (_dataLocker)
                    {
                        properties[propertyName] = newValue;
                    }
                }
            }
        }

        protected void TrackExchangeValue(ref long value, long newValue, [CallerMemberName] string propertyName = null)
        {
            if (Interlocked.Exchange(ref value, newValue) != value)
            {
                var properties = _propertiesData;
                if (properties != null)
                {
                    lock (_dataLocker)
                    {
                        properties[propertyName] = newValue;
                    }
                }
            }
        }

        protected void TrackExchangeValue<T>(ref T value, T newValue, [CallerMemberName] string propertyName = null) where T : class
        {
            // For reference types != compares references, so a distinct but equal instance still
            // counts as a change.
            if (Interlocked.Exchange(ref value, newValue) != value)
            {
                var properties = _propertiesData;
                if (properties != null)
                {
                    lock (_dataLocker)
                    {
                        properties[propertyName] = newValue;
                    }
                }
            }
        }

        public void EnableTracker()
        {
            // Installs a new empty map, dropping anything recorded before.
            _propertiesData = new Dictionary<string, object>();
        }

        public void ResetTracker()
        {
            var properties = _propertiesData;
            if (properties != null)
            {
                lock (_dataLocker)
                {
                    properties.Clear();
                }
            }
        }

        /// <summary>
        /// Returns "{}" when tracking is off or nothing has changed.
        /// </summary>
        public string GetDelta(bool resetTracker)
        {
            var result = new JObject();

            var properties = _propertiesData;
            if (properties != null)
            {
                lock (_dataLocker)
                {
                    CalculateDeltaInternal(result, properties, resetTracker);
                }
            }

            return result.ToString(Formatting.None);
        }

        public void PopulateDelta(string delta)
        {
            var localProps = Interlocked.Exchange(ref _propertiesData, null); // cloning (to avoid tracking during populate phase)
            // Replace makes nested objects get created anew instead of being populated in place.
            JsonConvert.PopulateObject(delta, this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            // Tracking is switched back on with a fresh map, so changes recorded before the
            // populate are discarded too.
            if (localProps != null) // restoring
            {
                EnableTracker();
            }
        }

        private static void CalculateDeltaInternal(JObject result, Dictionary<string, object> dict, bool resetTracker)
        {
            foreach (var pair in dict)
            {
                if (pair.Value is DeltaBase deltaValue)
                {
                    // A nested DeltaBase contributes its own delta, computed under its own lock
                    // with the same reset flag.
                    result[pair.Key] = JToken.Parse(deltaValue.GetDelta(resetTracker));
                }
                else
                {
                    // A property set to null is written as a JSON null.
                    result[pair.Key] = pair.Value == null ? JValue.CreateNull() : JToken.FromObject(pair.Value);
                }
            }

            if (resetTracker)
            {
                // Cleared only after the loop, because the map cannot change while foreach walks
                // it.
                dict.Clear();
            }
        }

        private readonly object _dataLocker;
        private Dictionary<string, object> _propertiesData;
    }
}
