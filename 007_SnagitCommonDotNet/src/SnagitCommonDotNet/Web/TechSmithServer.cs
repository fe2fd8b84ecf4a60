namespace SnagitCommonDotNet.Web
{
    /// <summary>Which server set the app talks to (registry IntItem.TscServer; Live by default).</summary>
    public enum TechSmithServer
    {
        /// <summary>
        /// The registry stores these numbers, so renumbering changes which server a saved setting
        /// selects.
        /// </summary>
        Dev = 0,
        Stage = 1,
        Live = 2
    }
}
