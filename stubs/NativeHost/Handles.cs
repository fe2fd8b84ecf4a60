// Stand-in for the host's ATL, msclr and COM types and the global handle types of the C++/CLI interop (not in this repository):
// CComBSTR, gcroot/auto_gcroot slots (a GCHandle in the first 8 bytes), marshal_context buffers, VARIANT, and the native
// dialog classes that hold a managed 007 window.
using System;
using System.Runtime.InteropServices;

namespace ATL
{
    /// <summary>CComBSTR: the BSTR (length-prefixed UTF-16, null when empty).</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ElementPointer { public char* m_str; }
    /// <summary>CComBSTR seen through CStringT-like accessors.</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct StringHolder { public char* m_str; }
}

namespace msclr
{
    // gcroot<T> / auto_gcroot<T>: a GCHandle (as IntPtr) to the managed object.
    [StructLayout(LayoutKind.Sequential)] public struct AboutDialogHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct RegistryConfigHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct ManagedHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct AutoMessageBoxRoot { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct OutputInstallerAutoHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct DotNetAppUtilsAutoHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct WindowUtilAutoHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct FeatureSwitchAutoHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct ShareHistoryAutoHandle { public IntPtr Handle; }
    [StructLayout(LayoutKind.Sequential)] public struct ToasterAutoHandle { public IntPtr Handle; }

    namespace interop.details
    {
        /// <summary>marshal_context's char buffer.</summary>
        [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeStringHolder { public sbyte* Ptr; }
    }
}

namespace SnagitCommonInterop
{
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IScreencastInfoDialog { public void* VTable; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IVersatileCustomMessageBox { public void* VTable; }

    /// <summary>The native screencast dialog: a gcroot of 007's ScreencastInfoDialog and of its event proxy.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CScreencastInfoDialog
    {
        public void* VTable;
        public msclr.ManagedHandle Dialog;
        public IntPtr Proxy;

        /// <summary>msclr's delegate_proxy_type: forwards managed events to the native object.</summary>
        public sealed class delegate_proxy_type { public IntPtr NativeTarget; }
    }

    /// <summary>The native message box: a gcroot of 007's VersatileCustomMessageBox and of its event proxy.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CVersatileCustomMessageBox
    {
        public void* VTable;
        public msclr.AutoMessageBoxRoot MessageBox;
        public IntPtr Proxy;

        /// <summary>msclr's delegate_proxy_type: forwards managed events to the native object.</summary>
        public sealed class delegate_proxy_type { public IntPtr NativeTarget; }
    }
}

// The gcroot slots' raw views, as the interop's helpers cast them.
[StructLayout(LayoutKind.Sequential)] public struct AboutDialogHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct RegistryHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct VideoFromImagesHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct OutputManagerHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct OutputIdProviderHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct SharingStateHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct OutputterHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct OutputInstallerHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct DotNetAppUtilsHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct WindowUtilHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct FeatureSwitchHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct ShareHistoryHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct ToasterHandleData { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct ScreencastHandle { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct ScreencastProxyHandle { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct ProxyDelegateRoot { public IntPtr Handle; }
[StructLayout(LayoutKind.Sequential)] public struct MessageBoxRoot { public IntPtr Handle; }

/// <summary>The host's garbage-collection helper class (no state).</summary>
public struct CGarbageCollectionUtil { }

/// <summary>VARIANT: type tag, three reserved words, 16 bytes of value.</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
public unsafe struct tagVARIANT
{
    [FieldOffset(0)] public ushort vt;
    [FieldOffset(2)] public ushort wReserved1;
    [FieldOffset(4)] public ushort wReserved2;
    [FieldOffset(6)] public ushort wReserved3;
    [FieldOffset(8)] public long llVal;
    [FieldOffset(8)] public char* bstrVal;
    [FieldOffset(16)] public long Record;
}

/// <summary>_variant_t: a VARIANT.</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct _variant_t { [FieldOffset(0)] public tagVARIANT Variant; }

/// <summary>The C++ RTTI record (opaque).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct type_info { public void* VTable; public void* Data; }
