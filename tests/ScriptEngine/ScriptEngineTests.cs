using System;
using System.IO;
using Sage.Common.ScriptEngine;
using Xunit;

namespace Enterprise.Tests.ScriptEngine
{
    // 025: VB source compiled at run time (needs the vbnc stand-in of stubs/vbnc on PATH, as the README says).
    public class ScriptEngineTests
    {
        [Fact]
        public void CompilesAndRunsAVisualBasicModule()
        {
            // The script's only result is the file it writes, because Run reports just success or
            // failure.
            string file = Path.Combine(Path.GetTempPath(), "vb-" + Guid.NewGuid().ToString("N") + ".txt");
            using (var engine = new SageCodeCompilerEngine())
            {
                engine.AddCode("imports", "Imports System.IO\r\nImports System");
                engine.AddCode("body", "Public Module Script\r\n Public Sub Go(path As String, n As Integer)\r\n  File.WriteAllText(path, (n * 2).ToString())\r\n End Sub\r\nEnd Module");
                // The compile error text becomes the failure message.
                Assert.True(engine.Run("Script", "Go", new object[] { file, 21 }), engine.Error?.ErrorText);
            }
            // 21 × 2 = 42, read after the engine is disposed.
            Assert.Equal("42", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void KeepsTheCompileErrorAndReturnsFalse()
        {
            using (var engine = new SageCodeCompilerEngine())
            {
                engine.AddCode("body", "Public Module Script\r\n Public Sub main()\r\n  Foo()\r\n End Sub\r\nEnd Module");
                // The undefined Foo makes compilation fail, so Run returns false and Error keeps
                // the text naming Foo.
                Assert.False(engine.Run("Script"));
                Assert.NotNull(engine.Error);
                Assert.Contains("Foo", engine.Error.ErrorText);
            }
        }
    }
}
