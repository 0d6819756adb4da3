/*
 * Each test gets a fresh temporary directory holding a Messages.xml written by the constructor and
 * deleted by Dispose, because xUnit creates a new instance of the class for every test. The tests
 * check lookup under a prefix path, the default returned for missing or empty entries, replacement
 * of %1-style parameters, and the conversion of an escaped new line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace EldeRio.Util.Tests
{
    /// <summary>
    /// Tests of MessagesManager: lookup under the prefix, defaults, %n parameters and new lines.
    /// </summary>
    public class MessagesManagerTests : IDisposable
    {
        private readonly string tempDir = Directory.CreateTempSubdirectory("MessagesManagerTests").FullName;
        private readonly string filename;

        public MessagesManagerTests()
        {
            filename = Path.Combine(tempDir, "Messages.xml");
            // The C# text "\\n" writes a backslash followed by n into the file, which GetMessage
            // must turn into Environment.NewLine. Empty has no text, and Missing sits one level
            // deeper, under Errors.
            File.WriteAllText(filename, "<Messages><Hello>Hello %1 and %2.\\nBye %1</Hello><Empty/>"
                + "<Errors><Missing>%1 is missing</Missing></Errors></Messages>");
        }

        public void Dispose()
        {
            Directory.Delete(tempDir, true);
        }

        [Fact]
        public void ReplacesParametersAndNewLines()
        {
            MessagesManager l_messages = new MessagesManager(filename);
            Assert.Equal("Hello a and b." + Environment.NewLine + "Bye a",
                l_messages.GetMessage("Hello", "", new List<string> { "a", "b" }));
            // Without a parameter list, %1 and %2 stay as written, but the new line is still
            // converted.
            Assert.Equal("Hello %1 and %2." + Environment.NewLine + "Bye %1", l_messages.GetMessage("Hello"));
        }

        [Fact]
        public void ReturnsDefaultWhenMissingOrEmpty()
        {
            MessagesManager l_messages = new MessagesManager(filename);
            Assert.Equal("", l_messages.GetMessage("Nothing"));
            Assert.Equal("d", l_messages.GetMessage("Empty", "d"));
            // Parameters are also replaced in the default, so "no %1" with x gives "no x".
            Assert.Equal("no x", l_messages.GetMessage("Nothing", "no %1", new List<string> { "x" }));
        }

        [Fact]
        public void PrefixPathSelectsThePartQueried()
        {
            // The prefix is put in front of the name, so "Missing" resolves to
            // Messages/Errors/Missing. Setting PrefixPath later changes how every following lookup
            // resolves.
            MessagesManager l_messages = new MessagesManager(filename, "Messages/Errors/");
            Assert.Equal("x is missing", l_messages.GetMessage("Missing", "", new List<string> { "x" }));
            l_messages.PrefixPath = "Messages/";
            Assert.Equal("x is missing", l_messages.GetMessage("Errors/Missing", "", new List<string> { "x" }));
        }

        [Fact]
        public void MissingFileThrows()
        {
            // The constructor reads the file at once, so a missing file fails at construction and
            // not at the first lookup.
            Assert.Throws<FileNotFoundException>(() => new MessagesManager(Path.Combine(tempDir, "none.xml")));
        }
    }
}
