/*
 * Exercises OptionsManager on temporary files, in-memory streams and XmlDocument instances. The
 * tests cover loading, typed getters with defaults, XPath queries relative to PrefixPath, creating
 * and editing nodes, and saving. Each test has its own temporary directory, which Dispose removes.
 * WriteFile puts raw XML there, and FromXml builds a manager from UTF-8 bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace EldeRio.Util.Tests
{
	/// <summary>
	/// Tests of OptionsManager: loading, typed reads and writes, queries, tree edits and saving.
	/// </summary>
	public class OptionsManagerTests : IDisposable
	{
		private readonly string tempDir = Directory.CreateTempSubdirectory("OptionsManagerTests").FullName;

		public void Dispose()
		{
			Directory.Delete(tempDir, true);
		}

		private string WriteFile(string inName, string inXml)
		{
			string l_path = Path.Combine(tempDir, inName);
			File.WriteAllText(l_path, inXml);
			return l_path;
		}

		private static OptionsManager FromXml(string inXml, string inPrefixPath)
		{
			// A null prefix gives the default "Settings/", as
			// LoadsFromStreamWithDefaultPrefixAndHasNoFileToSaveTo shows.
			return new OptionsManager(new MemoryStream(Encoding.UTF8.GetBytes(inXml)), inPrefixPath);
		}

		#region load
		[Fact]
		public void LoadsFromFileAndSavesBackToIt()
		{
			string l_path = WriteFile("settings.xml", "<Settings><Name>abc</Name></Settings>");
			OptionsManager l_options = new OptionsManager(l_path);
			Assert.Equal("abc", l_options.GetString("Name", ""));

			Assert.True(l_options.SetString("Name", "xyz"));
			Assert.True(l_options.SaveToFile());
			Assert.Equal("xyz", new OptionsManager(l_path).GetString("Name", ""));
			// The check relies on saved output being indented by two spaces, with platform new
			// lines.
			Assert.Contains(Environment.NewLine + "  <Name>", File.ReadAllText(l_path));
		}

		[Fact]
		public void MissingFileStartsEmptyWithThePrefixAsRootAndBrokenFileIsKept()
		{
			string l_missing = Path.Combine(tempDir, "missing.xml");
			// A missing file gives an empty tree. SetString then creates Settings/Name under the
			// default prefix, and SaveToFile creates the file.
			OptionsManager l_options = new OptionsManager(l_missing);
			Assert.Equal("none", l_options.GetString("Name", "none"));
			l_options.SetString("Name", "abc");
			Assert.True(l_options.SaveToFile());
			Assert.Equal("abc", new OptionsManager(l_missing).GetString("Name", ""));

			string l_text = "<Settings><Name>abc</Name><Open></Settings>";
			string l_broken = WriteFile("broken.xml", l_text);
			// A malformed file makes the constructor throw XmlException, and the next line checks
			// that the file text is left unchanged.
			Assert.Throws<XmlException>(() => new OptionsManager(l_broken));
			Assert.Equal(l_text, File.ReadAllText(l_broken));
			// With the prefix "", paths start at the document, so "Settings" names the saved root,
			// whose only child is Name.
			Assert.Equal(new[] { "Name" }, new OptionsManager(l_missing, "").GetChildNodesName("Settings").ToArray());
		}

		[Fact]
		public void LoadsFromStreamWithDefaultPrefixAndHasNoFileToSaveTo()
		{
			OptionsManager l_options = FromXml("<Settings><Port>80</Port></Settings>", null);
			Assert.Equal("Settings/", l_options.PrefixPath);
			Assert.Equal(80, l_options.GetInteger("Port", 0));
			// A stream gives no file path, so SaveToFile without an argument returns false.
			Assert.False(l_options.SaveToFile());
		}

		[Fact]
		public void XmlDocumentIsSharedAndXmlNodeIsCopied()
		{
			XmlDocument l_empty = new XmlDocument();
			// A passed XmlDocument is used directly, so writes land in the caller's document, and
			// an empty document gains a Settings root.
			new OptionsManager(l_empty).SetString("Name", "abc");
			Assert.Equal("abc", l_empty.SelectSingleNode("Settings/Name").InnerText);

			XmlDocument l_document = new XmlDocument();
			l_document.LoadXml("<Root><Inner><Name>abc</Name></Inner></Root>");
			// A passed XmlNode is copied. SetString changes the copy and the caller's tree still
			// reads abc. The prefix "Inner/" addresses the copied node as root.
			OptionsManager l_options = new OptionsManager(l_document.DocumentElement.FirstChild, "Inner/");
			Assert.Equal("abc", l_options.GetString("Name", ""));
			l_options.SetString("Name", "xyz");
			Assert.Equal("abc", l_document.SelectSingleNode("Root/Inner/Name").InnerText);

			Assert.Equal("none", new OptionsManager().GetString("Name", "none"));
		}
		#endregion load

		#region get
		[Fact]
		public void ReadsStoredValueOrDefaultWhenMissingEmptyOrUnparseable()
		{
			// -42 fits an int. 9000000000 is larger than int.MaxValue (2147483647) but fits a
			// long.
			OptionsManager l_options = FromXml("<Settings><I>-42</I><Empty/><Bad>abc</Bad><L>9000000000</L></Settings>", null);
			Assert.Equal(-42, l_options.GetInteger("I", 0));
			Assert.Equal(9000000000L, l_options.GetLong("L", 0));
			Assert.Equal("d", l_options.GetString("Missing", "d"));
			Assert.Equal("d", l_options.GetString("Empty", "d"));
			// "abc" fails every parse, so each getter returns its default. L overflows int, so
			// GetInteger gives 7. "Bad[" is invalid XPath and also yields the default instead of
			// an exception.
			Assert.True(l_options.GetBoolean("Bad", true));
			Assert.Equal(7, l_options.GetInteger("Bad", 7));
			Assert.Equal(7, l_options.GetInteger("L", 7));
			Assert.Equal(7L, l_options.GetLong("Bad", 7));
			Assert.Equal(7f, l_options.GetFloat("Bad", 7));
			Assert.Equal(7d, l_options.GetDouble("Bad", 7));
			Assert.Equal(7, l_options.GetInteger("Bad[", 7));
		}
		#endregion get

		#region query
		[Fact]
		public void GetNodesWithAndWithoutNamespaces()
		{
			// An unprefixed Item matches only the two elements without a namespace. x:Item needs a
			// prefix mapping.
			OptionsManager l_options = FromXml("<Settings xmlns:x=\"urn:x\"><Item>1</Item><Item>2</Item><x:Item>3</x:Item></Settings>", null);
			Assert.Equal(2, l_options.GetNodes("Item").Count);
			Assert.Equal("3", l_options.GetNodes("x:Item", "x", "urn:x")[0].InnerText);

			XmlNamespaceManager l_namespaceManager = new XmlNamespaceManager(new NameTable());
			l_namespaceManager.AddNamespace("y", "urn:x");
			// The manager's prefix y differs from the document's x, but it matches because the URI
			// is the same.
			Assert.Single(l_options.GetNodes("y:Item", l_namespaceManager));

			// Without a mapping, or with invalid XPath, GetNodes returns null instead of throwing.
			Assert.Null(l_options.GetNodes("x:Item"));
			Assert.Null(l_options.GetNodes("Item["));
		}

		[Fact]
		public void GetChildNodesNameListsChildrenOrNothing()
		{
			OptionsManager l_options = FromXml("<Settings><Server><Host/><Port/></Server></Settings>", null);
			// Names come in document order, and a missing node gives an empty sequence, not null.
			Assert.Equal(new[] { "Host", "Port" }, l_options.GetChildNodesName("Server").ToArray());
			Assert.Empty(l_options.GetChildNodesName("Missing"));
		}

		[Fact]
		public void PrefixPathMakesQueriesRelative()
		{
			XmlDocument l_document = new XmlDocument();
			l_document.LoadXml("<Documents><Document><DocTitle>Test Title 1</DocTitle></Document>"
				+ "<Document><DocTitle>Test Title 2</DocTitle></Document></Documents>");
			OptionsManager l_options = new OptionsManager(l_document);
			l_options.PrefixPath = "//Documents/";
			// "//Documents/" plus "Document/DocTitle" matches both titles, and the getter takes
			// the first.
			Assert.Equal("Test Title 1", l_options.GetString("Document/DocTitle", ""));
			l_options.PrefixPath = "//Documents/Document/";
			Assert.Equal("Test Title 1", l_options.GetString("DocTitle", ""));
			l_options.PrefixPath = "";
			Assert.Equal("Test Title 2", l_options.GetString("Documents/Document[2]/DocTitle", ""));
		}
		#endregion query

		#region set
		[Fact]
		public void SetsTypedValuesAsCDataCreatingThePath()
		{
			OptionsManager l_options = new OptionsManager();
			// The text is stored in a CDATA section, checked below, so "<" needs no escaping.
			// Missing parents such as Server and Limits are created.
			Assert.True(l_options.SetString("Server/Host", "a<b"));
			Assert.True(l_options.SetBoolean("Server/Secure", true));
			Assert.True(l_options.SetInteger("Server/Port", 8080));
			Assert.True(l_options.SetLong("Limits/Size", 9000000000L));
			Assert.True(l_options.SetFloat("Limits/Ratio", 0.75f));
			Assert.True(l_options.SetDouble("Limits/Rate", 1.125));
			// Setting again replaces the existing Port instead of adding a second, as the Single
			// check shows.
			Assert.True(l_options.SetInteger("Server/Port", 8081));

			Assert.IsType<XmlCDataSection>(l_options.GetNodes("Server/Host")[0].FirstChild);
			Assert.Equal("a<b", l_options.GetString("Server/Host", ""));
			Assert.True(l_options.GetBoolean("Server/Secure", false));
			Assert.Single(l_options.GetNodes("Server/Port"));
			Assert.Equal(8081, l_options.GetInteger("Server/Port", 0));
			Assert.Equal(9000000000L, l_options.GetLong("Limits/Size", 0));
			Assert.Equal(0.75f, l_options.GetFloat("Limits/Ratio", 0));
			Assert.Equal(1.125, l_options.GetDouble("Limits/Rate", 0));

			// The empty step in "Server//Host" makes the setter return false.
			Assert.False(l_options.SetString("Server//Host", "x"));
		}
		#endregion set

		#region edit
		[Fact]
		public void AddNodeAppendsChildrenAndRemoveAllChildNodesKeepsTheParent()
		{
			OptionsManager l_options = new OptionsManager();
			// Each call appends a new User with the given inner XML, so the second becomes
			// User[2].
			Assert.True(l_options.AddNode("Lists/Users", "User", "<Name>one</Name>"));
			Assert.True(l_options.AddNode("Lists/Users", "User", "<Name>two</Name>"));
			Assert.Equal("two", l_options.GetString("Lists/Users/User[2]/Name", ""));
			// Malformed inner XML makes AddNode return false.
			Assert.False(l_options.AddNode("Lists/Users", "User", "<Name>"));

			// Only the children are removed, and Users itself remains.
			Assert.True(l_options.RemoveAllChildNodes("Lists/Users"));
			Assert.Empty(l_options.GetChildNodesName("Lists/Users"));
			Assert.Single(l_options.GetNodes("Lists/Users"));
		}
		#endregion edit

		#region save
		[Fact]
		public void SavesToAnotherFileAndToAStream()
		{
			OptionsManager l_options = new OptionsManager();
			l_options.SetInteger("Port", 80);
			string l_path = Path.Combine(tempDir, "copy.xml");
			Assert.True(l_options.SaveToFile(l_path));
			Assert.Equal(80, new OptionsManager(l_path).GetInteger("Port", 0));
			// A path inside a directory that does not exist returns false instead of throwing.
			Assert.False(l_options.SaveToFile(Path.Combine(tempDir, "no", "such", "dir.xml")));

			MemoryStream l_stream = new MemoryStream();
			Assert.True(l_options.SaveToFile(l_stream));
			// Saving leaves the stream position at the end, so it is rewound before reading back.
			l_stream.Position = 0;
			Assert.Equal(80, new OptionsManager(l_stream, null).GetInteger("Port", 0));
		}
		#endregion save
	}
}
