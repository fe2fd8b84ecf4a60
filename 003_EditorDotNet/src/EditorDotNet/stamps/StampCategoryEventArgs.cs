/*
 * Event data that carries a stamp category and the stamp file to select in it.
 */
using System;

namespace EditorDotNet
{
	public class StampCategoryEventArgs : EventArgs
	{
		public StampCategoryEventArgs(StampListVm category, string stampFileToSelect)
		{
			Category = category;
			StampFileToSelect = stampFileToSelect;
		}

		public StampListVm Category { get; }

		public string StampFileToSelect { get; }
	}
}
