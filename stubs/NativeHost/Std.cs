// Stand-in for the host's C++ standard library types (MSVC namespace std) as 008's Module1 sees them: vectors, smart pointers,
// compressed pairs, allocators, std::function holders, std::string and the tag types. Layouts follow MSVC's x64 shapes.
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>operator new's alignment argument.</summary>
    public enum align_val_t : ulong { }

    // Tag and empty policy types.
    public struct forward_iterator_tag { }
    public struct random_access_iterator_tag { }
    public struct _Really_trivial_ptr_iterator_tag { }
    public struct TagDestructive { }
    public struct TagAllocator { }
    public struct _One_then_variadic_args_t { }
    public struct _Zero_then_variadic_args_t { }
    public struct _Unused_parameter { }
    public struct _Container_base0 { }
    public struct DifferenceLimits { }

    // std::allocator<T> (empty).
    public struct PointerAllocator { }
    public struct DirectionAllocator { }
    public struct ObjectAllocator { }
    public struct CharAllocator { }

    /// <summary>std::vector&lt;CComBSTR&gt;: {first, last, end}.</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeBlock24A { public ATL.ElementPointer* First; public ATL.ElementPointer* Last; public ATL.ElementPointer* End; }
    /// <summary>std::vector&lt;Direction&gt;.</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeBlock24B { public GeneratedEnums.Direction.Direction* First; public GeneratedEnums.Direction.Direction* Last; public GeneratedEnums.Direction.Direction* End; }
    /// <summary>std::vector&lt;ObjectItem&gt;.</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeBlock24C { public ObjectItem* First; public ObjectItem* Last; public ObjectItem* End; }

    // The vectors' inner views (_Vector_val, _Compressed_pair<allocator, _Vector_val>): the same three pointers.
    [StructLayout(LayoutKind.Sequential)] public unsafe struct PointerVectorData { public ATL.ElementPointer* First; public ATL.ElementPointer* Last; public ATL.ElementPointer* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct PointerVectorBuffer { public ATL.ElementPointer* First; public ATL.ElementPointer* Last; public ATL.ElementPointer* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct PointerVectorAllocatorProxy { public ATL.ElementPointer* First; public ATL.ElementPointer* Last; public ATL.ElementPointer* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct DirectionVectorData { public GeneratedEnums.Direction.Direction* First; public GeneratedEnums.Direction.Direction* Last; public GeneratedEnums.Direction.Direction* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct DirectionVectorBuffer { public GeneratedEnums.Direction.Direction* First; public GeneratedEnums.Direction.Direction* Last; public GeneratedEnums.Direction.Direction* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct DirectionVectorStorage { public GeneratedEnums.Direction.Direction* First; public GeneratedEnums.Direction.Direction* Last; public GeneratedEnums.Direction.Direction* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ObjectVectorData { public ObjectItem* First; public ObjectItem* Last; public ObjectItem* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ObjectVectorBuffer { public ObjectItem* First; public ObjectItem* Last; public ObjectItem* End; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ObjectVectorStorage { public ObjectItem* First; public ObjectItem* Last; public ObjectItem* End; }

    /// <summary>std::shared_ptr&lt;CEffectColorReplacement&gt;: {pointer, control block}.</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ObjectItem { public GeneratedClasses.CEffectColorReplacement* Ptr; public _Ref_count_base* Rep; }

    /// <summary>std::_Ref_count_base: vtable, use count, weak count.</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct _Ref_count_base { public void* VTable; public int Uses; public int Weaks; }
    /// <summary>A shared_ptr's {pointer, control block}.</summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ControlBlock { public void* Ptr; public _Ref_count_base* Rep; }
    /// <summary>
    /// Copying one of these shared_ptr views copies the pointer and control block without raising
    /// Rep-&gt;Uses, and dropping it never lowers the count. A real std::shared_ptr adds a use on
    /// copy and releases it in its destructor.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ControlBlockHolder { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeBlock16A { public GeneratedClasses.ITrackerbirdController* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeBlock16B { public GeneratedClasses.IVideoFromImagesController* Ptr; public _Ref_count_base* Rep; }

    // std::unique_ptr<T> of the nested data objects: the owned pointer.
    [StructLayout(LayoutKind.Sequential)] public unsafe struct InteropColorPtr { public GeneratedClasses.CInteropColor* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ShadowSettingsPtr { public GeneratedClasses.CEffectSettingsShadow* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct BorderSettingsPtr { public GeneratedClasses.CEffectSettingsBorder* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct CaptionOptionsPtr { public GeneratedClasses.CCaptionOptions* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ColorReplacementPtr { public GeneratedClasses.CEffectColorReplacement* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct DocumentInfoHandle { public GeneratedClasses.CDocumentInfo* Ptr; }

    // std::default_delete<T> (empty).
    public struct InteropColorDeleter { }
    public struct ShadowSettingsDeleter { }
    public struct BorderSettingsDeleter { }
    public struct CaptionOptionsDeleter { }
    public struct StringListContainerDeleter { }
    public struct MessageBoxDeleter { }
    public struct MessageBoxInterfaceDeleter { }
    public struct NativeDeleter01 { } public struct NativeDeleter02 { } public struct NativeDeleter03 { } public struct NativeDeleter04 { }
    public struct NativeDeleter05 { } public struct NativeDeleter06 { } public struct NativeDeleter07 { } public struct NativeDeleter08 { }
    public struct NativeDeleter09 { } public struct NativeDeleter10 { } public struct NativeDeleter11 { } public struct NativeDeleter12 { }
    public struct NativeDeleter13 { } public struct NativeDeleter14 { } public struct NativeDeleter15 { } public struct NativeDeleter16 { }
    public struct NativeDeleter17 { } public struct NativeDeleter18 { } public struct NativeDeleter19 { } public struct NativeDeleter20 { }

    // std::unique_ptr of the interop wrappers and interfaces, and their _Compressed_pair<deleter, pointer>: the pointer.
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord01 { public void* Ptr; }
    /// <summary>
    /// These unique_ptr views can be copied and have no destructor, so a copy shares Ptr and
    /// nothing is ever deleted. A real std::unique_ptr is move-only and deletes its pointer when
    /// destroyed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord02 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord04 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord05 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord06 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord07 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord08 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord10 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord12 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord13 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord14 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord15 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord17 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord18 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord19 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord20 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord21 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord23 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord25 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord26 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord27 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativeWordRecord28 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair01 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair02 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair03 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair04 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair05 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair06 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair07 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair08 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair09 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair10 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair11 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair12 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair13 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair14 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair15 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair16 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair17 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair18 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair19 { public void* Ptr; } [StructLayout(LayoutKind.Sequential)] public unsafe struct NativePair20 { public void* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct MessageBoxPairA { public SnagitCommonInterop.CVersatileCustomMessageBox* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct MessageBoxPairB { public SnagitCommonInterop.IVersatileCustomMessageBox* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct MessageBoxPairC { public SnagitCommonInterop.CVersatileCustomMessageBox* Ptr; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct MessageBoxPairD { public SnagitCommonInterop.IVersatileCustomMessageBox* Ptr; }

    // std::shared_ptr of the host controllers, and their pairs: {pointer, control block}.
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ProgramOutputManagerControllerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    /// <summary>
    /// As with the other shared_ptr views, copies of these controller pointers and pairs leave Uses
    /// and Weaks untouched. The real std::shared_ptr changes those counts on copy and destruction.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] public unsafe struct FeatureSwitchControllerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct AppUtilsControllerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IpcNotifyControllerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct RedirectPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct OutputControllerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ImportControllerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct BuiltInOutputHandlerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct AboutDialogControllerPtr { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct AboutDialogControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct VideoFromImagesControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct BuiltInOutputHandlerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ImportControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct OutputControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct RedirectPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct IpcNotifyControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct AppUtilsControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct FeatureSwitchControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct ProgramOutputManagerControllerPair { public void* Ptr; public _Ref_count_base* Rep; }
    [StructLayout(LayoutKind.Sequential)] public unsafe struct TrackerbirdControllerPair { public void* Ptr; public _Ref_count_base* Rep; }

    /// <summary>std::function&lt;...&gt; (_Func_class): 56 bytes of local storage, then the callable's pointer (null when empty).</summary>
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeCallbackBase { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    /// <summary>
    /// Copying this struct copies the 56 storage bytes and Impl as raw bytes. A real std::function
    /// copy clones the callable through Impl, so a stub copy shares state with its source.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeCallback { [FieldOffset(0)] public NativeCallbackBase Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase01 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase02 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase03 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase04 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase05 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase06 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase07 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase08 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase09 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase10 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolderBase11 { [FieldOffset(0)] public fixed byte Storage[56]; [FieldOffset(56)] public void* Impl; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder01 { [FieldOffset(0)] public NativeHolderBase01 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder02 { [FieldOffset(0)] public NativeHolderBase02 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder03 { [FieldOffset(0)] public NativeHolderBase03 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder04 { [FieldOffset(0)] public NativeHolderBase04 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder05 { [FieldOffset(0)] public NativeHolderBase05 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder06 { [FieldOffset(0)] public NativeHolderBase06 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder07 { [FieldOffset(0)] public NativeHolderBase07 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder08 { [FieldOffset(0)] public NativeHolderBase08 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder09 { [FieldOffset(0)] public NativeHolderBase09 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder10 { [FieldOffset(0)] public NativeHolderBase10 Base; }
    [StructLayout(LayoutKind.Explicit, Size = 64)] public unsafe struct NativeHolder11 { [FieldOffset(0)] public NativeHolderBase11 Base; }

    /// <summary>std::string's _String_val: a 16-byte small buffer or a heap pointer, then size and capacity.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public unsafe struct StringValue
    {
        /// <summary>
        /// A C# copy of this struct shares _Ptr when the string is on the heap, whereas a
        /// std::string copy allocates its own buffer. In MSVC, _Buf holds the text while Myres is
        /// below 16, and _Ptr is used from 16 up.
        /// </summary>
        [FieldOffset(0)] public _Bxty Bx;
        [FieldOffset(16)] public ulong Mysize;
        [FieldOffset(24)] public ulong Myres;

        [StructLayout(LayoutKind.Explicit, Size = 16)]
        public unsafe struct _Bxty { [FieldOffset(0)] public fixed sbyte _Buf[16]; [FieldOffset(0)] public sbyte* _Ptr; }
    }
    /// <summary>std::string's _Compressed_pair&lt;allocator, _String_val&gt;.</summary>
    [StructLayout(LayoutKind.Sequential)] public struct StringPairA { public StringValue Val; }
    [StructLayout(LayoutKind.Sequential)] public struct StringPairB { public StringValue Val; }
}
