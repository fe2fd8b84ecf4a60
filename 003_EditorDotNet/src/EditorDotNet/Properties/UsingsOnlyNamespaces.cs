// Namespaces that the product's files name in using directives only (no type of theirs is used).
namespace SnagitCommonDotNet.Configuration
{
}
