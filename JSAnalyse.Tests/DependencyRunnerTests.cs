/*
 * Drives DependencyRunner on two in-memory files: app.js, which calls, and util.js, which
 * declares. The IAllowedDependencies given to it answers every file pair with one fixed value.
 * With false, each call in app.js to a name that util.js declares is reported as a wrong
 * dependency; with true, nothing is. The theories feed small snippets through the same path to pin
 * down which code counts as a declaration and which as a call.
 */
using System.Collections.Generic;
using JSAnalyse.Core;
using JSAnalyse.Core.Interfaces;
using Xunit;

namespace JSAnalyse.Tests
{
    public class DependencyRunnerTests
    {
        /// <summary>
        /// Ignores both file names, so allowAll alone decides every pair.
        /// </summary>
        private class AllowedDependencies : IAllowedDependencies
        {
            private readonly bool _allowAll;

            public AllowedDependencies(bool allowAll)
            {
                _allowAll = allowAll;
            }

            public bool IsAllowed(string file, string dependencyFile)
            {
                return _allowAll;
            }
        }

        /// <summary>
        /// Declares Util as a whole, the member Util.format, the function Helper, and Config, whose
        /// leading window is dropped.
        /// </summary>
        private const string Util = "var Util = {};\n" +
            "Util.format = function (text) { return text.trim(); };\n" +
            "function Helper() {}\n" +
            "window.Config = { debug: false };\n";

        private const string App = "function start() {\n" +
            "    var local = Util.format(\"x\");\n" +
            "    new Helper();\n" +
            "    if (Config.debug) { log(local); }\n" +
            "}\n";

        /// <summary>
        /// Results come back in input order, so index 0 is always the calling file app.js.
        /// </summary>
        private static List<DependencyRunnerResult> Run(string callingContent, string declaringContent, bool allowAll)
        {
            var files = new List<JavascriptFileInfo>
            {
                new JavascriptFileInfo("app.js", callingContent),
                new JavascriptFileInfo("util.js", declaringContent)
            };
            return new DependencyRunner(files, new AllowedDependencies(allowAll)).Start();
        }

        [Fact]
        public void ReportsEachCallIntoAnotherFileThatIsNotAllowed()
        {
            var results = Run(App, Util, false);

            Assert.Equal(new[] { "app.js", "util.js" }, new[] { results[0].SourceFile, results[1].SourceFile });
            // util.js calls only text.trim, and text is not declared in app.js, so its list is
            // empty.
            Assert.Empty(results[1].WrongFileDependencies);
            var wrong = results[0].WrongFileDependencies;
            Assert.Equal(3, wrong.Count);
            Assert.All(wrong, dependency => Assert.Equal("util.js", dependency.File));
            // Lines count from 1 and characters from 0, taken from the start of each chain or new
            // expression.
            Assert.Equal(new[] { "2:16", "3:4", "4:8" }, wrong.ConvertAll(d => d.DependencySourceLocation.Line + ":" + d.DependencySourceLocation.Character));
            // SourceLine holds the whole line of the call, indent included.
            Assert.Equal("    var local = Util.format(\"x\");", wrong[0].DependencySourceLocation.SourceLine);

            Assert.All(Run(App, Util, true), result => Assert.Empty(result.WrongFileDependencies));
        }

        [Theory]
        // A leading window is dropped on both sides.
        [InlineData("window.Foo.run();", "window.Foo = {};", 1)]
        [InlineData("Foo.run();", "window.Foo.run = null;", 1)]
        [InlineData("new Foo(1);", "function Foo() {}", 1)]
        [InlineData("var x = new window.Foo.Bar();", "Foo.Bar = null;", 1)]
        // Names declared inside a function body stay local; member assignments do not.
        [InlineData("Foo.run();", "function init() { var Foo = {}; Foo = 1; function Foo() {} }", 0)]
        [InlineData("Foo.run();", "(function () { Foo.run = function () {}; })();", 1)]
        // One entry per chain, named up to its first call or index; chains inside arguments and
        // indexes count apart.
        [InlineData("Foo.a.b(1).c[Foo.d].e();", "var Foo;", 2)]
        [InlineData("Foo(1).run(); Foo[0].run();", "Foo.run = null;", 0)]
        [InlineData("this.Foo.run(); \"Foo\".length; local;", "var Foo, local;", 0)]
        [InlineData("function f() { return [function () { if (x) { Foo(); } }]; }", "Foo = 2;", 1)]
        public void FindsDeclarationsAndCallsByTheParserRules(string callingContent, string declaringContent, int expectedCount)
        {
            // For example, in "Foo(1).run();" the call comes right after Foo, so the chain is
            // named only Foo with no member, and the member declaration Foo.run does not cover it.
            // In "Foo.a.b(1).c[Foo.d].e();" the outer chain and Foo.d inside the index each give
            // one entry.
            Assert.Equal(expectedCount, Run(callingContent, declaringContent, false)[0].WrongFileDependencies.Count);
        }

        [Theory]
        // A class-wide declaration covers every member; a member declaration only its own member.
        [InlineData("var Lib = {};", 2)]
        [InlineData("Lib.run = function () {};", 1)]
        [InlineData("Other.run = function () {};", 0)]
        public void MatchesAClassWideOrAMemberDeclaration(string declaringContent, int expectedCount)
        {
            // Lib.run and Lib.stop are both matched by var Lib, only Lib.run is matched by
            // Lib.run, and neither is matched by a declaration of another class.
            Assert.Equal(expectedCount, Run("Lib.run(); Lib.stop();", declaringContent, false)[0].WrongFileDependencies.Count);
        }
    }
}
