using System;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>System.Environment behind an interface, so tests can point the known folders elsewhere.</summary>
    public interface IEnvironment
    {
        string GetFolderPath(Environment.SpecialFolder folder);
        string ExpandEnvironmentVariables(string name);
    }

    public class EnvironmentWrapper : IEnvironment
    {
        public string GetFolderPath(Environment.SpecialFolder folder) => Environment.GetFolderPath(folder);

        public string ExpandEnvironmentVariables(string name) => Environment.ExpandEnvironmentVariables(name);
    }
}
