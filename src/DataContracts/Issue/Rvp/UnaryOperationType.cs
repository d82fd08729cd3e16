using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts.Issue.Rvp
{
	/// <summary>
	/// Operation of a UnaryOperation, written to JSON by name.
	/// </summary>
	[Serializable]
	[JsonConverter( typeof( StringEnumConverter ) )]
	public enum UnaryOperationType
	{
	}
}
