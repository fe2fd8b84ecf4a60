/*
 * Event data carrying an IPaintProperties instance, fixed at construction and read-only.
 */
using System;

namespace EditorDotNet.ToolGallery
{
	public class SimplifyThumbnailEventArgs : EventArgs
	{
		public SimplifyThumbnailEventArgs(IPaintProperties properties)
		{
			Properties = properties;
		}
		public IPaintProperties Properties { get; }
	}
}
