/*
 * Event data that carries one read-only set of paint properties.
 */
using System;

namespace EditorDotNet
{
	public class StampThumbnailEventArgs : EventArgs
	{
		public StampThumbnailEventArgs(IPaintProperties properties)
		{
			Properties = properties;
		}

		public IPaintProperties Properties { get; }
	}
}
