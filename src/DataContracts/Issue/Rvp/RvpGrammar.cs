using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts.Issue.Rvp
{
	/// <summary>
	/// Grammar of an RvpPvo, written to JSON by name.
	/// </summary>
	[Serializable]
	[JsonConverter( typeof( StringEnumConverter ) )]
	public enum RvpGrammar
	{
	}
}
