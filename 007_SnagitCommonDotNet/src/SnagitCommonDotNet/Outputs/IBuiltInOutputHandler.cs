namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// Interface to activate a built-in output
    /// </summary>
    public interface IBuiltInOutputHandler
    {
        /// <summary>
        /// Activate built-in output
        /// </summary>
        /// <param name="id">The ID of the ouput to activate</param>
        void ActivateBuiltInOutput(string id);
    }
}
