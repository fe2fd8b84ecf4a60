/*
 * Stores the user's custom color list as indented JSON in MyColors.json under the user settings
 * folder. MyColorSerialization turns MyColors into text and back, and its file methods add file
 * access around those calls. The file methods swallow every exception. The read paths fall back to
 * an empty color list when the JSON is missing or unreadable.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Media;
using Newtonsoft.Json;
using TechSmith.DependencyInjection;

namespace SnagitCommonDotNet.Utilities
{
	public class MyColors
	{	
		public float Version { get; set; } = 1;
		/// <summary>
		/// The JSON key contains a space, so the list is written as "My Colors" rather than under
		/// the field name.
		/// </summary>
		[JsonProperty("My Colors")]
		public List<Color> Colors;
	}

	public class MyColorSerialization : IMyColorsSerialization
	{
		public static MyColorSerialization Instance { get; } = new MyColorSerialization();
		/// <summary>
		/// Resolved on every access, so it follows the current user settings folder, including any
		/// registry override.
		/// </summary>
		private static string MyColorsJsonFilePath => Path.Combine(Dependency.DependencyContainer.Resolve<ISnagitPaths>().UserSettingsDirectory, "MyColors.json");

		public string Serialize(MyColors myColors)
		{
			try
			{
				return JsonConvert.SerializeObject(myColors, Formatting.Indented);
			}
			catch (JsonSerializationException)
			{
				return string.Empty;
			}
		}

		public void SerializeToFile(MyColors myColors)
		{
			try
			{
				using(new FileUnhiderRehider(MyColorsJsonFilePath))
				{
					// FileMode.Create truncates an existing file, and FileShare.None blocks other
					// opens until the write finishes.
					using(FileStream fs = new FileStream(MyColorsJsonFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						string json = this.Serialize(myColors);
						byte[] encodedText = new UTF8Encoding(true).GetBytes(json);
						fs.Write(encodedText, 0, encodedText.Length);
					}	
				}
			}
			catch(System.Exception)
			{
			}
		}

		public MyColors Deserialize(string json)
		{
			MyColors myColors;
			try
			{
				myColors = JsonConvert.DeserializeObject<MyColors>(json);
			}
			catch (JsonSerializationException)
			{
				myColors = null;
			}
			catch (JsonReaderException)
			{
				myColors = null;
			}
			// Invalid JSON, or JSON such as {} with no "My Colors" key, both end here as a new
			// MyColors with an empty list and Version 1.
			if (myColors?.Colors == null)
			{
				myColors = new MyColors { Colors = new List<Color>() };
			}
			return myColors;
		}

		public MyColors DeserializeFromFile()
		{
			MyColors myColors = null;

			try
			{
				if (File.Exists(MyColorsJsonFilePath))
				{
					myColors = this.Deserialize(File.ReadAllText(MyColorsJsonFilePath));
				}
			}
			catch (System.Exception)
			{
			}

			// Reached when the file is missing, cannot be read, or held no usable list, so callers
			// get an empty list instead of null.
			if (myColors?.Colors == null)
			{
				myColors = new MyColors { Colors = new List<Color>() };
			}
			return myColors;
		}
	}
}
