using System;

namespace SnagitCommonDotNet.ToolThemes
{
    /// <summary>What the common parts need to know of a tool theme: its identity and name.</summary>
    public interface IMinimalToolThemeData
    {
        Guid Id { get; }
        string Name { get; }
    }
}
