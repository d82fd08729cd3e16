using Messages.DataContracts;
using Newtonsoft.Json.Linq;
using System;
using Utilities.Common.Json.Converters;

namespace Messages.JsonConverters
{
    public class ScanErrorConverter
        : CustomJsonConverter<ScanError>
    {
        protected override ScanError Create(Type objectType, JObject jsonObject)
        {
            // The "ErrorType" value is looked up in ScanError.SealedHeirs to find the concrete
            // type.
            var errorType = jsonObject["ErrorType"].ToString();
            ScanError.SealedHeirs.TryGetValue(errorType, out var sealedType);
            // An unknown ErrorType leaves the type null, so ToObject fails here.
            return (ScanError)jsonObject.ToObject(sealedType);
        }
    }
}
