using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts.Issue.Rvp
{
	[Serializable]
	[JsonConverter( typeof( StringEnumConverter ) )]
	public enum TernaryOperationType
	{
	}
}
