/*
 * Static interop helpers that connect native, C++-style object layouts to managed .NET objects.
 * The first group frees settings objects: each runs a per-type cleanup call, then releases the
 * memory only when bit 0 of its flags is set. The second group handles three native vectors, of
 * 8-byte pointers, 4-byte Direction values and 16-byte items, through casts that assume allocator
 * and storage sit at offset 0. Several structs keep a GCHandle as a 64-bit value in their first 8
 * bytes, which lets native memory hold managed dialogs and delegates. A handle must be allocated
 * before it is read, retargeted or freed, and freeing it zeroes the slot.
 */
using System;
using System.Runtime.InteropServices;
using SnagitCommonDotNet.Utilities;

internal partial class Module1
{
    /// <summary>
    /// Runs the utilities dependency initialization first and the editor registration second, with
    /// no arguments and no return value.
    /// </summary>
    internal static void InitializeDependencies()
    {
        SnagitCommonDotNet.Utilities.DependencyInjection.Initialize();
        EditorDotNet.EditorDependencyInjection.RegisterEditor();
    }

    /// <summary>
    /// Ignores value and returns self, so nothing is copied from value into the object at self.
    /// </summary>
    internal static unsafe CGarbageCollectionUtil* ResolveGcUtilSelf(CGarbageCollectionUtil* self, CGarbageCollectionUtil* value)
    {
        return self;
    }

    /// <summary>
    /// Same shape as ResolveGcUtilSelf: value is never read and self comes back unchanged.
    /// </summary>
    internal static unsafe CGarbageCollectionUtil* ResolveGcUtilRef(CGarbageCollectionUtil* self, CGarbageCollectionUtil* value)
    {
        return self;
    }

    /// <summary>
    /// GC.Collect with no arguments forces a blocking collection of all generations, so the caller
    /// stalls until it finishes.
    /// </summary>
    internal static void CollectGarbage()
    {
        GC.Collect();
    }

    /// <summary>
    /// Runs fiu on the object, then frees it only when flags has bit 0 set. Flags 1 passes self and
    /// 48 bytes to delete, while flags 0 only runs fiu. Self is returned in both cases, so after a
    /// freeing call the returned pointer must not be dereferenced.
    /// </summary>
    internal static unsafe void* DestroyProgramOutputSettings(GeneratedClasses.CProgramOutputSettings* self, uint flags)
    {
        fiu(self);
        // Only the lowest bit is tested. Flags 3 frees because 3 & 1 is 1, and flags 2 does not
        // because 2 & 1 is 0.
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 48ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule as DestroyProgramOutputSettings, with fiy as the cleanup call and 96 bytes
    /// passed to delete.
    /// </summary>
    internal static unsafe void* DestroyPerspectiveShearSettings(GeneratedClasses.CEffectSettingsPerspectiveShear* self, uint flags)
    {
        fiy(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 96ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule, with fja as the cleanup call and 96 bytes.
    /// </summary>
    internal static unsafe void* DestroyBorderSettings(GeneratedClasses.CEffectSettingsBorder* self, uint flags)
    {
        fja(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 96ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule, with fjb as the cleanup call and 96 bytes.
    /// </summary>
    internal static unsafe void* DestroyCaptionSettings(GeneratedClasses.CEffectSettingsCaption* self, uint flags)
    {
        fjb(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 96ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule, with fjc as the cleanup call and 144 bytes, the largest size among these
    /// destroyers.
    /// </summary>
    internal static unsafe void* DestroyCaptionOptions(GeneratedClasses.CCaptionOptions* self, uint flags)
    {
        fjc(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 144ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule, with fjf as the cleanup call and 64 bytes.
    /// </summary>
    internal static unsafe void* DestroyColorReplacement(GeneratedClasses.CEffectColorReplacement* self, uint flags)
    {
        fjf(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 64ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule, with fjg as the cleanup call and 112 bytes.
    /// </summary>
    internal static unsafe void* DestroyEdgeSettings(GeneratedClasses.CEffectSettingsEdge* self, uint flags)
    {
        fjg(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 112ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule, with fjm as the cleanup call and 96 bytes.
    /// </summary>
    internal static unsafe void* DestroyWatermarkSettings(GeneratedClasses.CEffectSettingsWatermark* self, uint flags)
    {
        fjm(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 96ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Passes the pointer vector straight to fku; nothing else is done here.
    /// </summary>
    internal static unsafe void ClearPointerVector(std.NativeBlock24A* self)
    {
        fku(self);
    }

    internal static unsafe void ClearDirectionVector(std.NativeBlock24B* self)
    {
        fld(self);
    }

    internal static unsafe void ClearObjectVector(std.NativeBlock24C* self)
    {
        flm(self);
    }

    /// <summary>
    /// Returns self and ignores _Al, so the allocator already at self is kept rather than taken
    /// from _Al.
    /// </summary>
    internal static unsafe std.PointerAllocator* SelectPointerAllocator(std.PointerAllocator* self, std.PointerAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// The plain cast works only because the element-pointer storage starts at byte 0 of the vector
    /// data. Moving that field would break this method, its Ref twin and every other cast-based
    /// accessor below.
    /// </summary>
    internal static unsafe ATL.ElementPointer** GetPointerVectorStorage(std.PointerVectorData* self)
    {
        return (ATL.ElementPointer**)self;
    }

    internal static unsafe ATL.ElementPointer** GetPointerVectorStorageRef(std.PointerVectorData* self)
    {
        return (ATL.ElementPointer**)self;
    }

    /// <summary>
    /// The allocator is reached through the same address as the storage, so allocator and storage
    /// share self.
    /// </summary>
    internal static unsafe std.PointerAllocator* GetPointerAllocatorOf(std.PointerVectorData* self)
    {
        return (std.PointerAllocator*)self;
    }

    /// <summary>
    /// Leaves both self and _Al as they are; no state is copied or reset.
    /// </summary>
    internal static unsafe void ResetPointerAllocator(std.PointerVectorData* self, std.PointerAllocator* _Al)
    {
    }

    internal static unsafe std.DirectionAllocator* SelectDirectionAllocator(std.DirectionAllocator* self, std.DirectionAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Same offset-0 cast as GetPointerVectorStorage, applied to the Direction vector.
    /// </summary>
    internal static unsafe GeneratedEnums.Direction.Direction** GetDirectionStorage(std.DirectionVectorData* self)
    {
        return (GeneratedEnums.Direction.Direction**)self;
    }

    internal static unsafe GeneratedEnums.Direction.Direction** GetDirectionStorageRef(std.DirectionVectorData* self)
    {
        return (GeneratedEnums.Direction.Direction**)self;
    }

    internal static unsafe std.DirectionAllocator* GetDirectionAllocatorOf(std.DirectionVectorData* self)
    {
        return (std.DirectionAllocator*)self;
    }

    internal static unsafe void ResetDirectionAllocator(std.DirectionVectorData* self, std.DirectionAllocator* _Al)
    {
    }

    /// <summary>
    /// Returns self and never reads _Al, like the pointer and Direction versions.
    /// </summary>
    internal static unsafe std.ObjectAllocator* SelectObjectAllocator(std.ObjectAllocator* self, std.ObjectAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Casts self to the item storage, so this too depends on that storage being first in the
    /// vector data.
    /// </summary>
    internal static unsafe std.ObjectItem** GetObjectStorage(std.ObjectVectorData* self)
    {
        return (std.ObjectItem**)self;
    }

    internal static unsafe std.ObjectItem** GetObjectStorageRef(std.ObjectVectorData* self)
    {
        return (std.ObjectItem**)self;
    }

    internal static unsafe std.ObjectAllocator* GetObjectAllocatorOf(std.ObjectVectorData* self)
    {
        return (std.ObjectAllocator*)self;
    }

    internal static unsafe void ResetObjectAllocator(std.ObjectVectorData* self, std.ObjectAllocator* _Al)
    {
    }

    /// <summary>
    /// Reinterprets the proxy as the allocator, so both must begin at the same byte.
    /// </summary>
    internal static unsafe std.PointerAllocator* CastToPointerAllocator(std.PointerVectorAllocatorProxy* self)
    {
        return (std.PointerAllocator*)self;
    }

    /// <summary>
    /// Returns the vector data viewed as its buffer; it only changes the pointer type and copies
    /// nothing.
    /// </summary>
    internal static unsafe std.PointerVectorBuffer* GetPointerBuffer(std.PointerVectorData* self)
    {
        return (std.PointerVectorBuffer*)self;
    }

    internal static unsafe std.PointerVectorBuffer* GetPointerBufferRef(std.PointerVectorData* self)
    {
        return (std.PointerVectorBuffer*)self;
    }

    internal static unsafe std.PointerAllocator* GetPointerAllocatorRef(std.PointerVectorData* self)
    {
        return (std.PointerAllocator*)self;
    }

    internal static unsafe void ReleasePointerVector(std.PointerVectorData* self)
    {
    }

    /// <summary>
    /// 2305843009213693951 equals ulong.MaxValue / 8 with the remainder dropped
    /// (18446744073709551615 / 8). It is the largest count whose byte size, at 8 bytes per pointer,
    /// still fits in 64 bits. PointerAllocatorMaxSize returns the same value, so the two limits
    /// agree.
    /// </summary>
    internal static unsafe ulong PointerVectorMaxSize(std.NativeBlock24A* self)
    {
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Asks fsb for _Count elements of 8 bytes each with 8-byte alignment; for example, _Count 10
    /// covers 80 bytes. The self allocator is not read.
    /// </summary>
    internal static unsafe ATL.ElementPointer* AllocatePointers(std.PointerAllocator* self, ulong _Count)
    {
        return (ATL.ElementPointer*)fsb(_Count, 8ul, 8ul);
    }

    /// <summary>
    /// Hands fry the same element size and alignment that AllocatePointers gives fsb. _Count should
    /// be the count the block was allocated with.
    /// </summary>
    internal static unsafe void DeallocatePointers(std.PointerAllocator* self, ATL.ElementPointer* _Ptr, ulong _Count)
    {
        fry((void*)_Ptr, _Count, 8ul, 8ul);
    }

    /// <summary>
    /// Same cast-to-allocator layout rule as the pointer vector, applied to the Direction buffer.
    /// </summary>
    internal static unsafe std.DirectionAllocator* CastDirectionBufferToAllocator(std.DirectionVectorBuffer* self)
    {
        return (std.DirectionAllocator*)self;
    }

    /// <summary>
    /// Reinterprets the Direction vector data as its storage, relying on storage at offset 0.
    /// </summary>
    internal static unsafe std.DirectionVectorStorage* GetDirectionBufferData(std.DirectionVectorData* self)
    {
        return (std.DirectionVectorStorage*)self;
    }

    internal static unsafe std.DirectionVectorStorage* GetDirectionBufferDataRef(std.DirectionVectorData* self)
    {
        return (std.DirectionVectorStorage*)self;
    }

    internal static unsafe std.DirectionAllocator* GetDirectionAllocatorRef(std.DirectionVectorData* self)
    {
        return (std.DirectionAllocator*)self;
    }

    internal static unsafe void ReleaseDirectionVector(std.DirectionVectorData* self)
    {
    }

    internal static unsafe void FillDirectionRange(std.NativeBlock24B* self, GeneratedEnums.Direction.Direction* _First, GeneratedEnums.Direction.Direction* _Last)
    {
    }

    /// <summary>
    /// 4611686018427387903 is ulong.MaxValue / 4 with the remainder dropped, matching the 4-byte
    /// Direction element size. DirectionAllocatorMaxSize returns the same limit.
    /// </summary>
    internal static unsafe ulong DirectionVectorMaxSize(std.NativeBlock24B* self)
    {
        return 4611686018427387903ul;
    }

    /// <summary>
    /// Elements are 4 bytes with 4-byte alignment, so _Count 10 asks fsb for 40 bytes.
    /// </summary>
    internal static unsafe GeneratedEnums.Direction.Direction* AllocateDirections(std.DirectionAllocator* self, ulong _Count)
    {
        return (GeneratedEnums.Direction.Direction*)fsb(_Count, 4ul, 4ul);
    }

    /// <summary>
    /// Mirrors AllocateDirections by passing 4 bytes of size and alignment to fry.
    /// </summary>
    internal static unsafe void DeallocateDirections(std.DirectionAllocator* self, GeneratedEnums.Direction.Direction* _Ptr, ulong _Count)
    {
        fry((void*)_Ptr, _Count, 4ul, 4ul);
    }

    internal static unsafe std.ObjectAllocator* CastObjectBufferToAllocator(std.ObjectVectorBuffer* self)
    {
        return (std.ObjectAllocator*)self;
    }

    /// <summary>
    /// Reinterprets the object vector data as its storage, again assuming offset 0.
    /// </summary>
    internal static unsafe std.ObjectVectorStorage* GetObjectBufferStorage(std.ObjectVectorData* self)
    {
        return (std.ObjectVectorStorage*)self;
    }

    internal static unsafe std.ObjectVectorStorage* GetObjectBufferStorageRef(std.ObjectVectorData* self)
    {
        return (std.ObjectVectorStorage*)self;
    }

    internal static unsafe std.ObjectAllocator* GetObjectAllocatorRef(std.ObjectVectorData* self)
    {
        return (std.ObjectAllocator*)self;
    }

    internal static unsafe void ReleaseObjectVector(std.ObjectVectorData* self)
    {
    }

    /// <summary>
    /// 1152921504606846975 is ulong.MaxValue / 16 with the remainder dropped, matching the 16-byte
    /// ObjectItem size. ObjectAllocatorMaxSize repeats it.
    /// </summary>
    internal static unsafe ulong ObjectVectorMaxSize(std.NativeBlock24C* self)
    {
        return 1152921504606846975ul;
    }

    /// <summary>
    /// Items are 16 bytes but only 8-byte aligned, so _Count 3 covers 48 bytes aligned to 8.
    /// </summary>
    internal static unsafe std.ObjectItem* AllocateObjects(std.ObjectAllocator* self, ulong _Count)
    {
        return (std.ObjectItem*)fsb(_Count, 16ul, 8ul);
    }

    /// <summary>
    /// Passes the same 16-byte size and 8-byte alignment as AllocateObjects.
    /// </summary>
    internal static unsafe void DeallocateObjects(std.ObjectAllocator* self, std.ObjectItem* _Ptr, ulong _Count)
    {
        fry((void*)_Ptr, _Count, 16ul, 8ul);
    }

    /// <summary>
    /// The proxy is reinterpreted as the pointer buffer, so proxy, buffer and allocator all share
    /// one address.
    /// </summary>
    internal static unsafe std.PointerVectorBuffer* GetPointerVectorBuffer(std.PointerVectorAllocatorProxy* self)
    {
        return (std.PointerVectorBuffer*)self;
    }

    internal static unsafe std.PointerVectorBuffer* GetPointerVectorBufferRef(std.PointerVectorAllocatorProxy* self)
    {
        return (std.PointerVectorBuffer*)self;
    }

    internal static unsafe std.PointerAllocator* GetPointerVectorAllocatorRef(std.PointerVectorAllocatorProxy* self)
    {
        return (std.PointerAllocator*)self;
    }

    internal static unsafe ulong PointerAllocatorMaxSize(std.PointerAllocator* allocator)
    {
        return 2305843009213693951ul;
    }

    /// <summary>
    /// Views the Direction buffer as its storage through a plain cast.
    /// </summary>
    internal static unsafe std.DirectionVectorStorage* GetDirectionBufferStorage(std.DirectionVectorBuffer* self)
    {
        return (std.DirectionVectorStorage*)self;
    }

    internal static unsafe std.DirectionVectorStorage* GetDirectionBufferStorageRef(std.DirectionVectorBuffer* self)
    {
        return (std.DirectionVectorStorage*)self;
    }

    internal static unsafe std.DirectionAllocator* GetDirectionBufferAllocatorRef(std.DirectionVectorBuffer* self)
    {
        return (std.DirectionAllocator*)self;
    }

    internal static unsafe ulong DirectionAllocatorMaxSize(std.DirectionAllocator* allocator)
    {
        return 4611686018427387903ul;
    }

    /// <summary>
    /// Views the object buffer as its storage through a plain cast.
    /// </summary>
    internal static unsafe std.ObjectVectorStorage* GetObjectBufferStorageOf(std.ObjectVectorBuffer* self)
    {
        return (std.ObjectVectorStorage*)self;
    }

    internal static unsafe std.ObjectVectorStorage* GetObjectBufferStorageOfRef(std.ObjectVectorBuffer* self)
    {
        return (std.ObjectVectorStorage*)self;
    }

    internal static unsafe std.ObjectAllocator* GetObjectBufferAllocatorRef(std.ObjectVectorBuffer* self)
    {
        return (std.ObjectAllocator*)self;
    }

    internal static unsafe ulong ObjectAllocatorMaxSize(std.ObjectAllocator* allocator)
    {
        return 1152921504606846975ul;
    }

    /// <summary>
    /// Returns _Val unchanged; no copy of the vector is made.
    /// </summary>
    internal static unsafe std.NativeBlock24A* IdentityPointerVector(std.NativeBlock24A* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Builds an empty forward_iterator_tag only to pass it to fox as a fourth argument. The tag
    /// carries no data and merely fits fox's signature.
    /// </summary>
    internal static unsafe void AssignPointerRange(std.NativeBlock24A* self, ATL.ElementPointer* _First, ATL.ElementPointer* _Last)
    {
        std.forward_iterator_tag tag = new std.forward_iterator_tag();
        fox(self, _First, _Last, tag);
    }

    /// <summary>
    /// Passes self to fpa reinterpreted as the pointer allocator, which depends on the allocator
    /// sitting at the start of the vector, and returns whatever fpa returns.
    /// </summary>
    internal static unsafe ATL.ElementPointer* CopyPointerRange(std.NativeBlock24A* self, ATL.ElementPointer* _First, ATL.ElementPointer* _Last, ATL.ElementPointer* _Dest)
    {
        return fpa(_First, _Last, _Dest, (std.PointerAllocator*)self);
    }

    internal static unsafe std.NativeBlock24B* IdentityDirectionVector(std.NativeBlock24B* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same tag pattern as AssignPointerRange, with fpc as the target.
    /// </summary>
    internal static unsafe void AssignDirectionRange(std.NativeBlock24B* self, GeneratedEnums.Direction.Direction* _First, GeneratedEnums.Direction.Direction* _Last)
    {
        std.forward_iterator_tag tag = new std.forward_iterator_tag();
        fpc(self, _First, _Last, tag);
    }

    internal static unsafe std.NativeBlock24C* IdentityObjectVector(std.NativeBlock24C* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same tag pattern, with fph doing the assignment for ObjectItem ranges.
    /// </summary>
    internal static unsafe void AssignObjectRange(std.NativeBlock24C* self, std.ObjectItem* _First, std.ObjectItem* _Last)
    {
        std.forward_iterator_tag tag = new std.forward_iterator_tag();
        fph(self, _First, _Last, tag);
    }

    /// <summary>
    /// Like CopyPointerRange: self is cast to the object allocator before calling fpk.
    /// </summary>
    internal static unsafe std.ObjectItem* CopyObjectRange(std.NativeBlock24C* self, std.ObjectItem* _First, std.ObjectItem* _Last, std.ObjectItem* _Dest)
    {
        return fpk(_First, _Last, _Dest, (std.ObjectAllocator*)self);
    }

    /// <summary>
    /// Leaves both allocators untouched.
    /// </summary>
    internal static unsafe void SwapPointerAllocators(std.PointerAllocator* _Left, std.PointerAllocator* _Right)
    {
    }

    internal static unsafe void SwapDirectionAllocators(std.DirectionAllocator* _Left, std.DirectionAllocator* _Right)
    {
    }

    internal static unsafe void SwapObjectAllocators(std.ObjectAllocator* _Left, std.ObjectAllocator* _Right)
    {
    }

    /// <summary>
    /// Direction elements are enum values, so nothing has to run for each one; the range and
    /// allocator go unused.
    /// </summary>
    internal static unsafe void DestroyDirectionRange(GeneratedEnums.Direction.Direction* _First, GeneratedEnums.Direction.Direction* _Last, std.DirectionAllocator* _Al)
    {
    }

    /// <summary>
    /// Exchanges only the two pointer values through a temporary; the CCaptionOptions objects
    /// themselves are not touched. If both arguments name the same slot, it keeps its value.
    /// </summary>
    internal static unsafe void SwapCaptionOptions(GeneratedClasses.CCaptionOptions** _Left, GeneratedClasses.CCaptionOptions** _Right)
    {
        GeneratedClasses.CCaptionOptions* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Same three-step pointer exchange, for reference-count base pointers; no count is changed.
    /// </summary>
    internal static unsafe void SwapRefCountBases(std._Ref_count_base** _Left, std._Ref_count_base** _Right)
    {
        std._Ref_count_base* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Same pointer exchange, for color pointers.
    /// </summary>
    internal static unsafe void SwapInteropColors(GeneratedClasses.CInteropColor** _Left, GeneratedClasses.CInteropColor** _Right)
    {
        GeneratedClasses.CInteropColor* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Same pointer exchange, for shadow settings pointers.
    /// </summary>
    internal static unsafe void SwapShadowSettings(GeneratedClasses.CEffectSettingsShadow** _Left, GeneratedClasses.CEffectSettingsShadow** _Right)
    {
        GeneratedClasses.CEffectSettingsShadow* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Same pointer exchange, for border settings pointers.
    /// </summary>
    internal static unsafe void SwapBorderSettings(GeneratedClasses.CEffectSettingsBorder** _Left, GeneratedClasses.CEffectSettingsBorder** _Right)
    {
        GeneratedClasses.CEffectSettingsBorder* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Identity helper: returns self unchanged, like the other allocator and element identities
    /// that follow.
    /// </summary>
    internal static unsafe std.PointerAllocator* IdentityPointerAllocator(std.PointerAllocator* self)
    {
        return self;
    }

    internal static unsafe std.DirectionAllocator* IdentityDirectionAllocator(std.DirectionAllocator* self)
    {
        return self;
    }

    internal static unsafe std.ObjectAllocator* IdentityObjectAllocator(std.ObjectAllocator* self)
    {
        return self;
    }

    internal static unsafe ATL.ElementPointer* IdentityElementPointer(ATL.ElementPointer* _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Returns _Arg as is; no allocator is copied.
    /// </summary>
    internal static unsafe std.PointerAllocator* ForwardPointerAllocator(std.PointerAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe GeneratedEnums.Direction.Direction* ForwardDirection(GeneratedEnums.Direction.Direction* _Src)
    {
        return _Src;
    }

    internal static unsafe std.DirectionAllocator* ForwardDirectionAllocator(std.DirectionAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ObjectItem* ForwardObjectItem(std.ObjectItem* _Src)
    {
        return _Src;
    }

    internal static unsafe std.ObjectAllocator* ForwardObjectAllocator(std.ObjectAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Leaves both allocators as they are; the tag argument is not read.
    /// </summary>
    internal static unsafe void ReleasePointerAllocatorRange(std.PointerAllocator* left, std.PointerAllocator* right, std.TagDestructive tag)
    {
    }

    internal static unsafe void ReleaseDirectionAllocatorRange(std.DirectionAllocator* left, std.DirectionAllocator* right, std.TagDestructive tag)
    {
    }

    internal static unsafe void ReleaseObjectAllocatorRange(std.ObjectAllocator* left, std.ObjectAllocator* right, std.TagDestructive tag)
    {
    }

    /// <summary>
    /// Same as DestroyDirectionRange: Direction values need no per-element step, so neither the
    /// allocator nor the tag is used.
    /// </summary>
    internal static unsafe void DestroyDirectionsWithTag(GeneratedEnums.Direction.Direction* first, GeneratedEnums.Direction.Direction* last, std.DirectionAllocator* allocator, std.TagAllocator tag)
    {
    }

    /// <summary>
    /// Returns the same slot address it receives.
    /// </summary>
    internal static unsafe GeneratedClasses.CCaptionOptions** IdentityCaptionOptionsRef(GeneratedClasses.CCaptionOptions** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Ref_count_base** IdentityRefCountBaseRef(std._Ref_count_base** _Arg)
    {
        return _Arg;
    }

    internal static unsafe GeneratedClasses.CInteropColor** IdentityInteropColorRef(GeneratedClasses.CInteropColor** _Arg)
    {
        return _Arg;
    }

    internal static unsafe GeneratedClasses.CEffectSettingsShadow** IdentityShadowSettingsRef(GeneratedClasses.CEffectSettingsShadow** _Arg)
    {
        return _Arg;
    }

    internal static unsafe GeneratedClasses.CEffectSettingsBorder** IdentityBorderSettingsRef(GeneratedClasses.CEffectSettingsBorder** _Arg)
    {
        return _Arg;
    }

    internal static unsafe ATL.ElementPointer* IdentityPointerElement(ATL.ElementPointer* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Returns self; the tag is not read.
    /// </summary>
    internal static unsafe std._Unused_parameter* IdentityUnusedParameter(std._Unused_parameter* self, std.TagAllocator* tag)
    {
        return self;
    }

    /// <summary>
    /// Writes _Src into the slot at _Dest and returns _Dest so calls can be chained. The previous
    /// value in the slot is overwritten, and ilr is not called on it.
    /// </summary>
    internal static unsafe ATL.ElementPointer** AssignPointerElement(ATL.ElementPointer** _Dest, ATL.ElementPointer* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Returns self; first and last are not read.
    /// </summary>
    internal static unsafe std._Really_trivial_ptr_iterator_tag* IdentityTrivialIterator(std._Really_trivial_ptr_iterator_tag* self, GeneratedEnums.Direction.Direction** first, GeneratedEnums.Direction.Direction** last)
    {
        return self;
    }

    /// <summary>
    /// Same store-and-return as AssignPointerElement, for Direction pointers.
    /// </summary>
    internal static unsafe GeneratedEnums.Direction.Direction** AssignDirectionElement(GeneratedEnums.Direction.Direction** _Dest, GeneratedEnums.Direction.Direction* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    internal static unsafe std.ObjectItem* IdentityObjectItemPtr(std.ObjectItem* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Same store-and-return as AssignPointerElement, for ObjectItem pointers.
    /// </summary>
    internal static unsafe std.ObjectItem** AssignObjectItem(std.ObjectItem** _Dest, std.ObjectItem* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Runs ilr on the element only. The allocator is unused and no memory is released here.
    /// </summary>
    internal static unsafe void DestroyPointerElement(std.PointerAllocator* allocator, ATL.ElementPointer* _Ptr)
    {
        ilr(_Ptr);
    }

    /// <summary>
    /// Runs ilr, then, only when flags has bit 0 set, passes self and 8 bytes to delete, the size
    /// of one element pointer. Self is returned either way.
    /// </summary>
    internal static unsafe void* DestroyPointerElementWithFlags(ATL.ElementPointer* self, uint flags)
    {
        ilr(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 8ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Moves the stored pointer by _Off 8-byte elements by editing its raw 64-bit value. For
    /// example, address 1000 with _Off 3 becomes 1024, and _Off -1 gives 992. No bounds are
    /// checked.
    /// </summary>
    internal static unsafe void AdvancePointerIterator(ATL.ElementPointer** _Where, long _Off)
    {
        *(long*)_Where = *(long*)_Where + _Off * 8L;
    }

    /// <summary>
    /// constructed becomes true only after ilp returns. The finally block therefore calls
    /// delete(start, _Ptr) only when ilp threw, and the exception still propagates to the caller.
    /// </summary>
    internal static unsafe void ConstructPointerElementsSafely(std.PointerAllocator* allocator, ATL.ElementPointer* _Ptr, ATL.ElementPointer* source)
    {
        ATL.ElementPointer* start = _Ptr;
        bool constructed = false;
        try
        {
            ilp(_Ptr, source);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)start, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Same raw arithmetic with a 4-byte step, so address 1000 with _Off 5 becomes 1020.
    /// </summary>
    internal static unsafe void AdvanceDirectionIterator(GeneratedEnums.Direction.Direction** _Where, long _Off)
    {
        *(long*)_Where = *(long*)_Where + _Off * 4L;
    }

    /// <summary>
    /// Same arithmetic with a 16-byte step, so address 1000 with _Off 2 becomes 1032.
    /// </summary>
    internal static unsafe void AdvanceObjectIterator(std.ObjectItem** _Where, long _Off)
    {
        *(long*)_Where = *(long*)_Where + _Off * 16L;
    }

    /// <summary>
    /// The random_access_iterator_tag is not read; the 8-byte step matches AdvancePointerIterator.
    /// </summary>
    internal static unsafe void AdvancePointerIteratorTagged(ATL.ElementPointer** _Where, long _Off, std.random_access_iterator_tag tag)
    {
        *(long*)_Where = *(long*)_Where + _Off * 8L;
    }

    internal static unsafe ATL.ElementPointer* IdentityPointerArg(ATL.ElementPointer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Tag ignored; same 4-byte step as AdvanceDirectionIterator.
    /// </summary>
    internal static unsafe void AdvanceDirectionIteratorTagged(GeneratedEnums.Direction.Direction** _Where, long _Off, std.random_access_iterator_tag tag)
    {
        *(long*)_Where = *(long*)_Where + _Off * 4L;
    }

    /// <summary>
    /// Tag ignored; same 16-byte step as AdvanceObjectIterator.
    /// </summary>
    internal static unsafe void AdvanceObjectIteratorTagged(std.ObjectItem** _Where, long _Off, std.random_access_iterator_tag tag)
    {
        *(long*)_Where = *(long*)_Where + _Off * 16L;
    }

    internal static unsafe std.ObjectItem* IdentityObjectArg(std.ObjectItem* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same three-step pointer exchange as the other Swap helpers, for color replacement pointers.
    /// </summary>
    internal static unsafe void SwapColorReplacements(GeneratedClasses.CEffectColorReplacement** _Left, GeneratedClasses.CEffectColorReplacement** _Right)
    {
        GeneratedClasses.CEffectColorReplacement* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static unsafe GeneratedClasses.CEffectColorReplacement** IdentityColorReplacementRef(GeneratedClasses.CEffectColorReplacement** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The empty body pairs with PlacementAllocate, which returns _Where without allocating, so
    /// calling this releases nothing.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Ignores _Size and returns _Where, so at least _Size bytes must already be available at
    /// _Where.
    /// </summary>
    internal static unsafe void* PlacementAllocate(ulong _Size, void* _Where)
    {
        return _Where;
    }

    internal static ulong IdentityByteCount(ulong _Len)
    {
        return _Len;
    }

    /// <summary>
    /// Delegates to iln with no arguments.
    /// </summary>
    internal static void InitializeRuntime()
    {
        iln();
    }

    internal static unsafe void* AllocateAligned(ulong _Bytes, ulong _Align)
    {
        void* result;
        if (_Align > 16ul)
        {
            result = @new(_Bytes, (std.align_val_t)_Align);
        }
        else
        {
            result = @new(_Bytes);
        }
        // A null result is sent to _invalid_parameter_noinfo_noreturn before the method returns.
        if (result == null)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        return result;
    }

    internal static long MaxSignedLong()
    {
        return long.MaxValue;
    }

    /// <summary>
    /// Returns _Left whenever *_Right &gt;= *_Left and _Right otherwise, so it yields the pointer
    /// to the smaller value. Values 3 and 5 give _Left, 7 and 5 give _Right, and equal values give
    /// _Left. Both pointers are dereferenced.
    /// </summary>
    internal static unsafe ulong* SelectLargerUlongPointer(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        if (*_Right >= *_Left)
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }
        return result;
    }

    internal static unsafe void ReleaseContainerBase(std._Container_base0* self)
    {
    }

    internal static unsafe void ReleaseScreencastInfoDialog(SnagitCommonInterop.IScreencastInfoDialog* self)
    {
    }

    /// <summary>
    /// Returns self; other is not read.
    /// </summary>
    internal static unsafe SnagitCommonInterop.IScreencastInfoDialog* IdentityScreencastInfoDialog(SnagitCommonInterop.IScreencastInfoDialog* self, SnagitCommonInterop.IScreencastInfoDialog* other)
    {
        return self;
    }

    /// <summary>
    /// No cleanup call runs before freeing. With bit 0 set, self and 8 bytes go to delete, and self
    /// is returned either way.
    /// </summary>
    internal static unsafe void* DestroyScreencastInfoDialog(SnagitCommonInterop.IScreencastInfoDialog* self, uint flags)
    {
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 8ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Reinterprets the holder as a control block, so the block must start at the holder's first
    /// byte; both destroy methods end in fsz.
    /// </summary>
    internal static unsafe void DestroyControlBlockHolder(std.ControlBlockHolder* self)
    {
        fsz((std.ControlBlock*)self);
    }

    internal static unsafe void DestroyControlBlock(std.ControlBlock* self)
    {
        fsz(self);
    }

    /// <summary>
    /// GCHandle.Alloc with one argument creates a Normal handle, which keeps _ptr reachable until
    /// Free is called. The handle's IntPtr is stored as a 64-bit value in self's first 8 bytes,
    /// overwriting whatever was there without freeing it.
    /// </summary>
    internal static unsafe msclr.ManagedHandle* InitializeManagedHandle(msclr.ManagedHandle* self, SnagitCommonDotNet.ScreencastInfoDialog _ptr)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)_ptr);
        *(long*)self = handle.ToInt64();
        return self;
    }

    /// <summary>
    /// Reads the 64-bit slot back into an IntPtr and converts it to a GCHandle. The slot must hold
    /// a live handle written by InitializeManagedHandle or AssignScreencastHandle. A null target
    /// returns null, and a target of another type makes the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe SnagitCommonDotNet.ScreencastInfoDialog GetScreencastDialog(ScreencastHandle* self)
    {
        IntPtr handle = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)handle;
        return (SnagitCommonDotNet.ScreencastInfoDialog)gcHandle.Target;
    }

    /// <summary>
    /// Frees the handle so its target can be collected, then zeroes the slot. A new handle must be
    /// written into the slot before Get, Set or Free is used on it again.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeScreencastHandle(ScreencastHandle* self)
    {
        IntPtr handle = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Same allocation as InitializeManagedHandle; both write the same 8-byte layout that
    /// GetScreencastDialog reads.
    /// </summary>
    internal static unsafe ScreencastHandle* AssignScreencastHandle(ScreencastHandle* self, SnagitCommonDotNet.ScreencastInfoDialog target)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)target);
        *(long*)self = handle.ToInt64();
        return self;
    }

    /// <summary>
    /// The bool is marshaled as one byte. It is true when the handle's target is non-null, reading
    /// the msclr.ManagedHandle through the ScreencastHandle layout because both keep the handle in
    /// the first 8 bytes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasScreencastDialog(msclr.ManagedHandle* self)
    {
        return (object)GetScreencastDialog((ScreencastHandle*)self) != null;
    }

    /// <summary>
    /// Same slot-to-GCHandle read as GetScreencastDialog, cast to the proxy delegate type;
    /// GetScreencastProxyRef is identical.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe SnagitCommonInterop.CScreencastInfoDialog.delegate_proxy_type GetScreencastProxyTarget(ScreencastProxyHandle* self)
    {
        IntPtr handle = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)handle;
        return (SnagitCommonInterop.CScreencastInfoDialog.delegate_proxy_type)gcHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SnagitCommonInterop.CScreencastInfoDialog.delegate_proxy_type GetScreencastProxyRef(ScreencastProxyHandle* self)
    {
        IntPtr handle = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)handle;
        return (SnagitCommonInterop.CScreencastInfoDialog.delegate_proxy_type)gcHandle.Target;
    }

    /// <summary>
    /// Same free-then-zero sequence as FreeScreencastHandle, for the proxy slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeScreencastProxyHandle(ScreencastProxyHandle* self)
    {
        IntPtr handle = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a handle with a null target, so the slot is valid at once and
    /// SetScreencastProxyTarget can later change the target in place.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ScreencastProxyHandle* AllocateNullScreencastProxyHandle(ScreencastProxyHandle* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)null);
        *(long*)self = handle.ToInt64();
        return self;
    }

    internal static unsafe void* CastControlBlockToVoid(std.ControlBlock* self)
    {
        return (void*)self;
    }

    /// <summary>
    /// Forwards to GetScreencastDialog; GetManagedScreencastDialogValue below does exactly the
    /// same.
    /// </summary>
    internal static unsafe SnagitCommonDotNet.ScreencastInfoDialog GetManagedScreencastDialog(msclr.ManagedHandle* self)
    {
        return GetScreencastDialog((ScreencastHandle*)self);
    }

    internal static unsafe SnagitCommonDotNet.ScreencastInfoDialog GetManagedScreencastDialogValue(msclr.ManagedHandle* self)
    {
        return GetScreencastDialog((ScreencastHandle*)self);
    }

    /// <summary>
    /// Routes through ReplaceManagedScreencastDialog, which disposes the old dialog, and returns
    /// self for chaining; the Value twin behaves the same.
    /// </summary>
    internal static unsafe msclr.ManagedHandle* AssignManagedScreencastDialog(msclr.ManagedHandle* self, SnagitCommonDotNet.ScreencastInfoDialog _right)
    {
        ReplaceManagedScreencastDialog(self, _right);
        return self;
    }

    internal static unsafe msclr.ManagedHandle* AssignManagedScreencastDialogValue(msclr.ManagedHandle* self, SnagitCommonDotNet.ScreencastInfoDialog _right)
    {
        ReplaceManagedScreencastDialog(self, _right);
        return self;
    }

    /// <summary>
    /// Sets Target on the existing handle rather than allocating a new one, so the slot value stays
    /// the same. The slot must already hold a live handle, for example one from
    /// AllocateNullScreencastProxyHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ScreencastProxyHandle* SetScreencastProxyTarget(ScreencastProxyHandle* self, SnagitCommonInterop.CScreencastInfoDialog.delegate_proxy_type target)
    {
        IntPtr handle = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Target = (object)target;
        return self;
    }

    /// <summary>
    /// Both holders are reinterpreted as control blocks and passed to fub.
    /// </summary>
    internal static unsafe void SwapControlBlockHolderData(std.ControlBlockHolder* self, std.ControlBlockHolder* _Right)
    {
        fub((std.ControlBlock*)self, (std.ControlBlock*)_Right);
    }

    /// <summary>
    /// The old dialog is disposed before the handle is retargeted, so callers must not keep using
    /// the previous dialog after assigning a new one.
    /// </summary>
    internal static unsafe void ReplaceManagedScreencastDialog(msclr.ManagedHandle* self, SnagitCommonDotNet.ScreencastInfoDialog _new_ptr)
    {
        SnagitCommonDotNet.ScreencastInfoDialog current = GetScreencastDialog((ScreencastHandle*)self);
        // Reference comparison: assigning the dialog already held is a no-op, so that dialog is
        // not disposed.
        if ((object)current != (object)_new_ptr)
        {
            if ((object)current != null)
            {
                // Dispose runs only when the current dialog is non-null and implements
                // IDisposable; otherwise it is simply dropped from the handle.
                IDisposable disposable = (object)current as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // Retargets the existing handle. Passing null disposes the old dialog and leaves a
            // handle with a null target, after which HasScreencastDialog returns false.
            SetScreencastHandleTarget((ScreencastHandle*)self, _new_ptr);
        }
    }

    internal static unsafe void* CastControlBlockToVoidRef(std.ControlBlock* self)
    {
        return (void*)self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ScreencastHandle* SetScreencastHandleTarget(ScreencastHandle* self, SnagitCommonDotNet.ScreencastInfoDialog target)
    {
        // Same in-place retargeting as SetScreencastProxyTarget, for the dialog slot; the handle
        // must already be allocated.
        IntPtr handle = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Target = (object)target;
        return self;
    }

    internal static unsafe std.ControlBlock* IdentityControlBlock(std.ControlBlock* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns self and ignores other; each Identity helper for the interop interfaces below has
    /// this same shape.
    /// </summary>
    internal static unsafe GeneratedClasses.IToasterInterop* IdentityToasterInterop(GeneratedClasses.IToasterInterop* self, GeneratedClasses.IToasterInterop* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.ITrackerbirdController* IdentityTrackerbirdController(GeneratedClasses.ITrackerbirdController* self, GeneratedClasses.ITrackerbirdController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IShareHistoryInterop* IdentityShareHistoryInterop(GeneratedClasses.IShareHistoryInterop* self, GeneratedClasses.IShareHistoryInterop* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IProgramOutputManagerController* IdentityProgramOutputManagerController(GeneratedClasses.IProgramOutputManagerController* self, GeneratedClasses.IProgramOutputManagerController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IFeatureSwitch* IdentityFeatureSwitch(GeneratedClasses.IFeatureSwitch* self, GeneratedClasses.IFeatureSwitch* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IFeatureSwitchController* IdentityFeatureSwitchController(GeneratedClasses.IFeatureSwitchController* self, GeneratedClasses.IFeatureSwitchController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IWindowUtil* IdentityWindowUtil(GeneratedClasses.IWindowUtil* self, GeneratedClasses.IWindowUtil* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IAppUtilsController* IdentityAppUtilsController(GeneratedClasses.IAppUtilsController* self, GeneratedClasses.IAppUtilsController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IIPCNotifyController* IdentityIpcNotifyController(GeneratedClasses.IIPCNotifyController* self, GeneratedClasses.IIPCNotifyController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IRedirect* IdentityRedirect(GeneratedClasses.IRedirect* self, GeneratedClasses.IRedirect* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IDotNetAppUtils* IdentityDotNetAppUtils(GeneratedClasses.IDotNetAppUtils* self, GeneratedClasses.IDotNetAppUtils* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IOutputInstallerInterop* IdentityOutputInstallerInterop(GeneratedClasses.IOutputInstallerInterop* self, GeneratedClasses.IOutputInstallerInterop* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IOutputterInterop* IdentityOutputterInterop(GeneratedClasses.IOutputterInterop* self, GeneratedClasses.IOutputterInterop* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.ISharingStateInterop* IdentitySharingStateInterop(GeneratedClasses.ISharingStateInterop* self, GeneratedClasses.ISharingStateInterop* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IOutputIdProvider* IdentityOutputIdProvider(GeneratedClasses.IOutputIdProvider* self, GeneratedClasses.IOutputIdProvider* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IOutputController* IdentityOutputController(GeneratedClasses.IOutputController* self, GeneratedClasses.IOutputController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IOutputManagerInterop* IdentityOutputManagerInterop(GeneratedClasses.IOutputManagerInterop* self, GeneratedClasses.IOutputManagerInterop* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IImportController* IdentityImportController(GeneratedClasses.IImportController* self, GeneratedClasses.IImportController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IBuiltInOutputHandler* IdentityBuiltInOutputHandler(GeneratedClasses.IBuiltInOutputHandler* self, GeneratedClasses.IBuiltInOutputHandler* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IVideoFromImagesController* IdentityVideoFromImagesController(GeneratedClasses.IVideoFromImagesController* self, GeneratedClasses.IVideoFromImagesController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IVideoFromImagesInterop* IdentityVideoFromImagesInterop(GeneratedClasses.IVideoFromImagesInterop* self, GeneratedClasses.IVideoFromImagesInterop* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IRegistryConfig* IdentityRegistryConfig(GeneratedClasses.IRegistryConfig* self, GeneratedClasses.IRegistryConfig* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IAboutDialogController* IdentityAboutDialogController(GeneratedClasses.IAboutDialogController* self, GeneratedClasses.IAboutDialogController* other)
    {
        return self;
    }

    internal static unsafe GeneratedClasses.IAboutDialog* IdentityAboutDialog(GeneratedClasses.IAboutDialog* self, GeneratedClasses.IAboutDialog* other)
    {
        return self;
    }

    /// <summary>
    /// The check keeps the cast to int from overflowing: _count 2147483648 throws and 2147483647
    /// passes. Exactly _count characters are read from index 0, so no terminator is needed, and
    /// _count 0 gives an empty string.
    /// </summary>
    internal static unsafe string CreateStringFromChars(char* _src, ulong _count)
    {
        if (_count > 2147483647ul)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        return new string(_src, 0, (int)_count);
    }

    internal static unsafe string CreateStringFromComString(ATL.ElementPointer* _from_obj)
    {
        // Length and characters both come from the same object viewed as ATL.StringHolder, through
        // ilw and ilv. Both calls run before the length check.
        ulong length = (ulong)ilw((ATL.StringHolder*)_from_obj);
        char* chars = ilv((ATL.StringHolder*)_from_obj);
        if (length > 2147483647ul)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        return new string(chars, 0, (int)length);
    }

    /// <summary>
    /// A negative HRESULT means failure. Zero and positive values such as 1 return quietly, while
    /// any negative value, for example -1, goes to _com_issue_error.
    /// </summary>
    internal static void ThrowIfFailed(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe _variant_t* CopyVariant(_variant_t* self, _variant_t* varSrc)
    {
        // VariantCopy clears its destination before copying, so self is first set to an empty
        // VARIANT with VariantInit. A failed copy passes its HRESULT to _com_issue_error, and
        // otherwise self is returned.
        VariantInit((tagVARIANT*)self);
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
        return self;
    }

    internal static unsafe GeneratedClasses.CDocumentInfo* GetDocumentInfo(std.DocumentInfoHandle* self)
    {
        // The CDocumentInfo pointer is stored in the handle's first 8 bytes and returned without
        // any check.
        return *(GeneratedClasses.CDocumentInfo**)self;
    }

    internal static unsafe sbyte* ReleaseNativeString(msclr.interop.details.NativeStringHolder* self)
    {
        // Returns the buffer and stores null in the slot, so the holder no longer refers to the
        // buffer. A later FreeNativeString then passes null to ils.
        sbyte* pointer = *(sbyte**)self;
        *(sbyte**)self = null;
        return pointer;
    }

    internal static unsafe sbyte* GetNativeStringPointer(msclr.interop.details.NativeStringHolder* self)
    {
        return *(sbyte**)self;
    }

    internal static unsafe void FreeNativeString(msclr.interop.details.NativeStringHolder* self)
    {
        // Passes the stored pointer to ils; the slot keeps its value afterwards.
        ils(*(sbyte**)self);
    }

    /// <summary>
    /// Stores the result of ilu(_size) in the slot, replacing any previous pointer without passing
    /// it to ils.
    /// </summary>
    internal static unsafe msclr.interop.details.NativeStringHolder* AllocateNativeString(msclr.interop.details.NativeStringHolder* self, ulong _size)
    {
        *(sbyte**)self = ilu(_size);
        return self;
    }

    internal static unsafe SnagitCommonDotNet.About.IAboutDialog GetAboutDialog(msclr.AboutDialogHandle* self)
    {
        // Reinterprets the handle as AboutDialogHandleData and returns what ghq produces.
        return ghq((AboutDialogHandleData*)self);
    }

    internal static unsafe msclr.AboutDialogHandle* AssignAboutDialog(msclr.AboutDialogHandle* self, SnagitCommonDotNet.About.IAboutDialog _right)
    {
        // gkd performs the assignment, and self is returned for chaining.
        gkd(self, _right);
        return self;
    }

    internal static unsafe msclr.AboutDialogHandle* InitializeAboutDialogHandle(msclr.AboutDialogHandle* self, SnagitCommonDotNet.About.IAboutDialog _ptr)
    {
        // Same Normal GCHandle scheme as InitializeManagedHandle: the handle is stored as 64 bits
        // in self's first 8 bytes.
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)_ptr);
        *(long*)self = handle.ToInt64();
        return self;
    }

    internal static unsafe SnagitCommonDotNet.Registry.IRegistryConfig GetRegistryConfig(msclr.RegistryConfigHandle* self)
    {
        // Reinterprets the handle as RegistryHandleData and returns what ghv produces.
        return ghv((RegistryHandleData*)self);
    }
}
