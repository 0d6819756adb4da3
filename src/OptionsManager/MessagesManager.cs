using System;
using System.Collections.Generic;
using System.Xml;

namespace EldeRio.Util
{
    /// <summary>
    /// MessagesManager instances map an XML document of messages. Messages are accessed using XPath.
    /// Usually, when constructing an instance of this class, <b>prefixPath</b> is defaulted to <i>Messages/</i>.
    /// The <b>PrefixPath</b> property can be changed so that queries are made relative to another part of the document.
    /// </summary>
    public class MessagesManager
    {
        private XmlDocument xmlDocument;
        /// <summary>
        /// Queries are built by plain string concatenation, so the prefix needs its trailing slash:
        /// "Messages/" + "Errors/Open" gives "Messages/Errors/Open".
        /// </summary>
        private static readonly string defaultPrefixPath = "Messages/";

        private string filename;
        private string prefixPath;

        #region Properties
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
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructor. Load an XML document from the specified file. The document is mapped as a whole.
        /// </summary>
        /// <param name="inXMLFilename">The absolute path of the document file.</param>
        public MessagesManager(string inXMLFilename)
            : this(inXMLFilename, defaultPrefixPath)
        {
        }

        /// <summary>
        /// Constructor. Load the document from the specified file.
        /// </summary>
        /// <param name="inXMLFilename">The absolute path of the document file.</param>
        /// <param name="inPrefixPath">The XPath prefix for which queries will be performed.</param>
        public MessagesManager(string inXMLFilename, string inPrefixPath)
        {
            xmlDocument = new XmlDocument();
            // Stops the loader from fetching external DTDs or entities that the file refers to.
            xmlDocument.XmlResolver = null;
            // This load is not guarded, so a missing or malformed file throws out of the
            // constructor. OptionsManager, by contrast, tolerates a missing file.
            xmlDocument.Load(inXMLFilename);
            prefixPath = inPrefixPath;
            filename = inXMLFilename;
        }

        #endregion Constructors

        #region Public methods
        /// <summary>
        /// Retrieve the string value associated with the specified message.
        /// </summary>
        /// <param name="inPath">The location path to the message.</param>
        /// <returns>The value of the message. If the message not found, return empty string.</returns>
        public string GetMessage(string inPath)
        {
            return GetMessage(inPath, "", null);
        }

        /// <summary>
        /// Retrieve the string value associated with the specified message.
        /// </summary>
        /// <param name="inPath">The location path to the message.</param>
        /// <param name="defaultValue">The value to be returned if the message is not found or if the value is empty.</param>
        /// <returns>The value of the message or default value if the message does not exist or it's empty.</returns>
        public string GetMessage(string inPath, string defaultValue)
        {
            return GetMessage(inPath, defaultValue, null);
        }

        /// <summary>
        /// Retrieve the string value associated with the specified message.
        /// </summary>
        /// <param name="inPath">The location path to the message.</param>
        /// <param name="defaultValue">The value to be returned if the message is not found or if the value is empty.</param>
        /// <param name="parametersList">A string list of parameters to replace in message. Any appereance of "%n", where n is a number from 1 to count(parametersList), is replaced with the n-th entry of the parametersList.<br/>
        /// For example, if the message is "This is just a %1 %2 test." and the parametersList has the entries "very" and "simple", the result will be : "This is just a very simple test."
        /// </param>
        /// <returns>The value of the message or default value if the message does not exist or it's empty.</returns>
        public string GetMessage(string inPath, string defaultValue, List<string> parametersList)
        {
            string l_message = defaultValue;
            try
            {
                // An invalid XPath, or a matched element with no children, throws here and leaves
                // the default value in place.
                XmlNode xmlNode = xmlDocument.SelectSingleNode(prefixPath + inPath);
                // The text is read from the last child, so a CDATA section or trailing text is
                // what gets returned. The two characters backslash and n in the stored text become
                // a real line break.
                if (xmlNode != null)
                {
                    // get the value, and replace any \n sequence with NewLine.
                    l_message = xmlNode.LastChild.Value.Replace("\\n", Environment.NewLine);
                }
            }
            catch
            {
            }

            // replace parameters from parametersList in message
            if (parametersList != null && parametersList.Count > 0)
            {
                // Counting starts at 1, so the first entry replaces "%1". Substitution also runs
                // on the default value when the message is not found.
                int i = 0;
                foreach (string s in parametersList)
                {
                    i++;
                    l_message = l_message.Replace("%" + i, s);
                }
            }

            return l_message;
        }
        #endregion Public methods
    }
}
