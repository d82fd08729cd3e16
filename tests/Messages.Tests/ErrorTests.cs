/*
 * Checks the error types' behaviour from outside: filling message placeholders, the registry of
 * concrete error types by short name, value equality and hashing, SHA-1 content hashes, round
 * trips through MessagePack and Json.NET, and small display helpers.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using AI.Template.Exceptions;
using MessagePack;
using Messages.Errors;
using Messages.Exceptions;
using Newtonsoft.Json;
using Utilities.Common;
using Xunit;

namespace Messages.Tests
{
    public class ErrorTests
    {
        /// <summary>
        /// Calls the IEquatable&lt;ErrorBase&gt; implementation directly, so each check uses the
        /// error's typed value equality.
        /// </summary>
        private static bool ValueEquals(ErrorBase a, ErrorBase b) => ((IEquatable<ErrorBase>)a).Equals(b);

        private static byte[] ContentHash(ErrorBase error)
        {
            // SHA-1 makes every content hash 20 bytes long, and the using block disposes the
            // algorithm after the hash has been read.
            using (var computer = new HashCodeComputer(SHA1.Create()))
            {
                error.ComputeHash(computer);
                return computer.GetHash();
            }
        }

        [Fact]
        public void FormatErrorMessage_FillsPlaceholdersFromTheError()
        {
            Assert.Equal("Timeout in a.cs", new ScanTimeout("a.cs").FormatErrorMessage("Timeout in {fileName}", null));
            // Here the error's own message fills {message}, not the "other" passed in, while for
            // CustomRulesFormatError below the passed text fills it. A null template gives null,
            // and a placeholder the error lacks stays as written.
            Assert.Equal("m in f.cs", new FileNotFoundError("v", "f.cs", 1, 2, 3, 4, "m").FormatErrorMessage("{message} in {file}", "other"));
            Assert.Equal("orig at 3:7", new CustomRulesFormatError(3, 4, 7, 8).FormatErrorMessage("{message} at {beginLine}:{beginColumn}", "orig"));
            Assert.Null(new ScanTimeout("a.cs").FormatErrorMessage(null, null));
            Assert.Equal("no {fileName} here", new UnknownError().FormatErrorMessage("no {fileName} here", null));
        }

        [Fact]
        public void SealedHeirs_HoldsEveryConcreteErrorByShortName()
        {
            // The expected count is a fixed number, so it has to change whenever the set of types
            // in SealedHeirs changes.
            Assert.Equal(69, ErrorBase.SealedHeirs.Count);
            Assert.Equal(typeof(ScanTimeout), ErrorBase.SealedHeirs["ScanTimeout"]);
            Assert.DoesNotContain(ErrorBase.SealedHeirs.Values, type => type.IsAbstract);
        }

        [Fact]
        public void Equality_IgnoresCaseOfPathsOnly_AndHashesAgree()
        {
            Assert.True(ValueEquals(new ScanTimeout("A.cs"), new ScanTimeout("a.cs")));
            Assert.Equal(new ScanTimeout("A.cs").GetHashCode(), new ScanTimeout("a.cs").GetHashCode());
            // For JdkNotFound the case of the first argument is ignored but the second is compared
            // exactly. Errors of different types are never equal, even when they hold the same
            // text.
            Assert.False(ValueEquals(new JdkNotFound("p", "V"), new JdkNotFound("p", "v")));
            Assert.True(ValueEquals(new JdkNotFound("P", "v"), new JdkNotFound("p", "v")));
            Assert.False(ValueEquals(new ScanTimeout("a.cs"), new ScanTimeoutError("a.cs")));
            Assert.True(ValueEquals(new ScanTimeout(null), new ScanTimeout(null)));
            Assert.Equal(new ScanTimeout(null).GetHashCode(), new ScanTimeout(null).GetHashCode());
            // Arrays are compared by their content, and the comparison is case-sensitive.
            Assert.True(ValueEquals(new YaraCompilationError(new[] { "x" }), new YaraCompilationError(new[] { "x" })));
            Assert.False(ValueEquals(new YaraCompilationError(new[] { "x" }), new YaraCompilationError(new[] { "X" })));
        }

        [Fact]
        public void ComputeHash_FollowsContentAndPathCase()
        {
            var hash = ContentHash(new JdkNotFound("C:\\Jdk", "1.8"));
            Assert.Equal(20, hash.Length);
            Assert.Equal(hash, ContentHash(new JdkNotFound("C:\\Jdk", "1.8")));
            // Content hashes follow the same case rule as equality for the path. A null path must
            // hash differently from an empty one, which HashCodeComputer.Add(byte[]) allows
            // through its leading presence flag.
            Assert.Equal(hash, ContentHash(new JdkNotFound("c:\\jdk", "1.8")));
            Assert.NotEqual(hash, ContentHash(new JdkNotFound("C:\\Jdk", "1.8a")));
            Assert.NotEqual(ContentHash(new ScanTimeout(null)), ContentHash(new ScanTimeout("")));
        }

        [Fact]
        public void Errors_RoundTripThroughMessagePackAndJson()
        {
            var pattern = new PatternError("key", "p", 3, 4, 5, 6, "m");
            var packed = MessagePackSerializer.Deserialize<PatternError>(MessagePackSerializer.Serialize(pattern));
            var json = JsonConvert.DeserializeObject<PatternError>(JsonConvert.SerializeObject(pattern));
            foreach (var copy in new[] { packed, json })
            {
                Assert.True(ValueEquals(pattern, copy));
                // Line and Column must come back as the third and fourth constructor arguments in
                // both formats.
                Assert.Equal(3, copy.Line);
                Assert.Equal(4, copy.Column);
            }

            var collision = new ClassDeclarationCollision("T", "a.cs", "b.cs");
            Assert.True(ValueEquals(collision, MessagePackSerializer.Deserialize<ClassDeclarationCollision>(MessagePackSerializer.Serialize(collision))));
            Assert.True(ValueEquals(collision, JsonConvert.DeserializeObject<ClassDeclarationCollision>(JsonConvert.SerializeObject(collision))));

            var syntax = new SyntaxError("a.cs", 1, 2, 3, 4, "x", "y", "m");
            Assert.True(ValueEquals(syntax, MessagePackSerializer.Deserialize<SyntaxError>(MessagePackSerializer.Serialize(syntax))));
            Assert.True(ValueEquals(syntax, JsonConvert.DeserializeObject<SyntaxError>(JsonConvert.SerializeObject(syntax))));
        }

        [Fact]
        public void DisplayHelpersAndSmallParts()
        {
            Assert.Equal("a" + Environment.NewLine + "b", new YaraCompilationError(new[] { "a", "b" }).RawCompilationErrors);
            Assert.Equal("", new YaraCompilationError(null).RawCompilationErrors);
            // The raw text is split at '|' with empty pieces dropped, so "a||b|" yields two lines,
            // and %bit% becomes 64 or 32 according to the operating system's bitness.
            Assert.Equal("a" + Environment.NewLine + "b", new NoResourceToScanInAppDir("r", "a||b|").AppDirResult);
            Assert.Equal(Environment.Is64BitOperatingSystem ? "jdk64" : "jdk32", new JdkNotFound("p", "jdk%bit%").ExpectedVersionResult);

            var exception = new InvalidOperationException();
            Assert.False(exception.IsHandledException());
            exception.SetHandledException();
            Assert.True(exception.IsHandledException());
            // Marking an exception a second time throws ArgumentException.
            Assert.Throws<ArgumentException>(() => exception.SetHandledException());

            Assert.Empty(new TemplateInvalidException("m").Errors);
        }
    }
}
