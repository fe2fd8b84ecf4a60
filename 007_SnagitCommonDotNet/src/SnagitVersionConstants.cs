// Use a static class here to prevent it being used outside this assembly.
// Specifically in the Resources assemblies.
static class SnagitVersionConstants {
  public const string CurrYear = "2019";
  public const string CurrMajor = "20";
  public const string CurrDisplayVersion = "2020";
  public const string CurrMinor = "0";
  public const string CurrMaint = "0";
  public const string CurrBuildNum = "4460";
  public const string CurrVersion = "20.0.0.4460";
  public const string CurrVersionNoBuild = "20.0.0";
  public const string CurrVersionNumber = "20.0";
  public const string PrevMajor = "19";

  public const string ProductName = "Snagit";
  public const string CompanyName = "ObsaDex Corporation";
  public const string ProductNameWithMajorVersion = "Snagit 20";
}
