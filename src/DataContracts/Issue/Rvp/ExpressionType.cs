using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts.Issue.Rvp
{
	/// <summary>
	/// Kind of an Unknown expression, written to JSON by name.
	/// </summary>
	[Serializable]
	[JsonConverter( typeof( StringEnumConverter ) )]
	public enum ExpressionType
	{
	}
}
