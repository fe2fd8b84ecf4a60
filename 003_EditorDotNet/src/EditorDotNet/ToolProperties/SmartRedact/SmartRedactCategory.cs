/*
 * Smart redact categories numbered from 1, PostalAddress through Other at 10, so the default value
 * 0 names no member.
 */
using CodeGeneration;

namespace EditorDotNet.ToolProperties.SmartRedact
{
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum SmartRedactCategory
  {
    PostalAddress = 1,
    PhoneNumber,
    WebUrl,
    IpAddress,
    Email,
    SocialSecurityNumber,
    CreditCardNumber,
    Date,
    Face,
    Other
  }
}
