namespace SnagitCommonDotNet.TechSmithServerEnvironment
{
    /// <summary>The maker's server environment the product talks to (the debug menu switches it).</summary>
    public enum ServerEnvironment
    {
        Production,
        Staging,
        Development
    }
}
