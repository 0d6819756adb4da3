using System;
using System.Collections.Generic;
using System.IO;

namespace EldeRio.Util.Examples
{
	/// <summary>
	/// Reads or sets one option of a settings file, with its wording taken from Messages.xml.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Entry point: FILE PATH prints the value at PATH; FILE PATH VALUE sets it and saves FILE.
		/// </summary>
		/// <param name="inArgs">FILE, PATH and an optional VALUE.</param>
		/// <returns>0 on success, 1 on wrong arguments or when FILE could not be saved.</returns>
		public static int Main(string[] inArgs)
		{
			// Resolved beside the executable, not the working directory; a missing file throws
			// FileNotFoundException before the arguments are checked.
			MessagesManager l_messages = new MessagesManager(Path.Combine(AppContext.BaseDirectory, "Messages.xml"));
			if (inArgs.Length < 2)
			{
				Console.WriteLine(l_messages.GetMessage("Usage"));
				return 1;
			}

			OptionsManager l_options = new OptionsManager(inArgs[0]);
			if (inArgs.Length == 2)
			{
				Console.WriteLine(l_messages.GetMessage("Value", "", new List<string> { inArgs[1], l_options.GetString(inArgs[1], "") }));
				return 0;
			}

			// A failed SetString short-circuits the save, so FILE is left unchanged and 1 is
			// returned.
			if (!l_options.SetString(inArgs[1], inArgs[2]) || !l_options.SaveToFile())
				return 1;
			Console.WriteLine(l_messages.GetMessage("Saved", "", new List<string> { inArgs[1], inArgs[2], inArgs[0] }));
			return 0;
		}
	}
}
