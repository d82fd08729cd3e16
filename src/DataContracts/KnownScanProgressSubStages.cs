/*
 * Fixed substage text strings. Each constant name starts with a Stage member name (VFSSetup,
 * Initialize, Precheck or Finalize) followed by the substage.
 */
namespace Messages.DataContracts
{
	public static class KnownScanProgressSubStages
	{
		/// <summary>
		/// This is the only value that contains a space; the others are single CamelCase words.
		/// </summary>
		public const string VFSSetup_ProjectPreparation = "Project Preparation";

		public const string Initialize_RestoreScanData = "RestoreScanData";

		/// <summary>
		/// This value differs from Precheck_DependenciesDownloading's only by word order, so the
		/// two strings never compare equal.
		/// </summary>
		public const string Precheck_DownloadingDependencies = "DownloadingDependencies";

		public const string Precheck_DependenciesDownloading = "DependenciesDownloading";

		public const string Precheck_UserPackagesPreprocessing = "UserPackagesPreprocessing";

		public const string Precheck_UserPackagesDetecting = "UserPackagesDetecting";

		public const string Precheck_JspDecompiling = "JspDecompiling";

		public const string Precheck_Preprocessing = "Preprocessing";

		public const string Precheck_Instrumenting = "Instrumenting";

		public const string Precheck_Decompiling = "Decompiling";

		public const string Precheck_MissingPackagesDetecting = "MissingPackagesDetecting";

		public const string Precheck_CodeModelGeneration = "CodeModelGeneration";

		public const string Precheck_Building = "Building";

		public const string Finalize_StoringResults = "StoringResults";
	}
}
