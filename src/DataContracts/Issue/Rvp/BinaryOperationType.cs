/*
 * Binary operators covering bitwise, arithmetic, comparison, logical and string operations.
 * StringEnumConverter writes JSON names such as "Add", so reordering members leaves JSON unchanged
 * but renaming a member does not.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts.Issue.Rvp
{
	[Serializable]
	[JsonConverter( typeof( StringEnumConverter ) )]
	public enum BinaryOperationType
	{
		BitwiseAnd,

		BitwiseOr,

		ExclusiveOr,

		Add,

		Substract,

		Multiply,

		Divide,

		Modulus,

		ShiftLeft,

		ShiftRight,

		GreaterThan,

		GreaterThanOrEqual,

		LessThan,

		LessThanOrEqual,

		Equality,

		LogicalOr,

		LogicalAnd,

		StrCompare,

		StrCompareNoCase,

		StrContains,

		StrStartsWith,

		StrEndsWith,

		StrIndexOf
	}
}
