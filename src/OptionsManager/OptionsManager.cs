using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace EldeRio.Util
{
	/// <summary>
	/// OptionsManager instances are mapping an XML document object as a list of options. Values are accessed using XPath.
	/// Usually, when constructing an instance of this class, <b>prefixPath</b> is defaulted to <i>Settings/</i>.
	/// An instance operates on an entire XML document, but it can be configured using <b>PrefixPath</b> property so
	/// that only a specific portion of the XmlDocument tree is considered when querying for values.
	/// </summary>
	/// <example>
	/// The example presents the queries performed for the following XML document and <b>PrefixPath</b> value <i>//Documents/</i>:
	/// <code>
	/// <Documents>
	///   <Document>
	///     <DocTitle>Test Title 1</DocTitle>
	///     <DocAuthor>EldeRio</DocAuthor>
	///     <DocText>Some text</DocText>
	///   </Document>
	///   <Document>
	///     <DocTitle>Test Title 2</DocTitle>
	///     <DocAuthor>EldeRio Co.</DocAuthor>
	///     <DocText>Some text</DocText>
	///   </Document>
	/// </Documents>
	/// </code>
	/// The PrefixPath can be also empty string, in which case queries can start at any level in the XML document.
	/// 
	/// <code>
	/// // Document.DocTitle
	///   OptionsManager om = new OptionsManager();
	///   om.PrefixPath = "//Documents/";
	///   string l_value1 = om.GetString("Document/DocTitle", "");
	///   om.PrefixPath = "//Documents/Document/";
	///   string l_value2 = om.GetString("DocTitle", "");
	/// </code>
	/// </example>
	public class OptionsManager
	{
		private XmlDocument xmlDocument;
		/// <summary>
		/// This value doubles as the seed root element. Wrapped in angle brackets it becomes
		/// "&lt;Settings/&gt;", an empty element named Settings, which queries of the form
		/// "Settings/..." then find.
		/// </summary>
		private static readonly string defaultPrefixPath = "Settings/";
	
		private string filename;
		private string prefixPath;

		#region constructors
		/// <summary>
		/// Constructor. Create an empty XmlDocument that can be used to manipulate options values.
		/// </summary>
		public OptionsManager()
		{
			xmlDocument = new XmlDocument();			
			prefixPath = defaultPrefixPath;
			// A new XmlDocument always has empty InnerXml, so this constructor always seeds the
			// root element.
			if (xmlDocument.InnerXml.Equals(""))
				xmlDocument.InnerXml = "<" + defaultPrefixPath + ">";
		}

		/// <summary>
		/// Constructor. Load the document from the specified file.
		/// </summary>
		/// <param name="inXMLFilename">The absolute path of the document file.</param>
		/// <param name="inPrefixPath">The XPath prefix for which queries will be performed.</param>
		public OptionsManager(string inXMLFilename, string inPrefixPath)
		{
			xmlDocument = new XmlDocument();
			// Stops the loader from fetching external DTDs or entities that the file refers to.
			xmlDocument.XmlResolver = null;
			try
			{
				// A missing file is tolerated and leaves an empty document to be seeded below. If
				// the file exists but fails to load, the exception still escapes, because the
				// filter catches only when the file is absent.
				xmlDocument.Load(inXMLFilename);
			}
			catch when (!File.Exists(inXMLFilename))
			{
			}
			prefixPath = inPrefixPath;
			// Seeding only works when the prefix is a single element name with one trailing slash.
			// A prefix such as "//Documents/" does not form well-formed XML, and the assignment
			// throws.
			if (xmlDocument.InnerXml.Equals(""))
				xmlDocument.InnerXml = "<" + prefixPath + ">";
			// The name is stored even when the file did not exist yet, so SaveToFile() will create
			// the file.
			filename = inXMLFilename;
		}

		/// <summary>
		/// Constructor. Load an XML document from the specified file. The document is mapped as a whole.
		/// </summary>
		/// <param name="inXMLFilename">The absolute path of the document file.</param>
		public OptionsManager(string inXMLFilename)
			: this(inXMLFilename, defaultPrefixPath)
		{
		}
        /// <summary>
        /// Constructor. Load the document from the specified Stream.
        /// </summary>
        /// <param name="stream">The stream containing the XML document.</param>
        /// <param name="inPrefixPath">The XPath prefix for which queries will be performed.</param>
        public OptionsManager(Stream stream, string inPrefixPath)
        {
            xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            try
            {
                // Any load failure, including malformed content, is swallowed, and the instance
                // continues with an empty seeded document. No filename is kept, so SaveToFile()
                // without arguments returns false.
                xmlDocument.Load(stream);
            }
            catch
            {
            }
            // Only this constructor replaces a null prefix with the default.
            if (inPrefixPath == null)
                prefixPath = defaultPrefixPath;
            else
                prefixPath = inPrefixPath;
            if (xmlDocument.InnerXml.Equals(""))
                xmlDocument.InnerXml = "<" + prefixPath + ">";
        }

		/// <summary>
		/// Constructor. Use provided XMLDocument that can be used to manipulate options values.
		/// </summary>
		/// <param name="inXmlDocument">The XML document to be used.</param>
		/// <param name="inPrefixPath">The XPath prefix for which queries will be performed.</param>
		public OptionsManager(XmlDocument inXmlDocument, string inPrefixPath)
		{
			// The caller's document is used directly rather than copied, so every Set, Add and
			// Remove call changes it.
			xmlDocument = inXmlDocument;
			prefixPath = inPrefixPath;
			if (xmlDocument.InnerXml.Equals(""))
				xmlDocument.InnerXml = "<" + prefixPath + ">";
		}

		/// <summary>
		/// Constructor. Use the XMLDocument that can be used to manipulate options values.
		/// </summary>
		/// <param name="inXmlDocument">The XML document to be used.</param>
		public OptionsManager(XmlDocument inXmlDocument)
			: this(inXmlDocument, defaultPrefixPath)
		{
		}

		/// <summary>
		/// Constructor. Use an XmlNode to initialize a brand new XmlDocument.
		/// </summary>
		/// <param name="inXmlNode">The node containing options.</param>
		/// <param name="inPrefixPath">The XPath prefix for which queries will be performed.</param>
		public OptionsManager(XmlNode inXmlNode, string inPrefixPath)
		{
			xmlDocument = new XmlDocument();
			// OuterXml produces a serialized copy, so edits never reach the source node's
			// document.
			xmlDocument.InnerXml = inXmlNode.OuterXml;
			prefixPath = inPrefixPath;
			if (xmlDocument.InnerXml.Equals(""))
				xmlDocument.InnerXml = "<" + prefixPath + ">";
		}

		/// <summary>
		/// Constructor. Use the XmlNode to initialize a brand new XmlDocument.
		/// </summary>
		/// <param name="inXmlNode">The node containing options.</param>
		public OptionsManager(XmlNode inXmlNode)
			: this(inXmlNode, defaultPrefixPath)
		{
		}
		#endregion constructors

		#region getMethods
		/// <summary>
		/// Gets or sets the XPath root used for relative queries.
		/// </summary>
		public string PrefixPath
		{
			get
			{
				return prefixPath;
			}
			set
			{
				prefixPath = value;
			}
		}

		/// <summary>
		/// Runs a query based on the current <b>PrefixPath</b> and the specified XPath query.
		/// </summary>
		/// <param name="inOptionPath">The location path for which nodes are filtered.</param>
		/// <returns>An XmlNodeList that contains a list of nodes that matched the XPath expression.</returns>
		public XmlNodeList GetNodes(string inOptionPath)
		{
			// Returns null when the query throws, for example on an invalid XPath, but returns an
			// empty list when nothing matches. Callers must handle both cases.
			XmlNodeList nodeList = null;
			try
			{
				nodeList = xmlDocument.SelectNodes(prefixPath + inOptionPath);
			}
			catch
			{
			}
			return nodeList;
		}

		/// <summary>
		/// Runs a query based on the current <b>PrefixPath</b> and the specified XPath query, and using the provided XmlNamespaceManager.
		/// </summary>
		/// <param name="inOptionPath">The location path for which nodes are filtered.</param>
		/// <param name="inNamespaceManager">The XmlNamespaceManager to use for resolving namespaces for prefixes in the XPath expression.</param>
		/// <returns>An XmlNodeList that contains a list of nodes that matched the XPath expression.</returns>
		public XmlNodeList GetNodes(string inOptionPath, XmlNamespaceManager inNamespaceManager)
		{
			XmlNodeList nodeList = null;
			try
			{
				nodeList = xmlDocument.SelectNodes(prefixPath + inOptionPath, inNamespaceManager);

			}
			catch (Exception)
			{
			}
			return nodeList;
		}

		/// <summary>
		/// Runs a query based on the current <b>PrefixPath</b> and the specified XPath query, using a namespace built from the given prefix and URI.
		/// </summary>
		/// <param name="inOptionPath">The location path for which nodes are filtered.</param>
		/// <param name="inNamespacePrefix">The namespace prefix to use for resolving namespaces.</param>
		/// <param name="inNamespaceURI">The namespace URI to use for defining the namespace.</param>
		/// <returns>An XmlNodeList that contains a list of nodes that matched the XPath expression.</returns>
		public XmlNodeList GetNodes(string inOptionPath, string inNamespacePrefix, string inNamespaceURI)
		{
			XmlNodeList nodeList = null;
			try
			{
				// A prefix or URI that AddNamespace rejects also produces null, just like a bad
				// query.
				XmlNamespaceManager l_namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
				l_namespaceManager.AddNamespace(inNamespacePrefix, inNamespaceURI);
				nodeList = xmlDocument.SelectNodes(prefixPath + inOptionPath, l_namespaceManager);
			}
			catch (Exception)
			{
			}
			return nodeList;
		}

		/// <summary>
		/// Retrieves all the names of the child nodes of a node at the specified XPath.
		/// </summary>
		/// <param name="inOptionPath">The location path to the node.</param>
		/// <returns>ArrayList with the names of child nodes.</returns>
		public ArrayList GetChildNodesName(string inOptionPath)
		{
			ArrayList l_arrayList = new ArrayList();
			try
			{
				// Only the first match is used. ChildNodes also includes text, CDATA and comment
				// nodes, whose names come back as "#text", "#cdata-section" or "#comment".
				XmlNode xmlNode = xmlDocument.SelectSingleNode(prefixPath + inOptionPath);

				if (xmlNode != null)
				{
					XmlNodeList childList = xmlNode.ChildNodes;
					for (int i = 0; i < childList.Count; i++)
					{
						XmlNode childNode = childList[i];
						l_arrayList.Add(childNode.Name);
					}
				}
			}
			catch
			{
			}
			return l_arrayList;
		}

		/// <summary>
		/// Retrieve the string value associated with the specified option.
		/// </summary>
		/// <param name="inOptionPath">The location path to the option.</param>
		/// <param name="defaultValue">The value to be returned if the option is not found or if the value is empty.</param>
		/// <returns>The value of the option or default value if the option does not exist or it's empty.</returns>
		public string GetValue(string inOptionPath, string defaultValue)
		{
			try
			{
				XmlNode xmlNode = xmlDocument.SelectSingleNode(prefixPath + inOptionPath);
				if (xmlNode == null)
					return defaultValue;
				// The last child is read so that the CDATA section written by SetValue comes back.
				// An element with no children throws here, and the default is returned.
				return xmlNode.LastChild.Value;
			}
			catch
			{
				return defaultValue;
			}
		}

        /// <summary>
        /// Retrieve the string value associated with the specified option.
        /// </summary>
        /// <param name="inOptionPath">The location path to the option.</param>
        /// <param name="defaultValue">The value to be returned if the option is not found or if the value is empty.</param>
        /// <returns>The value of the option or default value if the option does not exist or it's empty.</returns>
        public string GetString(string inOptionPath, string defaultValue)
        {
            return GetValue(inOptionPath, defaultValue);
        }

		/// <summary>
		/// Retrieve the boolean value associated with the specified option.
		/// </summary>
		/// <param name="inOptionPath">The location path to the option.</param>
		/// <param name="defaultValue">The value to be returned if:
		/// 1. the option is not found;
		/// 2. if the value is empty;
		/// 3. if the specified value cannot be parsed as a boolean.
		/// </param>
		/// <returns>The value of the option or default value.</returns>
		public bool GetBoolean(string inOptionPath, bool defaultValue)
		{
			// When the option is missing, the default goes through ToString and back through
			// Parse. bool gives "True" or "False", which bool.Parse accepts, as it accepts any
			// casing of "true" and "false".
			string l_value = GetValue(inOptionPath, defaultValue.ToString());
			try
			{
				return bool.Parse(l_value);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Retrieve the integer value associated with the specified option.
		/// </summary>
		/// <param name="inOptionPath">The location path to the option.</param>
		/// <param name="defaultValue">The value to be returned if:
		/// 1. the option is not found;
		/// 2. if the value is empty;
		/// 3. if the specified value cannot be parsed as an integer.
		/// </param>
		/// <returns>The value of the option or default value.</returns>
		public int GetInteger(string inOptionPath, int defaultValue)
		{
			// A stored value outside the int range makes int.Parse throw OverflowException, so
			// "3000000000" yields the default.
			string l_value = GetValue(inOptionPath, defaultValue.ToString());
			try
			{
				return int.Parse(l_value);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Retrieve the Long value associated with the specified option.
		/// </summary>
		/// <param name="inOptionPath">The location path to the option.</param>
		/// <param name="defaultValue">The value to be returned if:
		/// 1. the option is not found;
		/// 2. if the value is empty;
		/// 3. if the specified value cannot be parsed as a long value.
		/// </param>
		/// <returns>The value of the option or default value.</returns>
		public long GetLong(string inOptionPath, long defaultValue)
		{
			string l_value = GetValue(inOptionPath, defaultValue.ToString());
			try
			{
				return long.Parse(l_value);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Retrieve the float value associated with the specified option.
		/// </summary>
		/// <param name="inOptionPath">The location path to the option.</param>
		/// <param name="defaultValue">The value to be returned if: 
		/// 1. the option is not found;
		/// 2. if the value is empty;
		/// 3. if the specified value cannot be parsed as a float value.
		/// </param>
		/// <returns>The value of the option or default value.</returns>
		public float GetFloat(string inOptionPath, float defaultValue)
		{
			// Parsing uses the current culture, the same one SetFloat's ToString used. A file
			// therefore reads back as written only under matching culture settings.
			string l_value = GetValue(inOptionPath, defaultValue.ToString());
			try
			{
				return float.Parse(l_value);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Retrieve the double value associated with the specified option.
		/// </summary>
		/// <param name="inOptionPath">The location path to the option.</param>
		/// <param name="defaultValue">The value to be returned if: 
		/// 1. the option is not found;
		/// 2. if the value is empty;
		/// 3. if the specified value cannot be parsed as a double value.
		/// </param>
		/// <returns>The value of the option or default value.</returns>
		public double GetDouble(string inOptionPath, double defaultValue)
		{
			string l_value = GetValue(inOptionPath, defaultValue.ToString());
			try
			{
				return double.Parse(l_value);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Retrieve a node at the current level, i.e. at an XPath query with same number of steps.
		/// If the node does not exist at the current level, a new node is created.
		/// </summary>
		/// <param name="xmlNode">The root to make the query with.</param>
		/// <param name="nodeName">The name of the child node to retrieve.</param>
		/// <returns>Returns a node at the current level.</returns>
		private XmlNode GetNodeAtCurrentLevel(XmlNode xmlNode, string nodeName)
		{
			// The name is evaluated as a relative XPath. With duplicate siblings the first one is
			// always reused, and no new one is made.
			XmlNode newNode = xmlNode.SelectSingleNode(nodeName);
			if (newNode == null)
			{
				// An empty step, as produced by a leading or doubled slash, has already thrown on
				// the select above. The public callers turn that into false.
				newNode = xmlNode.OwnerDocument.CreateElement(nodeName);
				// At document level this throws when the first step differs from the existing root
				// element, because a document allows only one root.
				xmlNode.AppendChild(newNode);
			}
			return newNode;
		}
		#endregion getMethods

		#region setMethods

		/// <summary>
		/// Set a value to an existing node, or create a new node in XML document if it does not exist.
		/// </summary>
		/// <param name="inOptionPath">XPath query path under search.
		/// If the node corresponding to this query does not exist, all nodes are
		/// created for matching the specified path. Empty leaf node is created,
		/// even if the full path does not exist (even single step)</param>
		/// <param name="inValue">Value to set.</param>
		/// <returns>Returns true if value was set, false otherwise.</returns>
		private bool SetValue(string inOptionPath, object inValue)
		{
			// The value replaces all existing content of the target element. It is wrapped in
			// CDATA so "<" and "&" need no escaping, but a value containing "]]>" ends the section
			// early and the assignment throws.
			try
			{
				// Example: prefix "Settings/" and path "Window/Width" split into the steps
				// "Settings", "Window" and "Width". A trailing slash on the path adds an empty
				// last step, and the call returns false.
				inOptionPath = prefixPath + inOptionPath;
				char[] l_separator = "/".ToCharArray();

				// this will control how many node levels are considered after query.
				string[] l_arrayValues = null;
				// root node that will be altered when changing values
				XmlNode l_xmlNode = xmlDocument;

				// give every valid step of XPath to array (note that dots and "@attr" making queries invalid are not handled)
				l_arrayValues = inOptionPath.Split(l_separator);

				// create a node that can be used to set value, or create node if it does not exist
				foreach (string node in l_arrayValues)
					l_xmlNode = GetNodeAtCurrentLevel(l_xmlNode, node);

				// set value to the node at the specified path
				l_xmlNode.InnerXml = "<![CDATA[" + inValue.ToString() + "]]>";

				return true;
			}
			catch
			{
				// Elements created along the path before the failure stay in the document.
				return false;
			}
		}

		/// <summary>
		/// Set a String value to an existing node, or create a new node in XML document if it does not exist.
		/// </summary>
		/// <param name="optionPath">XPath query path under search.
		/// If the node corresponding to this query does not exist, all nodes are
		/// created for matching the specified path. Empty leaf node is created,
		/// even if the full path does not exist (even single step)</param>
		/// <param name="inValue">The value to set.</param>
		/// <returns>Returns true if value was set, false otherwise.</returns>
		public bool SetString(string optionPath, string inValue)
		{
			return SetValue(optionPath, inValue);
		}

		/// <summary>
		/// Set a Boolean value to an existing node, or create a new node in XML document if it does not exist.
		/// </summary>
		/// <param name="optionPath">XPath query path under search.
		/// If the node corresponding to this query does not exist, all nodes are
		/// created for matching the specified path. Empty leaf node is created,
		/// even if the full path does not exist (even single step)</param>
		/// <param name="inValue">The value to set.</param>
		/// <returns>Returns true if value was set, false otherwise.</returns>
		public bool SetBoolean(string optionPath, bool inValue)
		{
			// The value is stored as "True" or "False", the form GetBoolean parses back.
			return SetValue(optionPath, inValue);
		}

		/// <summary>
		/// Set an Integer value to an existing node, or create a new node in XML document if it does not exist.
		/// </summary>
		/// <param name="optionPath">XPath query path under search.
		/// If the node corresponding to this query does not exist, all nodes are
		/// created for matching the specified path. Empty leaf node is created,
		/// even if the full path does not exist (even single step)</param>
		/// <param name="inValue">The value to set.</param>
		/// <returns>Returns true if value was set, false otherwise.</returns>
		public bool SetInteger(string optionPath, int inValue)
		{
			return SetValue(optionPath, inValue);
		}

		/// <summary>
		/// Set a Long value to an existing node, or create a new node in XML document if it does not exist.
		/// </summary>
		/// <param name="optionPath">XPath query path under search.
		/// If the node corresponding to this query does not exist, all nodes are
		/// created for matching the specified path. Empty leaf node is created,
		/// even if the full path does not exist (even single step)</param>
		/// <param name="inValue">The value to set.</param>
		/// <returns>Returns true if value was set, false otherwise.</returns>
		public bool SetLong(string optionPath, long inValue)
		{
			return SetValue(optionPath, inValue);
		}

		/// <summary>
		/// Set a Float value to an existing node, or create a new node in XML document if it does not exist.
		/// </summary>
		/// <param name="optionPath">XPath query path under search.
		/// If the node corresponding to this query does not exist, all nodes are
		/// created for matching the specified path. Empty leaf node is created,
		/// even if the full path does not exist (even single step)</param>
		/// <param name="inValue">The value to set.</param>
		/// <returns>Returns true if value was set, false otherwise.</returns>
		public bool SetFloat(string optionPath, float inValue)
		{
			// The value is written with the current culture's ToString, which GetFloat must read
			// back under the same culture.
			return SetValue(optionPath, inValue);
		}

		/// <summary>
		/// Set a Double value to an existing node, or create a new node in XML document if it does not exist.
		/// </summary>
		/// <param name="optionPath">XPath query path under search.
		/// If the node corresponding to this query does not exist, all nodes are
		/// created for matching the specified path. Empty leaf node is created,
		/// even if the full path does not exist (even single step)</param>
		/// <param name="inValue">The value to set.</param>
		/// <returns>Returns true if value was set, false otherwise.</returns>
		public bool SetDouble(string optionPath, double inValue)
		{
			return SetValue(optionPath, inValue);
		}

		/// <summary>
		/// Remove all childnodes of a node, keeping the parent node.
		/// </summary>
		/// <param name="inOptionPath">XPath query path under search.</param>
		/// <returns>Returns true if all child nodes were removed, false otherwise.</returns>
		public bool RemoveAllChildNodes(string inOptionPath)
		{
			try
			{
                // Missing path elements are created, so this returns true even for an option that
                // did not exist. RemoveAll also drops the element's attributes.
                inOptionPath = prefixPath + inOptionPath;
                char[] l_separator = "/".ToCharArray();

                // this will control how many node levels are considered after query.
                string[] l_arrayValues = null;
                // root node that will be altered when changing values
                XmlNode l_xmlNode = xmlDocument;

                // give every valid step of XPath to array (note that dots and "@attr" making queries invalid are not handled)
                l_arrayValues = inOptionPath.Split(l_separator);

                // get node according to the specified path, or create one if it does not exist
                foreach (string node in l_arrayValues)
                    l_xmlNode = GetNodeAtCurrentLevel(l_xmlNode, node);

                // remove all child nodes from the currently found node
                l_xmlNode.RemoveAll();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Add a node to a parent node and set its value to the specified XML.
		/// </summary>
		/// <param name="inOptionPath">The location path to the parent node. If the rest
		/// of the path does not exist (child nodes), new nodes are created (helpful when creating complete queries at a time).</param>
		/// <param name="childNodeName">The name of the new node to add.</param>
		/// <param name="childNodeXMLValue">The XML value of the new node, set in it's InnerXml field.</param>
		/// <returns>Returns true if node has been added, false otherwise.</returns>
		public bool AddNode(string inOptionPath, string childNodeName, string childNodeXMLValue)
		{
			try
			{
				// Path steps resolve as in SetValue, creating missing parents.
				inOptionPath = prefixPath + inOptionPath;
				char[] l_separator = "/".ToCharArray();

				// this will control how many node levels are considered after query.
				string[] l_arrayValues = null;
				// root node that will be altered when changing values
				XmlNode l_xmlNode = xmlDocument;

				// give every valid step of XPath to array (note that dots and "@attr" making queries invalid are not handled)
				l_arrayValues = inOptionPath.Split(l_separator);

				// get node according to the specified path, or create one if it does not exist
				foreach (string node in l_arrayValues)
					l_xmlNode = GetNodeAtCurrentLevel(l_xmlNode, node);

				// found (or created) child node 
				XmlNode newChild = l_xmlNode.OwnerDocument.CreateElement(childNodeName);
				// The value is parsed as XML, so malformed markup throws and the method returns
				// false. Parent elements created along the path stay, but the new child is never
				// attached, since appending comes after this line.
				newChild.InnerXml = childNodeXMLValue;

				// A new element is always appended, even when a sibling with the same name exists,
				// so repeated calls create duplicates.
				l_xmlNode.AppendChild(newChild);

				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion setMethods


		#region saveToFile methods

		/// <summary>
		/// Save the document to it's provided original file.
		/// </summary>
		/// <returns>Returns true if the documen was saved, false otherwise</returns>
		public bool SaveToFile()
		{
			// This is null for instances built from a stream, an XmlDocument, an XmlNode, or the
			// parameterless constructor.
			if (filename == null)
				return false;
			else
				return SaveToFile(filename);
		}

		/// <summary>
		/// Save the document to the specified file.
		/// </summary>
		/// <param name="filename">The absolute path of the file.</param>
		/// <returns>Returns true if the documen was saved, false otherwise</returns>
		public bool SaveToFile(string filename)
		{
			try
			{
				// An existing file is overwritten. The parameter hides the field, so saving
				// elsewhere does not change the path that SaveToFile() uses.
				XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				xmlDocument.Save(writer);
				writer.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}
        /// <summary>
        /// Save the document to the specified Stream.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        /// <returns>Returns true if the document was saved, false otherwise</returns>
        public bool SaveToFile(Stream stream)
        {
            try
            {
                XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                xmlDocument.Save(writer);
                // The writer is flushed rather than closed, so the caller's stream stays open; the
                // caller owns it and closes it.
                writer.Flush();
                return true;
            }
            catch
            {
                return false;
            }
        }
		#endregion // saveToFile methods
	}
}
