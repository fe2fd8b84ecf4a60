/*
 * Converts SimplifyShape values to and from JSON strings through a fixed name table, with a
 * reverse table built from it once. When writing or reading finds no mapping, it falls back to
 * Rectangle instead of throwing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EditorDotNet.JsonConverters
{
	public class SimplifyShapeJsonConverter : JsonConverter
	{
		//  Map between strings and SimplifyShapes
		private static readonly Dictionary<string, SimplifyShape> NameToSimplifyShapeDictionary =
			new Dictionary<string, SimplifyShape>();

		private static readonly Dictionary<SimplifyShape, string> LineTypeToNameDictionary =
			new Dictionary<SimplifyShape, string>();

		// Constructor
		static SimplifyShapeJsonConverter()
		{
			NameToSimplifyShapeDictionary.Add("Rectangle", SimplifyShape.Rectangle);
			NameToSimplifyShapeDictionary.Add("RoundedRectangle", SimplifyShape.RoundedRectangle);
			NameToSimplifyShapeDictionary.Add("Ellipse", SimplifyShape.Ellipse);
			NameToSimplifyShapeDictionary.Add("TextLeft", SimplifyShape.TextLeft);
			NameToSimplifyShapeDictionary.Add("TextCenter", SimplifyShape.TextCenter);
			NameToSimplifyShapeDictionary.Add("TextRight", SimplifyShape.TextRight);

			// Builds the reverse table from the forward one so the two stay in step. If two names
			// ever had the same shape, Add would throw.
			foreach (KeyValuePair<string, SimplifyShape> pair in NameToSimplifyShapeDictionary)
			{
				LineTypeToNameDictionary.Add(pair.Value, pair.Key);
			}
		}

		// Methods
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			try
			{
				// The cast throws for a value that is not a SimplifyShape, and the lookup throws
				// for a shape with no name; the catch handles both.
				string s = LineTypeToNameDictionary[(SimplifyShape) value];
				writer.WriteValue(s);
			}
			catch (Exception)
			{
				// Default to "Rectangle" if we have no mapping
				writer.WriteValue(LineTypeToNameDictionary[SimplifyShape.Rectangle]);
			}
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
			JsonSerializer serializer)
		{
			try
			{
				string? s = reader.Value as string;
				// A null value (a non-string token) makes the indexer throw, and so does an
				// unknown name. Both cases reach the catch and return Rectangle.
				return NameToSimplifyShapeDictionary[s];
			}
			catch (Exception)
			{
				// Default to "Rectangle" if we have no mapping
				return SimplifyShape.Rectangle;
			}
		}

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(string);
		}
	}
}
