using System;

namespace Messages.DataContracts
{
	/// <summary>
	/// None is 200 so that DotNet can be 0. A default-initialized value therefore reads as DotNet,
	/// not None. Values are not in order: MySql=15 is declared before Aspx=10.
	/// </summary>
	public enum ProgrammingLanguage
	{
		/// <summary>
		/// Не определено.
		/// </summary>
		None = 200,

		/// <summary>
		/// Язык программирования .NET.
		/// </summary>
		DotNet = 0,

		/// <summary>
		/// Язык программирования PHP.
		/// </summary>
		Php = DotNet + 1,

		/// <summary>
		/// Язык программирования Java.
		/// </summary>
		Java = Php + 1,

		/// <summary>
		/// Язык разметки HTML.
		/// </summary>
		Html = Java + 1,

		/// <summary>
		/// Язык программирования JavaScript.
		/// </summary>
		JavaScript = Html + 1,

		/// <summary>
		/// Все.
		/// </summary>
		All = JavaScript + 1,

		/// <summary>
		/// Динамический анализ.
		/// </summary>
		SandBox = All + 1,

		/// <summary>
		/// Бинарный файл.
		/// </summary>
		Binary = SandBox + 1,

		/// <summary>
		/// Процедурный язык структурированных запросов.
		/// </summary>
		PlSql = 8,

		/// <summary>
		/// Процедурное расширение языка структурированных запросов фирмы Microsoft.
		/// </summary>
		TSql = 9,

		/// <summary>
		/// База данных MySql.
		/// </summary>
		MySql = 15,

		/// <summary>
		/// Шаблонизатор веб-начинки .NET.
		/// </summary>
		Aspx = 10,

		/// <summary>
		/// Язык программирования C.
		/// </summary>
		C = 11,

		/// <summary>
		/// Язык программирования C++.
		/// </summary>
		CPlusPlus = 12,

		/// <summary>
		/// Язык программирования Objective-C.
		/// </summary>
		ObjectiveC = 13,

		/// <summary>
		/// Язык программирования Swift.
		/// </summary>
		Swift = 14,

		/// <summary>
		/// Интерпретируемый язык программирования Python.
		/// </summary>
		Python = 16,

		/// <summary>
		/// Язык программирования C#.
		/// </summary>
		CSharp = 17,

		/// <summary>
		/// Язык программирования Visual Basic.
		/// </summary>
		VB = 18,

		/// <summary>
		/// Язык программирования Go.
		/// </summary>
		Go = 19,

		/// <summary>
		/// Язык программирования Kotlin.
		/// </summary>
		Kotlin = 20,
	}

	/// <summary>
	/// Each flag is 1 &lt;&lt; the matching ProgrammingLanguage value (Kotlin=20 → 1&lt;&lt;20), so
	/// converting between them is a shift. Bit 5 (All) has no flag here.
	/// </summary>
	[Flags]
	public enum ProgrammingLanguages
	{
		None = 0,
		VB = 1 << 18,
		DotNet = 1 << 0,
		CSharp = 1 << 17,
		Php = 1 << 1,
		Java = 1 << 2,
		Html = 1 << 3,
		JavaScript = 1 << 4,

		SandBox = 1 << 6,
		Binary = 1 << 7,
		PlSql = 1 << 8,
		TSql = 1 << 9,

		MySql = 1 << 15,
		Aspx = 1 << 10,
		C = 1 << 11,
		CPlusPlus = 1 << 12,
		ObjectiveC = 1 << 13,
		Swift = 1 << 14,

		Python = 1 << 16,
		Go = 1 << 19,
		Kotlin = 1 << 20,
	}
}
