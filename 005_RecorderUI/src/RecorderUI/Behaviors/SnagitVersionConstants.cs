using System;

/// <summary>
/// The parts and the full version strings are separate literals, so nothing keeps them in step.
/// Const values are compiled into referencing assemblies, so those must be rebuilt after a change.
/// </summary>
internal static class SnagitVersionConstants
{
    public const string CurrYear = "2019";                  // 4 digit              Copyright, file label
    public const string CurrMajor = "20";                   // Major version #      Version info label, file label, registration database
    public const string CurrDisplayVersion = "2020";        // Year-based version   May be required by marketing
    public const string CurrMinor = "0";                    // Minor version #      Version info label, file label, registration database
    public const string CurrMaint = "0";                    // Maint version #      Version info label, file label, registration database
    public const string CurrBuildNum = "4460";               // Build version #      Version info label, file label, registration database
    public const string CurrVersion = "20.0.0.4460";         // Version string       Version info label, registration database
    public const string CurrVersionNoBuild = "20.0.0";       // Version string       Registration database
    public const string CurrVersionNumber = "20.0";          // Current version      Program and profiler strings, website strings, Help strings, UI version #
    public const string PrevMajor = "19";                    // Previous major       Needed for installer legacy upgrade screen

    public const string ProductName = "Snagit";			// Internal product name
    public const string CompanyName = "ObsaDex Corporation";
    /// <summary>
    /// Joined at compile time: the product name, one space, then CurrMajor.
    /// </summary>
    public const string ProductNameWithMajorVersion = "Snagit " + CurrMajor;
}
