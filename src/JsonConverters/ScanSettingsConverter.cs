/*
 * Deserializes an IScanSettings by converting the JSON object to the concrete ScanSettings class,
 * whatever type was requested.
 */
using Messages.DataContracts;
using Newtonsoft.Json.Linq;
using System;
using Utilities.Common.Json.Converters;

namespace Messages.JsonConverters
{
    public class ScanSettingsConverter
        : CustomJsonConverter<IScanSettings>
    {
        protected override IScanSettings Create(Type objectType, JObject jsonObject)
        {
            return jsonObject.ToObject<ScanSettings>();
        }
    }
}
