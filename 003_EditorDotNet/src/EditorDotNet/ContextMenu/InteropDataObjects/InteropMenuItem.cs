/*
 * Plain data for one context-menu entry: id, header text, enabled and checked state, and nested
 * entries.
 */
using System.Collections.Generic;
using CodeGeneration;

namespace EditorDotNet
{
	[GenerateInteropDataObject(StringType.BStr)]
	public class InteropMenuItem
	{
		public int Id { get; set; }
		public string Header { get; set; }
		public bool Enabled { get; set; }
		public bool Checked { get; set; }
		public List<InteropMenuItem> Children { get; set; }
	}
}
