/*
 * Checks language detection over temporary folders, level-limited folder listings, the generation
 * and validation of project names, and the tables that map languages to scan app types, pattern
 * languages and rule groups. Each test builds its files inside a TempFolder that is disposed at
 * the end of its using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Messages.DataContracts;
using Messages.DataContracts.Common;
using Messages.DataContracts.Enums;
using Messages.DataContracts.Validation;
using Messages.Extensions;
using Xunit;

namespace Messages.Tests
{
    public class FileSystemTests
    {
        /// <summary>
        /// Ranks Php before every other language and treats all other languages as equal, which
        /// lets a test break a tie in favour of Php.
        /// </summary>
        private sealed class PhpFirst : IComparer<ProgrammingLanguage>
        {
            public int Compare(ProgrammingLanguage x, ProgrammingLanguage y) =>
                (x == ProgrammingLanguage.Php ? 0 : 1).CompareTo(y == ProgrammingLanguage.Php ? 0 : 1);
        }

        [Fact]
        public void DetectLanguage_ScoresFileExtensions()
        {
            using (var folder = new TempFolder())
            {
                // A path to a single file is accepted, and its extension is matched regardless of
                // case; a path that does not exist gives None.
                Assert.Equal(ProgrammingLanguage.Java, ProgrammingLanguageDetector.DetectLanguageByEntryFolder(folder.File("A.JAVA")));
                Assert.Equal(ProgrammingLanguage.None, ProgrammingLanguageDetector.DetectLanguageByEntryFolder(folder.Path + "/missing"));

                var python = folder.Folder("python");
                folder.File("python/a.py");
                folder.File("python/b.py");
                folder.File("python/c.py");
                folder.File("python/d.php");
                // With three .py files against one .php file, the language with the most files
                // wins.
                Assert.Equal(ProgrammingLanguage.Python, ProgrammingLanguageDetector.DetectLanguageByEntryFolder(python));

                var tie = folder.Folder("tie");
                folder.File("tie/a.py");
                folder.File("tie/b.php");
                // A one-to-one tie gives None unless a priority comparer and useDefaultLanguage
                // are both given, in which case they pick Php.
                Assert.Equal(ProgrammingLanguage.None, ProgrammingLanguageDetector.DetectLanguageByEntryFolder(tie));
                Assert.Equal(ProgrammingLanguage.Php, ProgrammingLanguageDetector.DetectLanguageByEntryFolder(
                    tie, languagePriorityComparer: new PhpFirst(), useDefaultLanguage: true));

                var deep = folder.Folder("deep");
                folder.File("deep/one/two/three/main.go");
                // The .go file lies four levels below the entry folder, yet the expected result is
                // Go even with depthLimit 1.
                Assert.Equal(ProgrammingLanguage.Go, ProgrammingLanguageDetector.DetectLanguageByEntryFolder(deep, depthLimit: 1));
            }
        }

        [Fact]
        public void GetDirectoryContent_ListsLevelByLevel()
        {
            using (var folder = new TempFolder())
            {
                folder.File("root.txt");
                folder.File("full/inner/deep.txt");
                folder.Folder("empty");

                // Depth 1 lists only the top folder's files and subfolders. The subfolders get no
                // listing of their own, but HasContent still tells whether each holds anything:
                // true for full and false for empty.
                var firstLevel = DirectoryHelper.GetDirectoryContent(folder.Path, 1);
                Assert.Equal(new[] { "root.txt" }, firstLevel.Files);
                Assert.True(firstLevel.HasContent);
                var full = firstLevel.Directories.Single(x => x.Name == "full");
                Assert.True(full.HasContent);
                Assert.Null(full.Directories);
                Assert.False(firstLevel.Directories.Single(x => x.Name == "empty").HasContent);

                // At depth 2 the second level appears, but inner, the last level reached, again
                // has null Files while its HasContent is true.
                var secondLevel = DirectoryHelper.GetDirectoryContent(folder.Path, 2);
                var inner = secondLevel.Directories.Single(x => x.Name == "full").Directories.Single();
                Assert.Equal("inner", inner.Name);
                Assert.True(inner.HasContent);
                Assert.Null(inner.Files);

                // needExpand lists the whole tree, so inner's single file shows up and inner
                // counts as single-file content, while the root, which holds more, does not.
                var expanded = DirectoryHelper.GetDirectoryContent(folder.Path, needExpand: true);
                var expandedInner = expanded.Directories.Single(x => x.Name == "full").Directories.Single();
                Assert.Equal(new[] { "deep.txt" }, expandedInner.Files);
                Assert.True(expandedInner.IsSingleFileContent());
                Assert.False(expanded.IsSingleFileContent());

                // A file path is listed as its parent folder holding only that file.
                var fileTarget = DirectoryHelper.GetDirectoryContent(folder.Path + "/root.txt");
                Assert.Equal(new System.IO.DirectoryInfo(folder.Path).Name, fileTarget.Name);
                Assert.Equal(new[] { "root.txt" }, fileTarget.Files);
                Assert.True(fileTarget.IsSingleFileContent());

                Assert.True(DirectoryHelper.IsEmpty(folder.Path + "/empty"));
                Assert.False(DirectoryHelper.IsEmpty(folder.Path));
                // IsEmpty is false for a file path, and a null DirectoryContent is not counted as
                // empty.
                Assert.False(DirectoryHelper.IsEmpty(folder.Path + "/root.txt"));
                Assert.True(DirectoryHelper.IsSingleFileContent(folder.Path + "/full/inner"));
                Assert.False(DirectoryHelper.IsSingleFileContent(folder.Path + "/full"));
                Assert.True(new DirectoryContent("e", false).IsEmpty());
                Assert.False(((DirectoryContent)null).IsEmpty());
            }
        }

        [Fact]
        public async Task ProjectNames_AreMadeUniqueAndValidated()
        {
            // Here a and a-1 are reported as taken, so the expected name is a-2, the first
            // numbered suffix that is still free.
            Assert.Equal("a-2", ProjectCreationHelper.GenerateNameForNewProject("a", n => n == "a" || n == "a-1"));
            Assert.Equal("a-2", await ProjectCreationHelper.GenerateNameForNewProjectAsync("a", n => Task.FromResult(n == "a" || n == "a-1")));

            var longName = new string('n', 255);
            var generated = ProjectCreationHelper.GenerateNameForNewProject(longName, n => n == longName);
            // The 255-character base is cut to 253 characters so that the name with "-1" stays at
            // 255, the longest length ValidateName accepts.
            Assert.Equal(new string('n', 253) + "-1", generated);

            // Null and whitespace-only names count as empty, leading or trailing spaces are
            // rejected, and 256 characters is too long.
            Assert.Equal(ProjectNameValidationResult.IsEmpty, ProjectValidator.ValidateName(null));
            Assert.Equal(ProjectNameValidationResult.IsEmpty, ProjectValidator.ValidateName("  "));
            Assert.Equal(ProjectNameValidationResult.SpacesAtBeginningAndEnding, ProjectValidator.ValidateName(" a"));
            Assert.Equal(ProjectNameValidationResult.InvalidLength, ProjectValidator.ValidateName(new string('n', 256)));
            Assert.Equal(ProjectNameValidationResult.Valid, ProjectValidator.ValidateName(longName));
        }

        [Fact]
        public void LanguageAndRuleTables()
        {
            var java = LanguageExtensions.GetAvailableLanguages(ProgrammingLanguage.Java);
            // Java also allows Html and PlSql patterns, TSql maps to the whole SQL set, and C++
            // includes C.
            Assert.True(java.HasFlag(ProgrammingLanguages.Java | ProgrammingLanguages.Html | ProgrammingLanguages.PlSql));
            Assert.Equal(LanguageExtensions.SqlLanguages, LanguageExtensions.GetAvailableLanguages(ProgrammingLanguage.TSql));
            Assert.True(LanguageExtensions.GetAvailableLanguages(ProgrammingLanguage.CPlusPlus).HasFlag(ProgrammingLanguages.C));

            Assert.Equal(ScanAppType.PmTaint, ProgrammingLanguage.Python.ToScanAppType());
            Assert.Equal(ScanAppType.CSharp, ProgrammingLanguage.VB.ToScanAppType());
            Assert.Equal(ScanAppType.None, ProgrammingLanguage.None.ToScanAppType());
            // SetMainLanguage swaps the main language flag and keeps other flags such as
            // Fingerprint; when its first bool is true, PmTaint is added as well.
            Assert.Equal(ScanAppType.PHP | ScanAppType.Fingerprint,
                (ScanAppType.Java | ScanAppType.Fingerprint).SetMainLanguage(ProgrammingLanguage.Php, false, false));
            Assert.Equal(ScanAppType.Java | ScanAppType.PmTaint, ScanAppType.CSharp.SetMainLanguage(ProgrammingLanguage.Java, true, false));
            Assert.False(ScanAppType.PmTaint.HasNonTaintMainLanguage());
            Assert.True((ScanAppType.PmTaint | ScanAppType.Java).HasNonTaintMainLanguage());

            Assert.True(PatternHelper.CheckPatternForLanguage(ProgrammingLanguages.JavaScript, ProgrammingLanguage.Java));
            Assert.False(PatternHelper.CheckPatternForLanguage(ProgrammingLanguages.Php, ProgrammingLanguage.Java));
            Assert.False(PatternHelper.CheckPatternForLanguage(ProgrammingLanguages.JavaScript, ProgrammingLanguage.MySql));

            // The rule JSON is keyed by language group name. For a Python project the Python and
            // JavaScript entries are kept and Go is dropped. Broken JSON gives null and reports
            // its exception through the callback.
            var rules = PmTaintSastRuleExtensions.GetRulesByLanguage(ProgrammingLanguageGroup.Python,
                "{\"Python\":\"p\",\"JavaScript\":\"j\",\"Go\":\"g\"}", null);
            Assert.Equal(new Dictionary<ProgrammingLanguageGroup, string> { [ProgrammingLanguageGroup.Python] = "p", [ProgrammingLanguageGroup.JavaScript] = "j" }, rules);
            Exception error = null;
            Assert.Null(PmTaintSastRuleExtensions.GetRulesByLanguage(ProgrammingLanguageGroup.Python, "{not json", e => error = e));
            Assert.NotNull(error);
            // Validate accepts the Python-only map but rejects a Java-only map and broken JSON.
            Assert.True(PmTaintSastRuleExtensions.Validate("{\"Python\":\"p\"}"));
            Assert.False(PmTaintSastRuleExtensions.Validate("{\"Java\":\"j\"}"));
            Assert.False(PmTaintSastRuleExtensions.Validate("{not json"));
            Assert.Equal(new[] { ProgrammingLanguageGroup.Java, ProgrammingLanguageGroup.JavaScript },
                SastRuleExtensions.GetAvailableLanguageGroupsWithSastRules(ProgrammingLanguageGroup.Java));
            Assert.Equal(ScanAppType.PmTaint, SastRuleExtensions.GetScanAppTypeForSastRule(ProgrammingLanguageGroup.JavaScript));

            var set = new HashSet<int> { 1 };
            // AddRange skips an item the set already holds.
            set.AddRange(new[] { 1, 2 });
            Assert.Equal(new[] { 1, 2 }, set.OrderBy(x => x));
        }
    }
}
