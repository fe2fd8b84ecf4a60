// Stand-in for the host's generated native classes (namespace GeneratedClasses of the C++ interop, not in this repository):
// the native mirrors of 007's data objects, the native wrappers of its *Interop interfaces, and the host's *Controller interfaces.
// Sizes are the allocation sizes 008 uses; the field layout is this stand-in's own (vtable slot first, as in a C++ class
// with a virtual destructor). Strings are CComBSTR (ATL.ElementPointer), nested objects are owned pointers.
using System.Runtime.InteropServices;

namespace GeneratedEnums.Direction
{
    /// <summary>The host's direction enum (the nine compass positions, same values as WPFCommonControls.Direction).</summary>
    public enum Direction : int
    {
        Undefined = -1, TopLeft = 0, Top = 1, TopRight = 2, Left = 3, Center = 4, Right = 5, BottomLeft = 6, Bottom = 7, BottomRight = 8
    }
}

namespace GeneratedClasses
{
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public unsafe struct CViewModelBase { [FieldOffset(0)] public void* VTable; }

    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct CInteropColor
    {
        [FieldOffset(0)] public CViewModelBase Base;
        [FieldOffset(8)] public int Red;
        [FieldOffset(12)] public int Green;
        [FieldOffset(16)] public int Blue;
    }

    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public unsafe struct CProgramOutputSettings
    {
        [FieldOffset(0)] public CViewModelBase Base;
        [FieldOffset(8)] public ATL.ElementPointer Executable;
        [FieldOffset(16)] public ATL.ElementPointer DisplayName;
        [FieldOffset(24)] public ATL.ElementPointer Parameters;
        [FieldOffset(32)] public byte IsImageOutput;
        [FieldOffset(33)] public byte IsVideoOutput;
        [FieldOffset(34)] public byte IsAnimatedGIFOutput;
    }

    [StructLayout(LayoutKind.Explicit, Size = 64)]
    public unsafe struct CDocumentInfo
    {
        [FieldOffset(0)] public CViewModelBase Base;
        [FieldOffset(8)] public ATL.ElementPointer FilePath;
        [FieldOffset(16)] public double Width;
        [FieldOffset(24)] public double Height;
        [FieldOffset(32)] public double FileSize;
        [FieldOffset(40)] public int DurationInSeconds;
        [FieldOffset(44)] public byte IsAnimatedGif;
        [FieldOffset(45)] public byte IsImage;
        [FieldOffset(46)] public byte IsVideo;
        [FieldOffset(47)] public byte ShouldCleanupFile;
        [FieldOffset(48)] public void* ThumbnailHandle;
        [FieldOffset(56)] public ATL.ElementPointer DocumentName;
    }

    /// <summary>A list of strings: std::vector&lt;CComBSTR&gt;.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public unsafe struct CStringListContainer
    {
        [FieldOffset(0)] public CViewModelBase Base;
        [FieldOffset(8)] public std.NativeBlock24A Values;
    }

    /// <summary>Base of every effect: the effect type (EffectType value).</summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct CEffectSettings
    {
        [FieldOffset(0)] public CViewModelBase Base;
        [FieldOffset(8)] public int EffectType;
    }

    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public unsafe struct CEffectSettingsFilter
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public int CurrentFilterType;
        [FieldOffset(28)] public int Intensity;
    }

    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public unsafe struct CEffectSettingsRotation
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public int Angle;
        [FieldOffset(28)] public byte ResizeImage;
    }

    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public unsafe struct CEffectSettingsImageResolution
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public int Resolution;
    }

    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public unsafe struct CEffectSettingsPageCurl
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public int Size;
        [FieldOffset(28)] public GeneratedEnums.Direction.Direction Direction;
    }

    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public unsafe struct CEffectSettingsScale
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public int EffectScaleType;
        [FieldOffset(28)] public byte KeepAspectRatio;
        [FieldOffset(32)] public int TargetWidth;
        [FieldOffset(36)] public int TargetHeight;
        [FieldOffset(40)] public int ScalePercentageWidth;
        [FieldOffset(44)] public int ScalePercentageHeight;
    }

    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public unsafe struct CEffectSettingsTrim
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public byte AutoTrim;
        [FieldOffset(28)] public int Left;
        [FieldOffset(32)] public int Top;
        [FieldOffset(36)] public int Right;
        [FieldOffset(40)] public int Bottom;
    }

    [StructLayout(LayoutKind.Explicit, Size = 56)]
    public unsafe struct CEffectSettingsShadow
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public int Size;
        [FieldOffset(28)] public GeneratedEnums.Direction.Direction Direction;
        [FieldOffset(32)] public std.InteropColorPtr Color;
    }

    [StructLayout(LayoutKind.Explicit, Size = 96)]
    public unsafe struct CEffectSettingsBorder
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public byte Is3DBorder;
        [FieldOffset(25)] public byte IncreaseImageSize;
        [FieldOffset(32)] public double Width;
        [FieldOffset(40)] public double ShadowWidth;
        [FieldOffset(48)] public std.InteropColorPtr MainColor;
        [FieldOffset(56)] public std.InteropColorPtr HighlightColor;
        [FieldOffset(64)] public std.InteropColorPtr ShadowColor;
    }

    [StructLayout(LayoutKind.Explicit, Size = 144)]
    public unsafe struct CCaptionOptions
    {
        [FieldOffset(0)] public CViewModelBase Base;
        [FieldOffset(8)] public byte HasBorder;
        [FieldOffset(12)] public int FontHeight;
        [FieldOffset(16)] public int FontWeight;
        [FieldOffset(20)] public int FontItalic;
        [FieldOffset(24)] public int FontUnderline;
        [FieldOffset(28)] public int FontPitchFamily;
        [FieldOffset(32)] public std.InteropColorPtr BorderColor;
        [FieldOffset(40)] public std.InteropColorPtr TextColor;
        [FieldOffset(48)] public std.InteropColorPtr BackgroundColor;
        [FieldOffset(56)] public std.InteropColorPtr ShadowColor;
        [FieldOffset(64)] public std.InteropColorPtr OutlineColor;
        [FieldOffset(72)] public ATL.ElementPointer FontFaceName;
        [FieldOffset(80)] public ATL.ElementPointer Caption;
    }

    [StructLayout(LayoutKind.Explicit, Size = 96)]
    public unsafe struct CEffectSettingsCaption
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public byte IncludeUserName;
        [FieldOffset(25)] public byte IncludeComputerName;
        [FieldOffset(26)] public byte IncludeUserComment;
        [FieldOffset(27)] public byte PromptForUserComment;
        [FieldOffset(28)] public byte IncludeTimeDate;
        [FieldOffset(29)] public byte PrintAtBottom;
        [FieldOffset(30)] public byte IncludeAppName;
        [FieldOffset(31)] public byte IncludeAppVersion;
        [FieldOffset(32)] public byte IncludeOsVersion;
        [FieldOffset(36)] public int DateTimeOrder;
        [FieldOffset(40)] public ATL.ElementPointer TimeFormat;
        [FieldOffset(48)] public ATL.ElementPointer DateFormat;
        [FieldOffset(56)] public ATL.ElementPointer CustomTimeFormat;
        [FieldOffset(64)] public ATL.ElementPointer CustomDateFormat;
        [FieldOffset(72)] public std.CaptionOptionsPtr ImageCaption;
    }

    [StructLayout(LayoutKind.Explicit, Size = 64)]
    public unsafe struct CEffectSettingsColorAdjustment
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public double Brightness;
        [FieldOffset(32)] public double Contrast;
        [FieldOffset(40)] public double Hue;
        [FieldOffset(48)] public double Saturation;
        [FieldOffset(56)] public double Gamma;
    }

    [StructLayout(LayoutKind.Explicit, Size = 64)]
    public unsafe struct CEffectColorReplacement
    {
        [FieldOffset(0)] public CViewModelBase Base;
        [FieldOffset(8)] public int ColorReplacementMode;
        [FieldOffset(16)] public std.InteropColorPtr OldColor;
        [FieldOffset(24)] public std.InteropColorPtr NewColor;
        [FieldOffset(32)] public double ColorAccuracy;
    }

    /// <summary>The replacements: std::vector&lt;std::shared_ptr&lt;CEffectColorReplacement&gt;&gt; (std.ObjectItem).</summary>
    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public unsafe struct CEffectSettingsColorReplacement
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public std.NativeBlock24C ColorReplacements;
    }

    [StructLayout(LayoutKind.Explicit, Size = 96)]
    public unsafe struct CEffectSettingsPerspectiveShear
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public int Type;
        [FieldOffset(32)] public double Horizontal;
        [FieldOffset(40)] public double Vertical;
        [FieldOffset(48)] public std.BorderSettingsPtr Border;
        [FieldOffset(56)] public std.ShadowSettingsPtr Shadow;
    }

    [StructLayout(LayoutKind.Explicit, Size = 72)]
    public unsafe struct CEffectSettingsSpotlightMagnify
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public double Magnification;
        [FieldOffset(32)] public double Dim;
        [FieldOffset(40)] public double Blur;
        [FieldOffset(48)] public double HorizontalOffset;
        [FieldOffset(56)] public double VerticalOffset;
        [FieldOffset(64)] public byte HasDropShadow;
        [FieldOffset(65)] public byte ResizeCanvas;
    }

    [StructLayout(LayoutKind.Explicit, Size = 96)]
    public unsafe struct CEffectSettingsWatermark
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public ATL.ElementPointer FilePath;
        [FieldOffset(32)] public double HorizontalOffset;
        [FieldOffset(40)] public double VerticalOffset;
        [FieldOffset(48)] public double ImageScale;
        [FieldOffset(56)] public double EmbossDepth;
        [FieldOffset(64)] public GeneratedEnums.Direction.Direction EmbossDirection;
        [FieldOffset(68)] public byte Emboss;
        [FieldOffset(69)] public byte Overlay;
        [FieldOffset(70)] public byte SmoothScale;
        [FieldOffset(71)] public byte UseTransparentColor;
        [FieldOffset(72)] public std.InteropColorPtr TransparentColor;
    }

    [StructLayout(LayoutKind.Explicit, Size = 112)]
    public unsafe struct CEffectSettingsEdge
    {
        [FieldOffset(0)] public CEffectSettings Base;
        [FieldOffset(24)] public double Size;
        [FieldOffset(32)] public int Type;
        [FieldOffset(36)] public GeneratedEnums.Direction.Direction BevelDirection;
        [FieldOffset(40)] public std.NativeBlock24B Directions;
        [FieldOffset(64)] public std.BorderSettingsPtr Border;
        [FieldOffset(72)] public std.ShadowSettingsPtr Shadow;
    }

    // Native wrappers that hold a managed 007 object (an auto_gcroot after the vtable slot).
    [StructLayout(LayoutKind.Sequential)] public unsafe struct CAboutDialogWrapper { public void* VTable; public msclr.AboutDialogHandle Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct CRegistryConfigWrapper { public void* VTable; public msclr.RegistryConfigHandle Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct CVideoFromImagesInteropWrapper { public void* VTable; public System.IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct COutputManagerInteropWrapper { public void* VTable; public System.IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct COutputIdProviderWrapper { public void* VTable; public System.IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct CSharingStateInteropWrapper { public void* VTable; public System.IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct COutputterInteropWrapper { public void* VTable; public System.IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct COutputInstallerInteropWrapper { public void* VTable; public msclr.OutputInstallerAutoHandle Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct CDotNetAppUtilsWrapper { public void* VTable; public msclr.DotNetAppUtilsAutoHandle Handle; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct CWindowUtilWrapper { public void* VTable; public msclr.WindowUtilAutoHandle Handle; }

    // Native interfaces: a vtable pointer only (the *Interop ones wrapped for the host, the *Controller ones the host implements).
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IAboutDialog { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IRegistryConfig { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IVideoFromImagesInterop { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IOutputManagerInterop { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IOutputIdProvider { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ISharingStateInterop { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IOutputterInterop { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IOutputInstallerInterop { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IDotNetAppUtils { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IWindowUtil { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IFeatureSwitch { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IShareHistoryInterop { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IToasterInterop { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ITrackerbirdController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IProgramOutputManagerController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IFeatureSwitchController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IAppUtilsController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IIPCNotifyController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IRedirect { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IOutputController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IImportController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IBuiltInOutputHandler { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IVideoFromImagesController { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IAboutDialogController { public void* VTable; }

    // Closures that hold a host controller for the managed side.
    [StructLayout(LayoutKind.Sequential)] public unsafe struct TrackerbirdControllerClosure { public ITrackerbirdController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ProgramOutputManagerControllerClosure { public IProgramOutputManagerController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct FeatureSwitchControllerClosure { public IFeatureSwitchController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct AppUtilsControllerClosure { public IAppUtilsController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IpcNotifyControllerClosure { public IIPCNotifyController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct RedirectClosure { public IRedirect* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct OutputControllerClosure { public IOutputController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ImportControllerClosure { public IImportController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct BuiltInOutputHandlerClosure { public IBuiltInOutputHandler* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct VideoFromImagesControllerClosure { public IVideoFromImagesController* Controller; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct AboutDialogControllerClosure { public IAboutDialogController* Controller; }
}
