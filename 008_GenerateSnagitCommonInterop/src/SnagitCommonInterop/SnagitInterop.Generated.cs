/*
 * Moves objects between managed code and native memory through raw pointers, inside a partial
 * class whose other members supply the allocation, construction and copy routines called here. The
 * handle helpers treat the first 64-bit word of a native holder as a GCHandle and change which
 * managed object it refers to, disposing the previous object when it is replaced. The pointer
 * getters read that same leading word as a native interface pointer. A group of small helpers
 * forwards, casts or sizes character buffers and string pairs, and several of them have no body.
 * The ToNative methods each allocate a fixed-size native block, construct it and pass it to
 * CopyToUnmanaged, while the ToManaged methods create a fresh managed object and fill it through
 * CopyFromUnmanaged; warning CS0618 about uses of obsolete members is turned off here and turned
 * back on at the end.
 */
#pragma warning disable 0618
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Rebinds the managed object held by the handle at b to _new_ptr. The current target is read
    /// through GetHandleTarget and compared by reference. When it differs, the old object is
    /// disposed if it implements IDisposable, and only then is the new one stored. Passing null
    /// disposes the current object and leaves the handle referring to null. If the old target is
    /// null, the pattern match fails and nothing is disposed.
    /// </summary>
    internal static void ResetHandle(msclr.OutputInstallerAutoHandle* b, SnagitCommonDotNet.Outputs.IOutputInstallerInterop _new_ptr)
    {
        // Both sides are cast to object so the test is plain reference identity. Resetting to the
        // object already held does nothing; without this check, that object would be disposed and
        // then stored again, leaving a disposed object in the handle.
        if ((object)GetHandleTarget((OutputInstallerHandleData*)b) != (object)_new_ptr)
        {
            // The target is fetched again instead of being reused from the comparison. An old
            // object that does not implement IDisposable is replaced without any cleanup.
            if (GetHandleTarget((OutputInstallerHandleData*)b) is IDisposable __dtor_target_object)
            {
                __dtor_target_object.Dispose();
            }

            // The store happens after Dispose. If Dispose throws, the handle still refers to the
            // old object and _new_ptr is never stored.
            SetHandleTarget((OutputInstallerHandleData*)b, _new_ptr);
        }
    }

    /// <summary>
    /// Same identity check, dispose and store order as the overload above, applied to the
    /// app-utilities holder and its handle data.
    /// </summary>
    internal static void ResetHandle(msclr.DotNetAppUtilsAutoHandle* b, SnagitCommonDotNet.Utilities.IDotNetAppUtils _new_ptr)
    {
        if ((object)GetHandleTarget((DotNetAppUtilsHandleData*)b) != (object)_new_ptr)
        {
            if (GetHandleTarget((DotNetAppUtilsHandleData*)b) is IDisposable __dtor_target_object)
            {
                __dtor_target_object.Dispose();
            }

            SetHandleTarget((DotNetAppUtilsHandleData*)b, _new_ptr);
        }
    }

    /// <summary>
    /// Same steps for the window-utility holder. Reassigning the current object is a no-op, and a
    /// differing disposable target is disposed before the new one is stored.
    /// </summary>
    internal static void ResetHandle(msclr.WindowUtilAutoHandle* b, SnagitCommonDotNet.Utilities.IWindowUtil _new_ptr)
    {
        if ((object)GetHandleTarget((WindowUtilHandleData*)b) != (object)_new_ptr)
        {
            if (GetHandleTarget((WindowUtilHandleData*)b) is IDisposable __dtor_target_object)
            {
                __dtor_target_object.Dispose();
            }

            SetHandleTarget((WindowUtilHandleData*)b, _new_ptr);
        }
    }

    /// <summary>
    /// Same rebinding rule for the feature-switch holder. A null _new_ptr disposes the current
    /// target and empties the handle.
    /// </summary>
    internal static void ResetHandle(msclr.FeatureSwitchAutoHandle* b, SnagitCommonDotNet.FeatureSwitch.IFeatureSwitch _new_ptr)
    {
        if ((object)GetHandleTarget((FeatureSwitchHandleData*)b) != (object)_new_ptr)
        {
            if (GetHandleTarget((FeatureSwitchHandleData*)b) is IDisposable __dtor_target_object)
            {
                __dtor_target_object.Dispose();
            }

            SetHandleTarget((FeatureSwitchHandleData*)b, _new_ptr);
        }
    }

    /// <summary>
    /// Same rebinding rule for the share-history holder. Dispose runs before SetHandleTarget, so a
    /// throwing Dispose leaves the old target in place.
    /// </summary>
    internal static void ResetHandle(msclr.ShareHistoryAutoHandle* b, SnagitCommonDotNet.ShareHistory.IShareHistoryInterop _new_ptr)
    {
        if ((object)GetHandleTarget((ShareHistoryHandleData*)b) != (object)_new_ptr)
        {
            if (GetHandleTarget((ShareHistoryHandleData*)b) is IDisposable __dtor_target_object)
            {
                __dtor_target_object.Dispose();
            }

            SetHandleTarget((ShareHistoryHandleData*)b, _new_ptr);
        }
    }

    /// <summary>
    /// Same rebinding rule for the toaster holder, which completes the set of ResetHandle overloads
    /// shown here.
    /// </summary>
    internal static void ResetHandle(msclr.ToasterAutoHandle* b, SnagitCommonDotNet.IToasterInterop _new_ptr)
    {
        if ((object)GetHandleTarget((ToasterHandleData*)b) != (object)_new_ptr)
        {
            if (GetHandleTarget((ToasterHandleData*)b) is IDisposable __dtor_target_object)
            {
                __dtor_target_object.Dispose();
            }

            SetHandleTarget((ToasterHandleData*)b, _new_ptr);
        }
    }

    /// <summary>
    /// Treats the first 8 bytes at b as a GCHandle value and points that handle at t. The handle
    /// itself is neither allocated nor freed here, so whoever created it still owns it; only the
    /// object it refers to changes. The same b is returned so a caller can keep working on the
    /// holder. DebuggerStepThrough makes the debugger step over this helper.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static AboutDialogHandleData* SetHandleTarget(AboutDialogHandleData* b, SnagitCommonDotNet.About.IAboutDialog t)
    {
        // Reads a 64-bit value from b, which fits an IntPtr only in a 64-bit process.
        // GCHandle.FromIntPtr throws InvalidOperationException when the value is zero, so the
        // holder must already contain an allocated handle.
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        // Assigning Target replaces the referenced object without disposing the previous one;
        // ResetHandle does the disposing before it calls a setter like this. A null t leaves the
        // handle allocated but empty.
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Same GCHandle rewrite for the registry-config holder. The leading word must already hold a
    /// live handle.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static RegistryHandleData* SetHandleTarget(RegistryHandleData* b, SnagitCommonDotNet.Registry.IRegistryConfig t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Same GCHandle rewrite for the video-from-images holder, and b is returned unchanged.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static VideoFromImagesHandleData* SetHandleTarget(VideoFromImagesHandleData* b, SnagitCommonDotNet.VideoFromImages.IVideoFromImagesInterop t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Same GCHandle rewrite for the output-manager holder.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static OutputManagerHandleData* SetHandleTarget(OutputManagerHandleData* b, SnagitCommonDotNet.Outputs.IOutputManagerInterop t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Same GCHandle rewrite for the output-id provider holder.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static OutputIdProviderHandleData* SetHandleTarget(OutputIdProviderHandleData* b, SnagitCommonDotNet.Outputs.IOutputIdProvider t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Same GCHandle rewrite for the sharing-state holder.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static SharingStateHandleData* SetHandleTarget(SharingStateHandleData* b, SnagitCommonDotNet.Outputs.ISharingStateInterop t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Same GCHandle rewrite for the outputter holder.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static OutputterHandleData* SetHandleTarget(OutputterHandleData* b, SnagitCommonDotNet.Outputs.IOutputterInterop t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Called by the matching ResetHandle after any old target has been disposed; it only swaps the
    /// referenced object.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static OutputInstallerHandleData* SetHandleTarget(OutputInstallerHandleData* b, SnagitCommonDotNet.Outputs.IOutputInstallerInterop t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Called by the app-utilities ResetHandle once the old target has been dealt with.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static DotNetAppUtilsHandleData* SetHandleTarget(DotNetAppUtilsHandleData* b, SnagitCommonDotNet.Utilities.IDotNetAppUtils t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Called by the window-utility ResetHandle; a zero handle word makes FromIntPtr throw before
    /// Target is touched.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static WindowUtilHandleData* SetHandleTarget(WindowUtilHandleData* b, SnagitCommonDotNet.Utilities.IWindowUtil t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Called by the feature-switch ResetHandle with the replacement object, which may be null.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static FeatureSwitchHandleData* SetHandleTarget(FeatureSwitchHandleData* b, SnagitCommonDotNet.FeatureSwitch.IFeatureSwitch t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Called by the share-history ResetHandle after the identity check has found a different
    /// object.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static ShareHistoryHandleData* SetHandleTarget(ShareHistoryHandleData* b, SnagitCommonDotNet.ShareHistory.IShareHistoryInterop t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Called by the toaster ResetHandle; returns b so the result refers to the same holder.
    /// </summary>
    [global::System.Security.SecurityCritical]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static ToasterHandleData* SetHandleTarget(ToasterHandleData* b, SnagitCommonDotNet.IToasterInterop t)
    {
        GCHandle __gcHandle = GCHandle.FromIntPtr(new IntPtr(*(long*)b));
        __gcHandle.Target = t;
        return b;
    }

    /// <summary>
    /// Reinterprets the leading 64-bit word of the holder at b as the controller interface pointer.
    /// Nothing in the holder is changed, and a zero word yields a null pointer.
    /// </summary>
    internal static GeneratedClasses.ITrackerbirdController* GetTrackerbirdController(std.NativeBlock16A* b)
    {
        return (GeneratedClasses.ITrackerbirdController*)*(long*)b;
    }

    /// <summary>
    /// Reads the first word of the pointer holder as the output-manager controller pointer; no
    /// other bytes of the holder are consulted.
    /// </summary>
    internal static GeneratedClasses.IProgramOutputManagerController* GetProgramOutputManagerController(std.ProgramOutputManagerControllerPtr* b)
    {
        return (GeneratedClasses.IProgramOutputManagerController*)*(long*)b;
    }

    /// <summary>
    /// Same leading-word read for the feature-switch controller holder.
    /// </summary>
    internal static GeneratedClasses.IFeatureSwitchController* GetFeatureSwitchController(std.FeatureSwitchControllerPtr* b)
    {
        return (GeneratedClasses.IFeatureSwitchController*)*(long*)b;
    }

    /// <summary>
    /// Same leading-word read for the app-utilities controller holder.
    /// </summary>
    internal static GeneratedClasses.IAppUtilsController* GetAppUtilsController(std.AppUtilsControllerPtr* b)
    {
        return (GeneratedClasses.IAppUtilsController*)*(long*)b;
    }

    /// <summary>
    /// Same leading-word read for the IPC-notify controller holder.
    /// </summary>
    internal static GeneratedClasses.IIPCNotifyController* GetIpcNotifyController(std.IpcNotifyControllerPtr* b)
    {
        return (GeneratedClasses.IIPCNotifyController*)*(long*)b;
    }

    /// <summary>
    /// Same leading-word read for the redirect holder.
    /// </summary>
    internal static GeneratedClasses.IRedirect* GetRedirect(std.RedirectPtr* b)
    {
        return (GeneratedClasses.IRedirect*)*(long*)b;
    }

    /// <summary>
    /// Same leading-word read for the output controller holder.
    /// </summary>
    internal static GeneratedClasses.IOutputController* GetOutputController(std.OutputControllerPtr* b)
    {
        return (GeneratedClasses.IOutputController*)*(long*)b;
    }

    /// <summary>
    /// Same leading-word read for the import controller holder.
    /// </summary>
    internal static GeneratedClasses.IImportController* GetImportController(std.ImportControllerPtr* b)
    {
        return (GeneratedClasses.IImportController*)*(long*)b;
    }

    /// <summary>
    /// Same leading-word read for the built-in output handler holder.
    /// </summary>
    internal static GeneratedClasses.IBuiltInOutputHandler* GetBuiltInOutputHandler(std.BuiltInOutputHandlerPtr* b)
    {
        return (GeneratedClasses.IBuiltInOutputHandler*)*(long*)b;
    }

    /// <summary>
    /// Reads the first 8 bytes of the 16-byte block as the video-from-images controller pointer;
    /// the second 8 bytes are ignored.
    /// </summary>
    internal static GeneratedClasses.IVideoFromImagesController* GetVideoFromImagesController(std.NativeBlock16B* b)
    {
        return (GeneratedClasses.IVideoFromImagesController*)*(long*)b;
    }

    internal static GeneratedClasses.IAboutDialogController* GetAboutDialogController(std.AboutDialogControllerPtr* b)
    {
        return (GeneratedClasses.IAboutDialogController*)*(long*)b;
    }

    /// <summary>
    /// The pair overloads read the same leading word as the single-holder ones, so the controller
    /// pointer is taken to be the first member of the pair. If the layout put it anywhere else, the
    /// returned value would be wrong.
    /// </summary>
    internal static GeneratedClasses.IAboutDialogController* GetAboutDialogController(std.AboutDialogControllerPair* b)
    {
        return (GeneratedClasses.IAboutDialogController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the video-from-images pointer is expected at offset 0 of the pair.
    /// </summary>
    internal static GeneratedClasses.IVideoFromImagesController* GetVideoFromImagesController(std.VideoFromImagesControllerPair* b)
    {
        return (GeneratedClasses.IVideoFromImagesController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the built-in handler pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IBuiltInOutputHandler* GetBuiltInOutputHandler(std.BuiltInOutputHandlerPair* b)
    {
        return (GeneratedClasses.IBuiltInOutputHandler*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the import controller pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IImportController* GetImportController(std.ImportControllerPair* b)
    {
        return (GeneratedClasses.IImportController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the output controller pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IOutputController* GetOutputController(std.OutputControllerPair* b)
    {
        return (GeneratedClasses.IOutputController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the redirect pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IRedirect* GetRedirect(std.RedirectPair* b)
    {
        return (GeneratedClasses.IRedirect*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the IPC-notify controller pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IIPCNotifyController* GetIpcNotifyController(std.IpcNotifyControllerPair* b)
    {
        return (GeneratedClasses.IIPCNotifyController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the app-utilities controller pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IAppUtilsController* GetAppUtilsController(std.AppUtilsControllerPair* b)
    {
        return (GeneratedClasses.IAppUtilsController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the feature-switch controller pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IFeatureSwitchController* GetFeatureSwitchController(std.FeatureSwitchControllerPair* b)
    {
        return (GeneratedClasses.IFeatureSwitchController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload: the output-manager controller pointer is expected at offset 0.
    /// </summary>
    internal static GeneratedClasses.IProgramOutputManagerController* GetProgramOutputManagerController(std.ProgramOutputManagerControllerPair* b)
    {
        return (GeneratedClasses.IProgramOutputManagerController*)*(long*)b;
    }

    /// <summary>
    /// Pair overload that reads the leading word of the pair as the controller pointer, like the
    /// 16-byte block overload above.
    /// </summary>
    internal static GeneratedClasses.ITrackerbirdController* GetTrackerbirdController(std.TrackerbirdControllerPair* b)
    {
        return (GeneratedClasses.ITrackerbirdController*)*(long*)b;
    }

    internal static void ReleaseStringListContainer(std.StringListContainerDeleter* _This, GeneratedClasses.CStringListContainer* _Ptr)
    {
    }

    internal static void ReleaseStringListContainer(std.StringListContainerDeleter* deleter, GeneratedClasses.CStringListContainer* container, std.TagDestructive tag)
    {
    }

    /// <summary>
    /// Returns null for every count base and every type_info passed in, so any caller asking for a
    /// deleter this way gets none.
    /// </summary>
    internal static void* GetDeleter(std._Ref_count_base* b, type_info* type)
    {
        return null;
    }

    /// <summary>
    /// Forwarding is an identity operation on the pointer; the allocator it points to is neither
    /// copied nor changed.
    /// </summary>
    internal static std.CharAllocator* ForwardAllocator(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// A move is also just the same pointer handed back, so source and result share one allocator.
    /// </summary>
    internal static std.CharAllocator* MoveAllocator(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Gives back the address it was given, with no dereference.
    /// </summary>
    internal static std.StringValue* AddressOfStringValue(std.StringValue* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns the limits pointer unchanged.
    /// </summary>
    internal static std.DifferenceLimits* ForwardLimits(std.DifferenceLimits* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns ulong.MaxValue for any allocator, which is larger than the long.MaxValue reported by
    /// GetMaxDifference, so the difference limit is the smaller of the two.
    /// </summary>
    internal static ulong GetMaxCharCount(std.CharAllocator* allocator)
    {
        return ulong.MaxValue;
    }

    /// <summary>
    /// The pair pointer is reused as the allocator pointer, so the allocator is taken to sit at
    /// offset 0 of the pair.
    /// </summary>
    internal static std.CharAllocator* GetAllocator(std.StringPairA* b)
    {
        return (std.CharAllocator*)b;
    }

    internal static std.CharAllocator* GetAllocator(std.StringPairB* b)
    {
        return (std.CharAllocator*)b;
    }

    /// <summary>
    /// 9223372036854775807 is long.MaxValue (2^63 - 1), the largest count a signed 64-bit
    /// difference can hold. It is returned whatever limits object is passed.
    /// </summary>
    internal static ulong GetMaxDifference(std.DifferenceLimits* b)
    {
        return 9223372036854775807ul;
    }

    /// <summary>
    /// Returns a pointer to the larger value, not the value itself. Ties go to _Left: with 5 and 5
    /// the result is _Left, and with 3 and 7 it is _Right. Both pointers must be non-null.
    /// </summary>
    internal static ulong* MaxOf(ulong* _Left, ulong* _Right)
    {
        return *_Left >= *_Right ? _Left : _Right;
    }

    /// <summary>
    /// Requests _Count bytes with element size and alignment both 1, because each sbyte is one
    /// byte; 16 characters means 16 bytes. The allocator argument is not used.
    /// </summary>
    internal static sbyte* AllocateChars(std.CharAllocator* b, ulong _Count)
    {
        return (sbyte*)AllocateAligned(_Count, 1ul, 1ul);
    }

    /// <summary>
    /// Returns the address of the character pointer unchanged.
    /// </summary>
    internal static sbyte** ForwardCharPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the 8-byte pointer value from b into _Ptr. Nothing is allocated and the allocator is
    /// ignored, so afterwards _Ptr and b refer to the same buffer.
    /// </summary>
    internal static void ConstructCharPointer(std.CharAllocator* allocator, sbyte** _Ptr, sbyte** b)
    {
        *(long*)_Ptr = *(long*)b;
    }

    internal static void ClearPair(std.StringPairB* b)
    {
    }

    /// <summary>
    /// The const view uses the same offset-0 cast as GetAllocator, so both return the same address
    /// for the same pair.
    /// </summary>
    internal static std.CharAllocator* GetConstAllocator(std.StringPairA* b)
    {
        return (std.CharAllocator*)b;
    }

    /// <summary>
    /// Same offset-0 cast as the non-const overload for this pair type.
    /// </summary>
    internal static std.CharAllocator* GetConstAllocator(std.StringPairB* b)
    {
        return (std.CharAllocator*)b;
    }

    internal static void DestroyCharPointer(std.CharAllocator* allocator, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Yields the address passed in; the character pointer stored there is not read.
    /// </summary>
    internal static sbyte** AddressOfCharPointer(sbyte** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Passes the same element size and alignment of 1 that AllocateChars uses, so _Count should be
    /// the count originally allocated for _Ptr.
    /// </summary>
    internal static void DeallocateChars(std.CharAllocator* b, sbyte* _Ptr, ulong _Count)
    {
        DeallocateAligned(_Ptr, _Count, 1ul, 1ul);
    }

    /// <summary>
    /// Returns the allocator address as given.
    /// </summary>
    internal static std.CharAllocator* AddressOfAllocator(std.CharAllocator* b)
    {
        return b;
    }

    /// <summary>
    /// Returns the buffer address as given, with no offset.
    /// </summary>
    internal static std.StringValue._Bxty* AddressOfBuffer(std.StringValue._Bxty* b)
    {
        return b;
    }

    internal static void DestroyBuffer(std.StringValue._Bxty* b)
    {
    }

    internal static void DestroyStringValue(std.StringValue* b)
    {
    }

    internal static void DestroyPair(std.StringPairA* b)
    {
    }

    internal static void DestroyPair(std.StringPairB* b)
    {
    }

    /// <summary>
    /// The string value view also starts at offset 0, at the same address as the allocator view
    /// from GetAllocator.
    /// </summary>
    internal static std.StringValue* GetStringValue(std.StringPairA* b)
    {
        return (std.StringValue*)b;
    }

    /// <summary>
    /// Same offset-0 cast for the other pair type; GetConstStringValue returns the identical
    /// address.
    /// </summary>
    internal static std.StringValue* GetStringValue(std.StringPairB* b)
    {
        return (std.StringValue*)b;
    }

    /// <summary>
    /// Copies one byte from _Right into _Left; both must point to valid memory.
    /// </summary>
    internal static void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// The pointer is already raw, so it is returned as is.
    /// </summary>
    internal static sbyte* ToRawPointer(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Const counterpart of GetStringValue; the result is the same address as the input pair.
    /// </summary>
    internal static std.StringValue* GetConstStringValue(std.StringPairA* b)
    {
        return (std.StringValue*)b;
    }

    internal static std.StringValue* GetConstStringValue(std.StringPairB* b)
    {
        return (std.StringValue*)b;
    }

    internal static GeneratedClasses.CInteropColor* ToNativeInteropColor(SnagitCommonDotNet.InteropColor source)
    {
        if (source is null)
        {
            return null;
        }

        // The 24 must match the native size of the color type; the same number is passed to delete
        // below so the free matches the allocation.
        var dest = (GeneratedClasses.CInteropColor*)@new(24ul);
        try
        {
            // When @new returns null, construction is skipped and the null pointer is what reaches
            // CopyToUnmanaged.
            if (dest != null)
            {
                // The constructor's return value replaces dest, so the pointer used afterwards is
                // whatever alloc_CInteropColor hands back.
                dest = alloc_CInteropColor(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 24ul);
            // A bare throw rethrows the same exception with its stack trace intact, after the
            // block has been released.
            throw;
        }

        // The result is whatever CopyToUnmanaged returns for the constructed block.
        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Null in gives null out. Otherwise a new managed color made with its parameterless
    /// constructor is filled from the native fields by CopyFromUnmanaged.
    /// </summary>
    internal static SnagitCommonDotNet.InteropColor ToManagedInteropColor(GeneratedClasses.CInteropColor* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.InteropColor());
    }

    /// <summary>
    /// Both branches return dest as passed in, so the result is always the caller's object with no
    /// fields read from source.
    /// </summary>
    internal static WPFCommonViewModel.ViewModel.ViewModelBase CopyFromUnmanaged(GeneratedClasses.CViewModelBase* source, WPFCommonViewModel.ViewModel.ViewModelBase dest)
    {
        if (source == null)
        {
            return dest;
        }

        return dest;
    }

    /// <summary>
    /// Same allocate, construct and copy sequence as ToNativeInteropColor, with a 48-byte native
    /// block.
    /// </summary>
    internal static GeneratedClasses.CProgramOutputSettings* ToNativeProgramOutputSettings(SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings source)
    {
        if (source is null)
        {
            return null;
        }

        // Size 48 appears twice, here and in the delete below, and the two must stay equal.
        var dest = (GeneratedClasses.CProgramOutputSettings*)@new(48ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CProgramOutputSettings(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 48ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Returns null for a null pointer, or else a freshly constructed managed settings object
    /// filled by CopyFromUnmanaged.
    /// </summary>
    internal static SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings ToManagedProgramOutputSettings(GeneratedClasses.CProgramOutputSettings* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings());
    }

    /// <summary>
    /// Dispatches on the runtime type. Each known derived settings type is converted by its own
    /// ToNative method, and that result is cast back to the base pointer. Only a source matching
    /// none of them gets a 24-byte base block. The checks run in the order written, so if one
    /// listed type derived from another listed later, the earlier test would win.
    /// </summary>
    internal static GeneratedClasses.CEffectSettings* ToNativeEffectSettings(SnagitCommonDotNet.EffectVms.EffectSettings source)
    {
        if (source is null)
        {
            return null;
        }

        // The is test also matches subclasses, so anything derived from image resolution is
        // converted by the image-resolution method.
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution)
        {
            // The pointer cast reinterprets the derived block's address as the base type with no
            // adjustment, so the base part must start at offset 0 of each derived block.
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsImageResolution(source as SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsPageCurl(source as SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsPerspectiveShear(source as SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsSpotlightMagnify(source as SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsBorder)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsBorder(source as SnagitCommonDotNet.EffectVms.EffectSettingsBorder);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsCaption)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsCaption(source as SnagitCommonDotNet.EffectVms.EffectSettingsCaption);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsColorAdjustment(source as SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsColorReplacement(source as SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsEdge)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsEdge(source as SnagitCommonDotNet.EffectVms.EffectSettingsEdge);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsFilter)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsFilter(source as SnagitCommonDotNet.EffectVms.EffectSettingsFilter);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsRotation)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsRotation(source as SnagitCommonDotNet.EffectVms.EffectSettingsRotation);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsScale)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsScale(source as SnagitCommonDotNet.EffectVms.EffectSettingsScale);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsShadow)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsShadow(source as SnagitCommonDotNet.EffectVms.EffectSettingsShadow);
        }

        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsTrim)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsTrim(source as SnagitCommonDotNet.EffectVms.EffectSettingsTrim);
        }

        // Watermark is the last derived type checked; anything not caught by now is treated as
        // plain base settings.
        if (source is SnagitCommonDotNet.EffectVms.EffectSettingsWatermark)
        {
            return (GeneratedClasses.CEffectSettings*)ToNativeEffectSettingsWatermark(source as SnagitCommonDotNet.EffectVms.EffectSettingsWatermark);
        }

        // Reached only when no derived test matched, so a base settings object gets its own
        // 24-byte block.
        var dest = (GeneratedClasses.CEffectSettings*)@new(24ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettings(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 24ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// As with the view-model overload, both paths return dest untouched, so a non-null source
    /// changes nothing in it.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectSettings CopyFromUnmanaged(GeneratedClasses.CEffectSettings* source, SnagitCommonDotNet.EffectVms.EffectSettings dest)
    {
        if (source == null)
        {
            return dest;
        }

        return dest;
    }

    /// <summary>
    /// Uses a 32-byte block; a null source returns null before anything is allocated.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsImageResolution* ToNativeEffectSettingsImageResolution(SnagitCommonDotNet.EffectVms.EffectSettingsImageResolution source)
    {
        if (source is null)
        {
            return null;
        }

        // The 32 here and in the delete must agree with each other.
        var dest = (GeneratedClasses.CEffectSettingsImageResolution*)@new(32ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsImageResolution(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 32ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Page-curl conversion also uses a 32-byte block, built with the same try, construct and
    /// rethrow pattern.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsPageCurl* ToNativeEffectSettingsPageCurl(SnagitCommonDotNet.EffectVms.EffectSettingsPageCurl source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsPageCurl*)@new(32ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsPageCurl(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 32ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Perspective shear takes a 96-byte block. On a constructor failure those 96 bytes are deleted
    /// before the exception propagates.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsPerspectiveShear* ToNativeEffectSettingsPerspectiveShear(SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsPerspectiveShear*)@new(96ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsPerspectiveShear(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 96ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// The round trip back creates a new managed shear object and lets CopyFromUnmanaged copy the
    /// native fields into it.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear ToManagedEffectSettingsPerspectiveShear(GeneratedClasses.CEffectSettingsPerspectiveShear* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsPerspectiveShear());
    }

    /// <summary>
    /// The spotlight-magnify block is 72 bytes; alloc_CEffectSettingsSpotlightMagnify constructs it
    /// before the copy.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsSpotlightMagnify* ToNativeEffectSettingsSpotlightMagnify(SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsSpotlightMagnify*)@new(72ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsSpotlightMagnify(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 72ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// A null native pointer maps to null; any other pointer produces a new managed
    /// spotlight-magnify object.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify ToManagedEffectSettingsSpotlightMagnify(GeneratedClasses.CEffectSettingsSpotlightMagnify* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsSpotlightMagnify());
    }

    /// <summary>
    /// Border settings use a 96-byte block, the same size as shear and caption.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsBorder* ToNativeEffectSettingsBorder(SnagitCommonDotNet.EffectVms.EffectSettingsBorder source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsBorder*)@new(96ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsBorder(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 96ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Returns a new managed border object filled from source, or null when source is null.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectSettingsBorder ToManagedEffectSettingsBorder(GeneratedClasses.CEffectSettingsBorder* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsBorder());
    }

    /// <summary>
    /// Caption settings use a 96-byte block. The caption options below are converted by their own
    /// method with a larger 144-byte block.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsCaption* ToNativeEffectSettingsCaption(SnagitCommonDotNet.EffectVms.EffectSettingsCaption source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsCaption*)@new(96ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsCaption(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 96ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Creates a new managed caption settings object and fills it from the native block.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectSettingsCaption ToManagedEffectSettingsCaption(GeneratedClasses.CEffectSettingsCaption* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsCaption());
    }

    internal static GeneratedClasses.CCaptionOptions* ToNativeCaptionOptions(SnagitCommonDotNet.EffectVms.CaptionOptions source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CCaptionOptions*)@new(144ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CCaptionOptions(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 144ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// A null native pointer returns null; otherwise a new caption options object is filled from
    /// the native data.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.CaptionOptions ToManagedCaptionOptions(GeneratedClasses.CCaptionOptions* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.CaptionOptions());
    }

    /// <summary>
    /// Color adjustment uses a 64-byte block, freed with the same size if construction throws.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsColorAdjustment* ToNativeEffectSettingsColorAdjustment(SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsColorAdjustment*)@new(64ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsColorAdjustment(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 64ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Builds the managed color adjustment object from the native block through CopyFromUnmanaged.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment ToManagedEffectSettingsColorAdjustment(GeneratedClasses.CEffectSettingsColorAdjustment* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsColorAdjustment());
    }

    /// <summary>
    /// Color replacement settings take 48 bytes, while the single color replacement entry below
    /// takes 64.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsColorReplacement* ToNativeEffectSettingsColorReplacement(SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsColorReplacement*)@new(48ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsColorReplacement(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 48ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// A null pointer gives null; otherwise a new managed color replacement settings object is
    /// filled.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement ToManagedEffectSettingsColorReplacement(GeneratedClasses.CEffectSettingsColorReplacement* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsColorReplacement());
    }

    /// <summary>
    /// A single color replacement entry is converted into a 64-byte native block of its own.
    /// </summary>
    internal static GeneratedClasses.CEffectColorReplacement* ToNativeEffectColorReplacement(SnagitCommonDotNet.EffectVms.EffectColorReplacement source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectColorReplacement*)@new(64ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectColorReplacement(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 64ul);
            throw;
        }

        return CopyToUnmanaged(source, dest);
    }

    /// <summary>
    /// Converts one native color replacement entry back into a new managed object, or returns null
    /// for a null pointer.
    /// </summary>
    internal static SnagitCommonDotNet.EffectVms.EffectColorReplacement ToManagedEffectColorReplacement(GeneratedClasses.CEffectColorReplacement* source)
    {
        if (source == null)
        {
            return null;
        }

        return CopyFromUnmanaged(source, new SnagitCommonDotNet.EffectVms.EffectColorReplacement());
    }

    /// <summary>
    /// Edge settings use a 112-byte block, which is allocated, constructed and then filled in that
    /// order.
    /// </summary>
    internal static GeneratedClasses.CEffectSettingsEdge* ToNativeEffectSettingsEdge(SnagitCommonDotNet.EffectVms.EffectSettingsEdge source)
    {
        if (source is null)
        {
            return null;
        }

        var dest = (GeneratedClasses.CEffectSettingsEdge*)@new(112ul);
        try
        {
            if (dest != null)
            {
                dest = alloc_CEffectSettingsEdge(dest);
            }
            else
            {
                dest = null;
            }
        }
        catch
        {
            // free the memory if the constructor throws
            delete(dest, 112ul);
            throw;
        }

        // The constructed edge block goes to CopyToUnmanaged, and its return value is the method's
        // result.
        return CopyToUnmanaged(source, dest);
    }
}
#pragma warning restore 0618
