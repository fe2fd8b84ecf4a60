internal partial class Module1 {
    /// <summary>
    /// Turns a native edge-settings object into a new managed EffectSettingsEdge. A null pointer
    /// gives null. Otherwise FillManaged copies the native fields into a fresh instance and hands
    /// that instance back, so the caller never gets an object shared with an earlier call.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsEdge ToManagedEffectSettingsEdge(GeneratedClasses.CEffectSettingsEdge* source) {
        // Null is checked first so FillManaged is never handed a null native pointer.
        if (source == null) {
            return null;
        }
        return FillManaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsEdge());
    }
    /// <summary>
    /// Builds a native copy of a managed EffectSettingsFilter in four steps: allocate raw memory,
    /// construct the native object in place, release the memory if construction throws, then copy
    /// the managed fields in with FillNative. A null source returns null and allocates nothing.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsFilter* ToNativeEffectSettingsFilter(SnagitCommonDotNet.EffectVms.EffectSettingsFilter source) {
        // The cast to object forces a reference comparison, so any equality operator the managed
        // type may define is not run.
        if ((object)source == null) {
            return null;
        }
        // The byte count here must match the one given to Deallocate below. If the two differ, the
        // failure path frees a block of the wrong size.
        GeneratedClasses.CEffectSettingsFilter* b = (GeneratedClasses.CEffectSettingsFilter*)Allocate(32ul);
        // This flag records whether construction finished. It is set only after the constructor
        // returns, so the finally block can tell an exception apart from normal exit.
        bool l = false;
        GeneratedClasses.CEffectSettingsFilter* h;
        try {
            // If Allocate returned null, no constructor runs, and FillNative below receives a null
            // native pointer.
            if (b != null) {
                h = ConstructEffectSettingsFilter(b);
            } else {
                h = null;
            }
            // Nothing can throw between construction and this assignment, so a true flag means the
            // memory now belongs to a built object.
            l = true;
        } finally {
            // Runs only when ConstructEffectSettingsFilter threw. The raw block is freed, and the
            // exception keeps propagating because there is no catch.
            if (!l) {
                Deallocate((void*)b, 32ul);
            }
        }
        // FillNative runs after the try block, so its exceptions do not trigger the deallocation
        // above. The caller receives the constructed object with the managed values copied in.
        return FillNative(source, h);
    }
    /// <summary>
    /// Follows the same allocate, construct, fill sequence as the filter conversion, here for
    /// rotation settings in a 32-byte block. Null input gives null.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsRotation* ToNativeEffectSettingsRotation(SnagitCommonDotNet.EffectVms.EffectSettingsRotation source) {
        if ((object)source == null) {
            return null;
        }
        // Allocate and the failure-path Deallocate both use the same size, 32 bytes.
        GeneratedClasses.CEffectSettingsRotation* b = (GeneratedClasses.CEffectSettingsRotation*)Allocate(32ul);
        bool l = false;
        GeneratedClasses.CEffectSettingsRotation* h;
        try {
            if (b != null) {
                h = ConstructEffectSettingsRotation(b);
            } else {
                h = null;
            }
            // The flag becomes true only once the placement construction has succeeded.
            l = true;
        } finally {
            if (!l) {
                Deallocate((void*)b, 32ul);
            }
        }
        // The rotation values are copied from the managed source into the newly constructed native
        // object.
        return FillNative(source, h);
    }
    /// <summary>
    /// Converts managed scale settings to native form. It uses a 48-byte block but otherwise
    /// follows the filter pattern step for step.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsScale* ToNativeEffectSettingsScale(SnagitCommonDotNet.EffectVms.EffectSettingsScale source) {
        if ((object)source == null) {
            return null;
        }
        // The size passed here is repeated in the cleanup call below. Both must change together if
        // the native layout grows.
        GeneratedClasses.CEffectSettingsScale* b = (GeneratedClasses.CEffectSettingsScale*)Allocate(48ul);
        bool l = false;
        GeneratedClasses.CEffectSettingsScale* h;
        try {
            if (b != null) {
                h = ConstructEffectSettingsScale(b);
            } else {
                h = null;
            }
            l = true;
        } finally {
            // The 48-byte block is released only on a construction exception, never on success.
            if (!l) {
                Deallocate((void*)b, 48ul);
            }
        }
        return FillNative(source, h);
    }
    /// <summary>
    /// Reverse direction for scale settings: a non-null native pointer is read into a newly created
    /// managed EffectSettingsScale through FillManaged.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsScale ToManagedEffectSettingsScale(GeneratedClasses.CEffectSettingsScale* source) {
        if (source == null) {
            return null;
        }
        return FillManaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsScale());
    }
    /// <summary>
    /// Native conversion for shadow settings, using a 56-byte block with the same guard so that a
    /// failed construction does not leak memory.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsShadow* ToNativeEffectSettingsShadow(SnagitCommonDotNet.EffectVms.EffectSettingsShadow source) {
        if ((object)source == null) {
            return null;
        }
        // 56 bytes are requested. The cleanup path below frees exactly this count.
        GeneratedClasses.CEffectSettingsShadow* b = (GeneratedClasses.CEffectSettingsShadow*)Allocate(56ul);
        bool l = false;
        GeneratedClasses.CEffectSettingsShadow* h;
        try {
            if (b != null) {
                h = ConstructEffectSettingsShadow(b);
            } else {
                h = null;
            }
            // Marks the constructed state. Once this flag is set, the memory is no longer freed by
            // this method.
            l = true;
        } finally {
            if (!l) {
                Deallocate((void*)b, 56ul);
            }
        }
        return FillNative(source, h);
    }
    /// <summary>
    /// Creates a managed EffectSettingsShadow from native memory and returns null for a null
    /// pointer, the same way as the other ToManaged helpers.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsShadow ToManagedEffectSettingsShadow(GeneratedClasses.CEffectSettingsShadow* source) {
        if (source == null) {
            return null;
        }
        return FillManaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsShadow());
    }
    /// <summary>
    /// Native conversion for trim settings in a 48-byte block, guarded against construction
    /// failure.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsTrim* ToNativeEffectSettingsTrim(SnagitCommonDotNet.EffectVms.EffectSettingsTrim source) {
        if ((object)source == null) {
            return null;
        }
        // This size must match the Deallocate call in the finally block.
        GeneratedClasses.CEffectSettingsTrim* b = (GeneratedClasses.CEffectSettingsTrim*)Allocate(48ul);
        bool l = false;
        GeneratedClasses.CEffectSettingsTrim* h;
        try {
            if (b != null) {
                h = ConstructEffectSettingsTrim(b);
            } else {
                h = null;
            }
            l = true;
        } finally {
            if (!l) {
                Deallocate((void*)b, 48ul);
            }
        }
        return FillNative(source, h);
    }
    /// <summary>
    /// Reads native trim settings into a new managed EffectSettingsTrim. A null pointer gives null.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsTrim ToManagedEffectSettingsTrim(GeneratedClasses.CEffectSettingsTrim* source) {
        if (source == null) {
            return null;
        }
        return FillManaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsTrim());
    }
    /// <summary>
    /// Native conversion for watermark settings. It uses the largest block in this group, 96 bytes,
    /// and the same construct-then-fill order.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsWatermark* ToNativeEffectSettingsWatermark(SnagitCommonDotNet.EffectVms.EffectSettingsWatermark source) {
        // Both pointers are declared before the null check. h is assigned on every path through
        // the try block, so it is definitely assigned when FillNative is reached.
        GeneratedClasses.CEffectSettingsWatermark* b, h;
        if ((object)source == null) {
            return null;
        }
        b = (GeneratedClasses.CEffectSettingsWatermark*)Allocate(96ul);
        // Here n plays the role the flag l plays in the earlier converters: it stays false unless
        // construction completes.
        bool n = false;
        try {
            if (b != null) {
                h = ConstructEffectSettingsWatermark(b);
            } else {
                h = null;
            }
            n = true;
        } finally {
            // The 96-byte block is freed only when ConstructEffectSettingsWatermark threw before n
            // was set.
            if (!n) {
                Deallocate((void*)b, 96ul);
            }
        }
        return FillNative(source, h);
    }
    /// <summary>
    /// Builds a managed EffectSettingsWatermark from native memory, or returns null for a null
    /// pointer.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.EffectVms.EffectSettingsWatermark ToManagedEffectSettingsWatermark(GeneratedClasses.CEffectSettingsWatermark* source) {
        if (source == null) {
            return null;
        }
        return FillManaged(source, new SnagitCommonDotNet.EffectVms.EffectSettingsWatermark());
    }
    /// <summary>
    /// Converts a managed DocumentInfo into a native object in a 64-byte block. Construction is
    /// guarded and the fields are then copied with FillNative.
    /// </summary>
    internal static unsafe GeneratedClasses.CDocumentInfo* ToNativeDocumentInfo(SnagitCommonDotNet.Outputs.DocumentInfo source) {
        GeneratedClasses.CDocumentInfo* b, h;
        if ((object)source == null) {
            return null;
        }
        // The 64-byte request must stay in step with the Deallocate call below.
        b = (GeneratedClasses.CDocumentInfo*)Allocate(64ul);
        bool n = false;
        try {
            if (b != null) {
                h = ConstructDocumentInfo(b);
            } else {
                h = null;
            }
            n = true;
        } finally {
            // If the DocumentInfo constructor throws, the raw allocation is returned before the
            // exception leaves this method.
            if (!n) {
                Deallocate((void*)b, 64ul);
            }
        }
        return FillNative(source, h);
    }
    /// <summary>
    /// Creates a managed DocumentInfo from native memory. A null pointer maps to null.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.Outputs.DocumentInfo ToManagedDocumentInfo(GeneratedClasses.CDocumentInfo* source) {
        if (source == null) {
            return null;
        }
        return FillManaged(source, new SnagitCommonDotNet.Outputs.DocumentInfo());
    }
    /// <summary>
    /// Converts a managed StringListContainer to a native object in a 32-byte block, using the same
    /// guarded construction.
    /// </summary>
    internal static unsafe GeneratedClasses.CStringListContainer* ToNativeStringListContainer(SnagitCommonDotNet.Outputs.StringListContainer source) {
        GeneratedClasses.CStringListContainer* b, h;
        if ((object)source == null) {
            return null;
        }
        b = (GeneratedClasses.CStringListContainer*)Allocate(32ul);
        bool n = false;
        try {
            if (b != null) {
                h = ConstructStringListContainer(b);
            } else {
                h = null;
            }
            n = true;
        } finally {
            // Cleanup for a failed StringListContainer construction. The size matches the
            // allocation.
            if (!n) {
                Deallocate((void*)b, 32ul);
            }
        }
        return FillNative(source, h);
    }
    /// <summary>
    /// Reads a native string-list container into a new managed StringListContainer. A null pointer
    /// maps to null.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.Outputs.StringListContainer ToManagedStringListContainer(GeneratedClasses.CStringListContainer* source) {
        if (source == null) {
            return null;
        }
        return FillManaged(source, new SnagitCommonDotNet.Outputs.StringListContainer());
    }
    /// <summary>
    /// Reads the raw pointer held in the first word of the color-replacement holder. Ownership
    /// stays with the holder.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectColorReplacement* GetPointer(std.ColorReplacementPtr* b) {
        return *(GeneratedClasses.CEffectColorReplacement**)b;
    }
    /// <summary>
    /// Computes the address of element _Pos. The first 8 bytes of the block hold the base address,
    /// and each element takes 8 bytes. For example, _Pos 3 gives base + 24. No bounds check is
    /// made, so the caller must keep _Pos below the element count.
    /// </summary>
    internal static unsafe ATL.ElementPointer* ElementAt(std.NativeBlock24A* b, ulong _Pos) {
        return (ATL.ElementPointer*)((long)(_Pos * 8ul) + *(long*)b);
    }
    /// <summary>
    /// Appends one element by forwarding to EmplaceBack, which does any growth and copying.
    /// </summary>
    internal static unsafe void PushBack(std.NativeBlock24A* b, ATL.ElementPointer* _Val) {
        EmplaceBack(b, _Val);
    }
    /// <summary>
    /// Same address arithmetic as the other ElementAt overloads, but with 4-byte Direction
    /// elements. For example, _Pos 5 gives base + 20. The range is not checked.
    /// </summary>
    internal static unsafe GeneratedEnums.Direction.Direction* ElementAt(std.NativeBlock24B* b, ulong _Pos) {
        return (GeneratedEnums.Direction.Direction*)((long)(_Pos * 4ul) + *(long*)b);
    }
    internal static unsafe void PushBack(std.NativeBlock24B* b, GeneratedEnums.Direction.Direction* _Val) {
        EmplaceBack(b, _Val);
    }
    /// <summary>
    /// Element address for 16-byte ObjectItem entries. For example, _Pos 2 gives base + 32, taken
    /// from the base address stored in the first word.
    /// </summary>
    internal static unsafe std.ObjectItem* ElementAt(std.NativeBlock24C* b, ulong _Pos) {
        return (std.ObjectItem*)((long)(_Pos * 16ul) + *(long*)b);
    }
    internal static unsafe void PushBack(std.NativeBlock24C* b, std.ObjectItem* _Val) {
        EmplaceBack(b, _Val);
    }
    /// <summary>
    /// Reads the caption-options pointer held at the start of the holder without changing who owns
    /// it.
    /// </summary>
    internal static unsafe GeneratedClasses.CCaptionOptions* GetPointer(std.CaptionOptionsPtr* b) {
        return *(GeneratedClasses.CCaptionOptions**)b;
    }
    /// <summary>
    /// Returns the interop-color pointer stored in the holder's first word.
    /// </summary>
    internal static unsafe GeneratedClasses.CInteropColor* GetPointer(std.InteropColorPtr* b) {
        return *(GeneratedClasses.CInteropColor**)b;
    }
    /// <summary>
    /// Returns the shadow-settings pointer stored in the holder's first word.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsShadow* GetPointer(std.ShadowSettingsPtr* b) {
        return *(GeneratedClasses.CEffectSettingsShadow**)b;
    }
    /// <summary>
    /// Returns the border-settings pointer stored in the holder's first word.
    /// </summary>
    internal static unsafe GeneratedClasses.CEffectSettingsBorder* GetPointer(std.BorderSettingsPtr* b) {
        return *(GeneratedClasses.CEffectSettingsBorder**)b;
    }
    /// <summary>
    /// Moves the range [_First, _Last) into uninitialized memory at _Dest. The block itself is
    /// passed as the allocator argument, so its start address serves as the allocator.
    /// </summary>
    internal static unsafe void MoveElements(std.NativeBlock24A* b, ATL.ElementPointer* _First, ATL.ElementPointer* _Last, ATL.ElementPointer* _Dest) {
        UninitializedMove(_First, _Last, _Dest, (std.PointerAllocator*)b);
    }
    internal static unsafe void MoveElements(std.NativeBlock24C* b, std.ObjectItem* _First, std.ObjectItem* _Last, std.ObjectItem* _Dest) {
        UninitializedMove(_First, _Last, _Dest, (std.ObjectAllocator*)b);
    }
    /// <summary>
    /// Does the same as the overload above. The tag parameter only picks this overload and is not
    /// read.
    /// </summary>
    internal static unsafe void MoveElements(std.NativeBlock24A* b, ATL.ElementPointer* _First, ATL.ElementPointer* _Last, ATL.ElementPointer* _Dest, std.TagDestructive __unnamed003) {
        UninitializedMove(_First, _Last, _Dest, (std.PointerAllocator*)b);
    }
    /// <summary>
    /// Tag-selected variant for ObjectItem ranges. It forwards the same arguments to
    /// UninitializedMove, and the tag is ignored.
    /// </summary>
    internal static unsafe void MoveElements(std.NativeBlock24C* b, std.ObjectItem* _First, std.ObjectItem* _Last, std.ObjectItem* _Dest, std.TagAllocator __unnamed003) {
        UninitializedMove(_First, _Last, _Dest, (std.ObjectAllocator*)b);
    }
    /// <summary>
    /// Returns a plain pointer unchanged, since the elements here are already raw pointers.
    /// </summary>
    internal static unsafe ATL.ElementPointer* Unfancy(ATL.ElementPointer* _Arg) {
        return _Arg;
    }
    internal static unsafe ATL.ElementPointer* AddressOf(ATL.ElementPointer* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Copy-constructs *b into the slot at _Ptr. The allocator argument is unused.
    /// </summary>
    internal static unsafe void Construct(std.PointerAllocator* __unnamed000, ATL.ElementPointer* _Ptr, ATL.ElementPointer* b) {
        ATL.ElementPointer* h = _Ptr;
        // The flag records a completed copy. If CopyConstruct throws, it stays false and the slot
        // is released in the finally block.
        bool l = false;
        try {
            CopyConstruct(_Ptr, b);
            l = true;
        } finally {
            if (!l) {
                // Runs only on a failed copy. The exception continues to propagate after the
                // placement release.
                PlacementDeallocate((void*)h, (void*)_Ptr);
            }
        }
    }
    internal static unsafe GeneratedEnums.Direction.Direction* Unfancy(GeneratedEnums.Direction.Direction* _Arg) {
        return _Arg;
    }
    internal static unsafe GeneratedEnums.Direction.Direction* AddressOf(GeneratedEnums.Direction.Direction* _Arg) {
        return _Arg;
    }
    internal static unsafe GeneratedEnums.Direction.Direction* ToAddress(GeneratedEnums.Direction.Direction* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Direction values are plain enum values, so constructing one is a direct copy with no cleanup
    /// needed on failure.
    /// </summary>
    internal static unsafe void Construct(std.DirectionAllocator* __unnamed000, GeneratedEnums.Direction.Direction* _Ptr, GeneratedEnums.Direction.Direction* b) {
        *_Ptr = *b;
    }
    /// <summary>
    /// Destroying an enum element needs no work, so the body is empty.
    /// </summary>
    internal static unsafe void Destroy(std.DirectionAllocator* __unnamed000, GeneratedEnums.Direction.Direction* _Ptr) {
    }
    internal static unsafe std.ObjectItem* Unfancy(std.ObjectItem* _Arg) {
        return _Arg;
    }
    internal static unsafe std.ObjectItem* AddressOf(std.ObjectItem* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Returns the same deleter pointer, passing the argument through without copying it.
    /// </summary>
    internal static unsafe std.CaptionOptionsDeleter* Forward(std.CaptionOptionsDeleter* _Arg) {
        return _Arg;
    }
    internal static unsafe std.InteropColorDeleter* Forward(std.InteropColorDeleter* _Arg) {
        return _Arg;
    }
    internal static unsafe std.ShadowSettingsDeleter* Forward(std.ShadowSettingsDeleter* _Arg) {
        return _Arg;
    }
    internal static unsafe std.BorderSettingsDeleter* Forward(std.BorderSettingsDeleter* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Empty, so calls that hand a range here have no effect. The same holds for the other
    /// OrphanRange overloads.
    /// </summary>
    internal static unsafe void OrphanRange(std.NativeBlock24A* b, ATL.ElementPointer* A_0, ATL.ElementPointer* A_1) {
    }
    internal static unsafe void OrphanRange(std.NativeBlock24B* b, GeneratedEnums.Direction.Direction* A_0, GeneratedEnums.Direction.Direction* A_1) {
    }
    internal static unsafe void OrphanRange(std.NativeBlock24C* b, std.ObjectItem* A_0, std.ObjectItem* A_1) {
    }
    /// <summary>
    /// Returns the tag pointer it was given. The two range pointers are not read.
    /// </summary>
    internal static unsafe std._Really_trivial_ptr_iterator_tag* MoveCategory(std._Really_trivial_ptr_iterator_tag* b, GeneratedEnums.Direction.Direction** A_0, GeneratedEnums.Direction.Direction** A_1) {
        return b;
    }
    /// <summary>
    /// Does nothing with the border-settings pointer. A call here does not free it.
    /// </summary>
    internal static unsafe void DestroyObject(std.BorderSettingsDeleter* _This, GeneratedClasses.CEffectSettingsBorder* _Ptr) {
    }
    internal static unsafe void DestroyObject(std.ShadowSettingsDeleter* _This, GeneratedClasses.CEffectSettingsShadow* _Ptr) {
    }
    internal static unsafe void DestroyObject(std.InteropColorDeleter* _This, GeneratedClasses.CInteropColor* _Ptr) {
    }
    internal static unsafe void DestroyObject(std.CaptionOptionsDeleter* _This, GeneratedClasses.CCaptionOptions* _Ptr) {
    }
    /// <summary>
    /// Empty body, so the color-replacement pointer is left as it is.
    /// </summary>
    internal static unsafe void DestroyObject(std.ObjectItem* _This, GeneratedClasses.CEffectColorReplacement* _Ptr) {
    }
    /// <summary>
    /// This tag-dispatched overload is empty too, and all three arguments go unused.
    /// </summary>
    internal static unsafe void DestroyObject(std.BorderSettingsDeleter* A_0, GeneratedClasses.CEffectSettingsBorder* A_1, std.TagDestructive A_2) {
    }
    internal static unsafe void DestroyObject(std.ShadowSettingsDeleter* A_0, GeneratedClasses.CEffectSettingsShadow* A_1, std.TagDestructive A_2) {
    }
    internal static unsafe void DestroyObject(std.InteropColorDeleter* A_0, GeneratedClasses.CInteropColor* A_1, std.TagDestructive A_2) {
    }
    internal static unsafe void DestroyObject(std.CaptionOptionsDeleter* A_0, GeneratedClasses.CCaptionOptions* A_1, std.TagDestructive A_2) {
    }
    internal static unsafe void DestroyObject(std.ObjectItem* A_0, GeneratedClasses.CEffectColorReplacement* A_1, std.TagDestructive A_2) {
    }
    /// <summary>
    /// Empty body; the interface pointer is not touched.
    /// </summary>
    internal static unsafe void DestroyMessageBoxInterface(SnagitCommonInterop.IVersatileCustomMessageBox* b) {
    }
    /// <summary>
    /// Returns b without reading A_0, so the assignment copies no state.
    /// </summary>
    internal static unsafe SnagitCommonInterop.IVersatileCustomMessageBox* AssignMessageBoxInterface(SnagitCommonInterop.IVersatileCustomMessageBox* b, SnagitCommonInterop.IVersatileCustomMessageBox* A_0) {
        return b;
    }
    /// <summary>
    /// Bit 0 of A_0 selects whether the 8-byte object at b is freed. For example, A_0 = 1 frees it
    /// and A_0 = 0 leaves it. b is returned either way, so the caller must not use the result after
    /// a freeing call.
    /// </summary>
    internal static unsafe void* DeleteMessageBoxInterface(SnagitCommonInterop.IVersatileCustomMessageBox* b, uint A_0) {
        if ((A_0 & 1u) != 0u) {
            Deallocate((void*)b, 8ul);
        }
        return (void*)b;
    }
    /// <summary>
    /// Views the callback as its base type and has TidyCallback release whatever it holds.
    /// </summary>
    internal static unsafe void DestroyCallback(std.NativeCallback* b) {
        TidyCallback((std.NativeCallbackBase*)b);
    }
    /// <summary>
    /// Returns the managed message box referenced by the handle stored at b, going through
    /// ReadHandleTarget.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.Utilities.VersatileCustomMessageBox GetMessageBox(msclr.AutoMessageBoxRoot* b) {
        return ReadHandleTarget((MessageBoxRoot*)b);
    }
    internal static unsafe SnagitCommonDotNet.Utilities.VersatileCustomMessageBox DereferenceMessageBox(msclr.AutoMessageBoxRoot* b) {
        return ReadHandleTarget((MessageBoxRoot*)b);
    }
    /// <summary>
    /// Swaps in a new managed message box through ReplaceHandleTarget and returns b so calls can be
    /// chained.
    /// </summary>
    internal static unsafe msclr.AutoMessageBoxRoot* AssignMessageBox(msclr.AutoMessageBoxRoot* b, SnagitCommonDotNet.Utilities.VersatileCustomMessageBox _right) {
        ReplaceHandleTarget(b, _right);
        return b;
    }
    /// <summary>
    /// Allocates a normal GCHandle for _ptr and stores it in the first 8 bytes of b. The handle
    /// keeps the managed object reachable from native memory until it is freed.
    /// </summary>
    internal static unsafe msclr.AutoMessageBoxRoot* InitAutoHandle(msclr.AutoMessageBoxRoot* b, SnagitCommonDotNet.Utilities.VersatileCustomMessageBox _ptr) {
        System.IntPtr h = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
        *(long*)b = (long)h;
        return b;
    }
    internal static unsafe void DestroyCallback(std.NativeCallbackBase* b) {
        TidyCallback(b);
    }
    /// <summary>
    /// Clears the callback through TidyCallback. The pointer argument is ignored, so any value
    /// makes the callback empty.
    /// </summary>
    internal static unsafe std.NativeCallback* AssignNullCallback(std.NativeCallback* b, void* A_0) {
        TidyCallback((std.NativeCallbackBase*)b);
        return b;
    }
    /// <summary>
    /// Rebuilds a GCHandle from the 8-byte word at b and returns its target. A target of null gives
    /// null. A target of another type makes the cast throw InvalidCastException. A zero word makes
    /// the conversion throw InvalidOperationException, so a handle must be allocated first.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe SnagitCommonDotNet.Utilities.VersatileCustomMessageBox ReadHandleTarget(MessageBoxRoot* b) {
        System.IntPtr h = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle l = (System.Runtime.InteropServices.GCHandle)h;
        return (SnagitCommonDotNet.Utilities.VersatileCustomMessageBox)l.Target;
    }
    /// <summary>
    /// Frees the handle stored at b, then writes zero over the slot so the freed value cannot be
    /// read again as if it were live.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(MessageBoxRoot* b) {
        System.IntPtr h = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle l = (System.Runtime.InteropServices.GCHandle)h;
        l.Free();
        *(long*)b = 0L;
    }
    /// <summary>
    /// Stores a new GCHandle for t in the slot at b. Any handle already in the slot is overwritten
    /// without being freed, so this should only run on an empty slot.
    /// </summary>
    internal static unsafe MessageBoxRoot* AllocHandle(MessageBoxRoot* b, SnagitCommonDotNet.Utilities.VersatileCustomMessageBox t) {
        System.IntPtr h = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(long*)b = (long)h;
        return b;
    }
    /// <summary>
    /// Returns true when the stored handle has a non-null target, false otherwise. It needs an
    /// allocated handle, because ReadHandleTarget throws on a zero slot.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasHandleTarget(msclr.AutoMessageBoxRoot* b) {
        int h;
        if ((object)ReadHandleTarget((MessageBoxRoot*)b) != null) {
            h = 1;
        } else {
            h = 0;
        }
        return (h != 0);
    }
    /// <summary>
    /// Does the same as AssignMessageBox: it disposes the old target when that is needed and stores
    /// _right in the existing handle.
    /// </summary>
    internal static unsafe msclr.AutoMessageBoxRoot* SetMessageBox(msclr.AutoMessageBoxRoot* b, SnagitCommonDotNet.Utilities.VersatileCustomMessageBox _right) {
        ReplaceHandleTarget(b, _right);
        return b;
    }
    /// <summary>
    /// Reads the delegate proxy held by the GCHandle at b. If the handle still holds the null
    /// target set by AllocProxyHandle, this returns null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox.delegate_proxy_type ReadProxyHandleTarget(ProxyDelegateRoot* b) {
        System.IntPtr h = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle l = (System.Runtime.InteropServices.GCHandle)h;
        return (SnagitCommonInterop.CVersatileCustomMessageBox.delegate_proxy_type)l.Target;
    }
    /// <summary>
    /// Has the same body as ReadProxyHandleTarget: decode the handle from the stored word and cast
    /// its target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox.delegate_proxy_type DereferenceProxyHandle(ProxyDelegateRoot* b) {
        System.IntPtr h = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle l = (System.Runtime.InteropServices.GCHandle)h;
        return (SnagitCommonInterop.CVersatileCustomMessageBox.delegate_proxy_type)l.Target;
    }
    /// <summary>
    /// Changes the target of the existing handle in place rather than allocating a new one, so
    /// AllocProxyHandle must have run on b first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ProxyDelegateRoot* SetProxyHandleTarget(ProxyDelegateRoot* b, SnagitCommonInterop.CVersatileCustomMessageBox.delegate_proxy_type t) {
        System.IntPtr h = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle l = (System.Runtime.InteropServices.GCHandle)h;
        l.Target = t;
        return b;
    }
    /// <summary>
    /// Frees the proxy handle and sets the stored word to zero. A later read through this slot
    /// would throw until a new handle is allocated.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeProxyHandle(ProxyDelegateRoot* b) {
        System.IntPtr h = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle l = (System.Runtime.InteropServices.GCHandle)h;
        l.Free();
        *(long*)b = 0L;
    }
    /// <summary>
    /// Allocates a handle whose target is null and stores it at b. The delegate is attached
    /// afterwards with SetProxyHandleTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ProxyDelegateRoot* AllocProxyHandle(ProxyDelegateRoot* b) {
        System.IntPtr h = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)b = (long)h;
        return b;
    }
    /// <summary>
    /// Casts both callbacks to the base type and forwards them to the base-type MoveCallback
    /// overload.
    /// </summary>
    internal static unsafe void MoveCallback(std.NativeCallback* b, std.NativeCallback* _Right) {
        MoveCallback((std.NativeCallbackBase*)b, (std.NativeCallbackBase*)_Right);
    }
    /// <summary>
    /// Returns at once when the new target is the object already stored, so the current object is
    /// not disposed. Otherwise the old target is disposed if it implements IDisposable, and
    /// _new_ptr is then put into the same handle.
    /// </summary>
    internal static unsafe void ReplaceHandleTarget(msclr.AutoMessageBoxRoot* b, SnagitCommonDotNet.Utilities.VersatileCustomMessageBox _new_ptr) {
        if ((object)ReadHandleTarget((MessageBoxRoot*)b) != (object)_new_ptr) {
            int l;
            // The stored target is read again here. A null target skips disposal completely.
            if ((object)ReadHandleTarget((MessageBoxRoot*)b) != null) {
                l = 1;
            } else {
                l = 0;
            }
            if ((byte)l != 0) {
                // A target that does not implement IDisposable gives null from the as-cast and is
                // simply replaced.
                System.IDisposable h = (object)ReadHandleTarget((MessageBoxRoot*)b) as System.IDisposable;
                if (h != null) {
                    h.Dispose();
                }
            }
            // The handle slot is reused, and only its target changes. _new_ptr may be null, which
            // leaves an allocated handle with no target.
            SetHandleTarget((MessageBoxRoot*)b, _new_ptr);
        }
    }
    /// <summary>
    /// Writes t as the target of the handle already stored at b. It needs a non-zero slot, because
    /// the handle is rebuilt from that word.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe MessageBoxRoot* SetHandleTarget(MessageBoxRoot* b, SnagitCommonDotNet.Utilities.VersatileCustomMessageBox t) {
        System.IntPtr h = new System.IntPtr(*(long*)b);
        System.Runtime.InteropServices.GCHandle l = (System.Runtime.InteropServices.GCHandle)h;
        l.Target = t;
        return b;
    }
    /// <summary>
    /// The callback's storage starts at the callback's own address, so the pointer is returned
    /// as-is.
    /// </summary>
    internal static unsafe void* GetCallbackStorage(std.NativeCallbackBase* b) {
        return (void*)b;
    }
    internal static unsafe void* GetCallbackStorageConst(std.NativeCallbackBase* b) {
        return (void*)b;
    }
    internal static unsafe std.NativeCallbackBase* AddressOf(std.NativeCallbackBase* _Arg) {
        return _Arg;
    }
    internal static unsafe uint* AddressOf(uint* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// The deleter sits at the start of the pair, so the pair address is reinterpreted as the
    /// deleter.
    /// </summary>
    internal static unsafe std.MessageBoxDeleter* GetDeleter(std.MessageBoxPairA* b) {
        return (std.MessageBoxDeleter*)b;
    }
    /// <summary>
    /// Reads the owned message-box pointer from the first word of the record.
    /// </summary>
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox* GetPointer(std.NativeWordRecord27* b) {
        return *(SnagitCommonInterop.CVersatileCustomMessageBox**)b;
    }
    internal static unsafe std.MessageBoxInterfaceDeleter* GetDeleter(std.MessageBoxPairB* b) {
        return (std.MessageBoxInterfaceDeleter*)b;
    }
    internal static unsafe SnagitCommonInterop.IVersatileCustomMessageBox* GetPointer(std.NativeWordRecord28* b) {
        return *(SnagitCommonInterop.IVersatileCustomMessageBox**)b;
    }
    internal static unsafe std.MessageBoxDeleter* GetDeleter(std.MessageBoxPairC* b) {
        return (std.MessageBoxDeleter*)b;
    }
    /// <summary>
    /// Returns the address of the pointer slot at the start of the pair, so callers can read or
    /// overwrite the stored pointer.
    /// </summary>
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox** GetPointerSlot(std.MessageBoxPairA* b) {
        return (SnagitCommonInterop.CVersatileCustomMessageBox**)b;
    }
    internal static unsafe std.MessageBoxInterfaceDeleter* GetDeleter(std.MessageBoxPairD* b) {
        return (std.MessageBoxInterfaceDeleter*)b;
    }
    internal static unsafe SnagitCommonInterop.IVersatileCustomMessageBox** GetPointerSlot(std.MessageBoxPairB* b) {
        return (SnagitCommonInterop.IVersatileCustomMessageBox**)b;
    }
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox** GetPointerSlot(std.MessageBoxPairC* b) {
        return (SnagitCommonInterop.CVersatileCustomMessageBox**)b;
    }
    internal static unsafe SnagitCommonInterop.IVersatileCustomMessageBox** GetPointerSlot(std.MessageBoxPairD* b) {
        return (SnagitCommonInterop.IVersatileCustomMessageBox**)b;
    }
    /// <summary>
    /// Moves ownership: the pointer is read from _Right, _Right is zeroed, and then the pointer is
    /// stored into b. The read must come before the zeroing. If b and _Right are the same slot, it
    /// ends up holding the original pointer.
    /// </summary>
    internal static unsafe std.NativeWordRecord28* MoveConstruct(std.NativeWordRecord28* b, std.NativeWordRecord27* _Right) {
        SnagitCommonInterop.CVersatileCustomMessageBox* h = *(SnagitCommonInterop.CVersatileCustomMessageBox**)_Right;
        *(long*)_Right = 0L;
        *(SnagitCommonInterop.CVersatileCustomMessageBox**)b = h;
        return b;
    }
    /// <summary>
    /// Gives up ownership: the stored pointer is returned and the slot is set to zero, so the
    /// caller now has to free the object.
    /// </summary>
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox* Release(std.NativeWordRecord27* b) {
        SnagitCommonInterop.CVersatileCustomMessageBox* h = *(SnagitCommonInterop.CVersatileCustomMessageBox**)b;
        *(long*)b = 0L;
        return h;
    }
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox** GetPointerSlotConst(std.MessageBoxPairA* b) {
        return (SnagitCommonInterop.CVersatileCustomMessageBox**)b;
    }
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox** GetPointerSlotConst(std.MessageBoxPairC* b) {
        return (SnagitCommonInterop.CVersatileCustomMessageBox**)b;
    }
    /// <summary>
    /// Writes _Ptr into the record's first word without freeing whatever was there before.
    /// </summary>
    internal static unsafe std.NativeWordRecord27* ConstructPointer(std.NativeWordRecord27* b, SnagitCommonInterop.CVersatileCustomMessageBox* _Ptr) {
        *(SnagitCommonInterop.CVersatileCustomMessageBox**)b = _Ptr;
        return b;
    }
    internal static unsafe std.MessageBoxDeleter* Forward(std.MessageBoxDeleter* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Only the pointer is stored. _Dt is not read, so the pair keeps no per-instance deleter
    /// state.
    /// </summary>
    internal static unsafe std.MessageBoxPairB* ConstructPair(std.MessageBoxPairB* b, SnagitCommonInterop.CVersatileCustomMessageBox* _Ptr, std.MessageBoxDeleter* _Dt) {
        *(SnagitCommonInterop.CVersatileCustomMessageBox**)b = _Ptr;
        return b;
    }
    internal static unsafe std.MessageBoxPairA* ConstructPair(std.MessageBoxPairA* b, SnagitCommonInterop.CVersatileCustomMessageBox* _Ptr) {
        *(SnagitCommonInterop.CVersatileCustomMessageBox**)b = _Ptr;
        return b;
    }
    /// <summary>
    /// Copies the 8-byte value that h points to, which is the pointer stored in that slot, into the
    /// start of b. _Val1 is not used.
    /// </summary>
    internal static unsafe std.MessageBoxPairD* ConstructPair(std.MessageBoxPairD* b, std._One_then_variadic_args_t __unnamed000, std.MessageBoxDeleter* _Val1, SnagitCommonInterop.CVersatileCustomMessageBox** h) {
        *(long*)b = *(long*)h;
        return b;
    }
    /// <summary>
    /// Builds the interface deleter from a message-box deleter without copying any state, since
    /// neither holds data here.
    /// </summary>
    internal static unsafe std.MessageBoxInterfaceDeleter* ConstructDeleter(std.MessageBoxInterfaceDeleter* b, std.MessageBoxDeleter* A_0) {
        return b;
    }
    /// <summary>
    /// Copies the pointer held in *h into the first word of b. The tag argument only selects the
    /// overload.
    /// </summary>
    internal static unsafe std.MessageBoxPairC* ConstructPair(std.MessageBoxPairC* b, std._Zero_then_variadic_args_t __unnamed000, SnagitCommonInterop.CVersatileCustomMessageBox** h) {
        *(long*)b = *(long*)h;
        return b;
    }
    internal static unsafe SnagitCommonInterop.CVersatileCustomMessageBox** Forward(SnagitCommonInterop.CVersatileCustomMessageBox** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Empty body: this closure initializer stores nothing from its interface argument, and the
    /// other InitializeClosure overloads below are empty too.
    /// </summary>
    internal static unsafe void InitializeClosure(GeneratedClasses.TrackerbirdControllerClosure* b, GeneratedClasses.ITrackerbirdController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.ProgramOutputManagerControllerClosure* b, GeneratedClasses.IProgramOutputManagerController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.FeatureSwitchControllerClosure* b, GeneratedClasses.IFeatureSwitchController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.AppUtilsControllerClosure* b, GeneratedClasses.IAppUtilsController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.IpcNotifyControllerClosure* b, GeneratedClasses.IIPCNotifyController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.RedirectClosure* b, GeneratedClasses.IRedirect* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.OutputControllerClosure* b, GeneratedClasses.IOutputController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.ImportControllerClosure* b, GeneratedClasses.IImportController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.BuiltInOutputHandlerClosure* b, GeneratedClasses.IBuiltInOutputHandler* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.VideoFromImagesControllerClosure* b, GeneratedClasses.IVideoFromImagesController* A_0) {
    }
    internal static unsafe void InitializeClosure(GeneratedClasses.AboutDialogControllerClosure* b, GeneratedClasses.IAboutDialogController* A_0) {
    }
    /// <summary>
    /// Views the holder as its base type and has TidyHolder release its contents. Each numbered
    /// overload up to 11 follows this same cast-and-tidy pattern.
    /// </summary>
    internal static unsafe void DestroyHolder(std.NativeHolder01* b) {
        TidyHolder((std.NativeHolderBase01*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder02* b) {
        TidyHolder((std.NativeHolderBase02*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder03* b) {
        TidyHolder((std.NativeHolderBase03*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder04* b) {
        TidyHolder((std.NativeHolderBase04*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder05* b) {
        TidyHolder((std.NativeHolderBase05*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder06* b) {
        TidyHolder((std.NativeHolderBase06*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder07* b) {
        TidyHolder((std.NativeHolderBase07*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder08* b) {
        TidyHolder((std.NativeHolderBase08*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder09* b) {
        TidyHolder((std.NativeHolderBase09*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder10* b) {
        TidyHolder((std.NativeHolderBase10*)b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolder11* b) {
        TidyHolder((std.NativeHolderBase11*)b);
    }
    /// <summary>
    /// Base-type overload that calls TidyHolder directly, with no cast. The overloads for bases 10
    /// down to 01 work the same way.
    /// </summary>
    internal static unsafe void DestroyHolder(std.NativeHolderBase11* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase10* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase09* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase08* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase07* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase06* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase05* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase04* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase03* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase02* b) {
        TidyHolder(b);
    }
    internal static unsafe void DestroyHolder(std.NativeHolderBase01* b) {
        TidyHolder(b);
    }
    /// <summary>
    /// The deleter is at offset zero of the pair, so the pair pointer is returned as a deleter
    /// pointer.
    /// </summary>
    internal static unsafe std.NativeDeleter01* GetDeleter(std.NativePair01* b) {
        return (std.NativeDeleter01*)b;
    }
    /// <summary>
    /// Returns the wrapper pointer stored in the record's first word. The record still owns it.
    /// </summary>
    internal static unsafe GeneratedClasses.CAboutDialogWrapper* GetPointer(std.NativeWordRecord01* b) {
        return *(GeneratedClasses.CAboutDialogWrapper**)b;
    }
    internal static unsafe std.NativeDeleter02* GetDeleter(std.NativePair02* b) {
        return (std.NativeDeleter02*)b;
    }
    /// <summary>
    /// Reads the interface pointer held at the start of the record.
    /// </summary>
    internal static unsafe GeneratedClasses.IAboutDialog* GetPointer(std.NativeWordRecord14* b) {
        return *(GeneratedClasses.IAboutDialog**)b;
    }
    internal static unsafe std.NativeDeleter03* GetDeleter(std.NativePair03* b) {
        return (std.NativeDeleter03*)b;
    }
    internal static unsafe GeneratedClasses.CRegistryConfigWrapper* GetPointer(std.NativeWordRecord08* b) {
        return *(GeneratedClasses.CRegistryConfigWrapper**)b;
    }
    /// <summary>
    /// Reinterprets the pair's address as its deleter, which sits at the front of the pair.
    /// </summary>
    internal static unsafe std.NativeDeleter04* GetDeleter(std.NativePair04* b) {
        return (std.NativeDeleter04*)b;
    }
    internal static unsafe GeneratedClasses.IRegistryConfig* GetPointer(std.NativeWordRecord21* b) {
        return *(GeneratedClasses.IRegistryConfig**)b;
    }
    internal static unsafe std.NativeDeleter05* GetDeleter(std.NativePair05* b) {
        return (std.NativeDeleter05*)b;
    }
    /// <summary>
    /// Returns the native wrapper pointer from the record's first word.
    /// </summary>
    internal static unsafe GeneratedClasses.CVideoFromImagesInteropWrapper* GetPointer(std.NativeWordRecord12* b) {
        return *(GeneratedClasses.CVideoFromImagesInteropWrapper**)b;
    }
    internal static unsafe std.NativeDeleter06* GetDeleter(std.NativePair06* b) {
        return (std.NativeDeleter06*)b;
    }
    internal static unsafe GeneratedClasses.IVideoFromImagesInterop* GetPointer(std.NativeWordRecord25* b) {
        return *(GeneratedClasses.IVideoFromImagesInterop**)b;
    }
    internal static unsafe std.NativeDeleter07* GetDeleter(std.NativePair07* b) {
        return (std.NativeDeleter07*)b;
    }
    /// <summary>
    /// Reads the stored wrapper pointer without transferring ownership or checking for null.
    /// </summary>
    internal static unsafe GeneratedClasses.COutputManagerInteropWrapper* GetPointer(std.NativeWordRecord06* b) {
        return *(GeneratedClasses.COutputManagerInteropWrapper**)b;
    }
    internal static unsafe std.NativeDeleter08* GetDeleter(std.NativePair08* b) {
        return (std.NativeDeleter08*)b;
    }
    internal static unsafe GeneratedClasses.IOutputManagerInterop* GetPointer(std.NativeWordRecord19* b) {
        return *(GeneratedClasses.IOutputManagerInterop**)b;
    }
    internal static unsafe std.NativeDeleter09* GetDeleter(std.NativePair09* b) {
        return (std.NativeDeleter09*)b;
    }
    /// <summary>
    /// Returns whatever pointer the record holds, which may be null if the record is empty.
    /// </summary>
    internal static unsafe GeneratedClasses.COutputIdProviderWrapper* GetPointer(std.NativeWordRecord04* b) {
        return *(GeneratedClasses.COutputIdProviderWrapper**)b;
    }
    internal static unsafe std.NativeDeleter10* GetDeleter(std.NativePair10* b) {
        return (std.NativeDeleter10*)b;
    }
    internal static unsafe GeneratedClasses.IOutputIdProvider* GetPointer(std.NativeWordRecord17* b) {
        return *(GeneratedClasses.IOutputIdProvider**)b;
    }
    internal static unsafe std.NativeDeleter11* GetDeleter(std.NativePair11* b) {
        return (std.NativeDeleter11*)b;
    }
    internal static unsafe GeneratedClasses.CSharingStateInteropWrapper* GetPointer(std.NativeWordRecord10* b) {
        return *(GeneratedClasses.CSharingStateInteropWrapper**)b;
    }
    internal static unsafe std.NativeDeleter12* GetDeleter(std.NativePair12* b) {
        return (std.NativeDeleter12*)b;
    }
    internal static unsafe GeneratedClasses.ISharingStateInterop* GetPointer(std.NativeWordRecord23* b) {
        return *(GeneratedClasses.ISharingStateInterop**)b;
    }
    internal static unsafe std.NativeDeleter13* GetDeleter(std.NativePair13* b) {
        return (std.NativeDeleter13*)b;
    }
    /// <summary>
    /// Reads the wrapper pointer held in the record's first word.
    /// </summary>
    internal static unsafe GeneratedClasses.COutputterInteropWrapper* GetPointer(std.NativeWordRecord07* b) {
        return *(GeneratedClasses.COutputterInteropWrapper**)b;
    }
    internal static unsafe std.NativeDeleter14* GetDeleter(std.NativePair14* b) {
        return (std.NativeDeleter14*)b;
    }
    internal static unsafe GeneratedClasses.IOutputterInterop* GetPointer(std.NativeWordRecord20* b) {
        return *(GeneratedClasses.IOutputterInterop**)b;
    }
    internal static unsafe std.NativeDeleter15* GetDeleter(std.NativePair15* b) {
        return (std.NativeDeleter15*)b;
    }
    internal static unsafe GeneratedClasses.COutputInstallerInteropWrapper* GetPointer(std.NativeWordRecord05* b) {
        return *(GeneratedClasses.COutputInstallerInteropWrapper**)b;
    }
    internal static unsafe std.NativeDeleter16* GetDeleter(std.NativePair16* b) {
        return (std.NativeDeleter16*)b;
    }
    internal static unsafe GeneratedClasses.IOutputInstallerInterop* GetPointer(std.NativeWordRecord18* b) {
        return *(GeneratedClasses.IOutputInstallerInterop**)b;
    }
    internal static unsafe std.NativeDeleter17* GetDeleter(std.NativePair17* b) {
        return (std.NativeDeleter17*)b;
    }
    /// <summary>
    /// Returns the stored app-utilities wrapper pointer. The record remains the owner.
    /// </summary>
    internal static unsafe GeneratedClasses.CDotNetAppUtilsWrapper* GetPointer(std.NativeWordRecord02* b) {
        return *(GeneratedClasses.CDotNetAppUtilsWrapper**)b;
    }
    internal static unsafe std.NativeDeleter18* GetDeleter(std.NativePair18* b) {
        return (std.NativeDeleter18*)b;
    }
    internal static unsafe GeneratedClasses.IDotNetAppUtils* GetPointer(std.NativeWordRecord15* b) {
        return *(GeneratedClasses.IDotNetAppUtils**)b;
    }
    internal static unsafe std.NativeDeleter19* GetDeleter(std.NativePair19* b) {
        return (std.NativeDeleter19*)b;
    }
    /// <summary>
    /// Returns the window-utility wrapper pointer stored in the record.
    /// </summary>
    internal static unsafe GeneratedClasses.CWindowUtilWrapper* GetPointer(std.NativeWordRecord13* b) {
        return *(GeneratedClasses.CWindowUtilWrapper**)b;
    }
    internal static unsafe std.NativeDeleter20* GetDeleter(std.NativePair20* b) {
        return (std.NativeDeleter20*)b;
    }
    /// <summary>
    /// Reads the interface pointer at the start of the last record in this group. It has the same
    /// layout as the other GetPointer readers above.
    /// </summary>
    internal static unsafe GeneratedClasses.IWindowUtil* GetPointer(std.NativeWordRecord26* b) {
        return *(GeneratedClasses.IWindowUtil**)b;
    }
}
