using System;

namespace Microsoft.CodeAnalysis
{
	/// <summary>
	/// Indicates code is embedded from another assembly.
	/// </summary>
	internal sealed class EmbeddedAttribute : global::System.Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddedAttribute"/> class.
		/// </summary>
		public EmbeddedAttribute()
		{

		}
	}
}
