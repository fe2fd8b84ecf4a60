using System;

namespace SnagitCommonDotNet.ToolThemes
{
    /// <summary>What any part needs to know of a tool theme: its name and identity (the editor's ToolThemeDataVm).</summary>
    public interface IMinimalToolThemeData
    {
        string Name { get; }
        /// <summary>
        /// There are getters only, so nothing here lets a caller rename a theme or change its Id.
        /// </summary>
        Guid Id { get; }
    }
}
