// Stand-in for the maker's CodeGeneration attributes (library not available). The maker's generator reads them to
// write the native side of each interop; here they only mark the types, as the generated files in 003 expect.
using System;

namespace CodeGeneration
{
    /// <summary>How strings cross the interop boundary.</summary>
    public enum StringType
    {
        Automatic,
        InteropString,
        BStr,
        WideString,
        SystemString,
        NarrowString,
        Utf16,
        Utf8,
        XamlString,
        None
    }

    /// <summary>Which wrappers the generator writes for a type.</summary>
    public enum GenerateWrappers
    {
        Controller,
        Interface,
        Instance,
        Helper,
        Native,
        EventArgsWrapperOnly
    }

    /// <summary>An interface the host implements and .NET calls.</summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
    public sealed class GenerateInteropControllerAttribute : Attribute
    {
    }

    /// <summary>An interface .NET implements and the host calls.</summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
    public sealed class GenerateInteropInterfaceAttribute : Attribute
    {
    }

    /// <summary>A data type copied across the interop boundary.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface, Inherited = false)]
    public sealed class GenerateInteropDataObjectAttribute : Attribute
    {
        public GenerateInteropDataObjectAttribute(StringType stringType = StringType.Automatic)
        {
            StringType = stringType;
        }

        public StringType StringType { get; }
    }

    /// <summary>A type for which the named wrappers are generated.</summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class GenerateInteropAttribute : Attribute
    {
        public GenerateInteropAttribute(GenerateWrappers wrappers, StringType stringType = StringType.Automatic)
        {
            Wrappers = wrappers;
            StringType = stringType;
        }

        public GenerateWrappers Wrappers { get; }
        public StringType StringType { get; }
    }
}
