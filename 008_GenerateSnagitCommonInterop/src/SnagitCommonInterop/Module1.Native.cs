// 008's own native helpers: the functions that Module1.cs, Module1.Marshalling.cs and SnagitInterop.Generated.cs call and that
// the generated interop did not carry (allocation, native constructors and destructors, field marshalling, std::vector /
// shared_ptr / std::function / CComBSTR / VARIANT helpers, gcroot getters). Every alias the three files use is here.
// The native layouts are the host stand-in's (stubs/NativeHost); memory comes from the process heap (AllocHGlobal).
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using SnagitCommonDotNet;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using GeneratedClasses;
using NativeDirection = GeneratedEnums.Direction.Direction;

internal unsafe partial class Module1
{
    #region Allocation (operator new/delete and the STL allocator helpers)

    /// <summary>
    /// The alignment plain operator new is treated as giving. fry compares against it to choose
    /// which delete to use, so only blocks that were allocated with a larger alignment go through
    /// the aligned path, which reads the stored raw pointer.
    /// </summary>
    private const ulong DefaultNewAlignment = 16ul;

    /// <summary>operator new(size).</summary>
    internal static void* @new(ulong size)
    {
        // A zero-byte request still gets one byte, so every call returns a distinct non-null
        // block, as operator new must. AllocHGlobal throws OutOfMemoryException rather than
        // returning null when the heap is exhausted.
        return (void*)Marshal.AllocHGlobal(new IntPtr((long)(size == 0ul ? 1ul : size)));
    }

    /// <summary>operator new(size, align_val_t): over-allocates and keeps the raw block just before the aligned one.</summary>
    internal static void* @new(ulong size, std.align_val_t align)
    {
        // The mask below rounds correctly only when the alignment is a power of two, which
        // align_val_t values are.
        ulong alignment = (ulong)align;
        // The block is over-allocated by alignment + 8 bytes. The 8 bytes hold the raw pointer in
        // front of the aligned block, and the alignment bytes leave room to round up.
        byte* raw = (byte*)Marshal.AllocHGlobal(new IntPtr((long)(size + alignment + 8ul)));
        // Rounds raw + 8 up to the next multiple of the alignment. Example with raw = 0x1004 and
        // alignment 32: 0x100C + 31 = 0x102B, and masking with ~31 gives 0x1020. That result is
        // 32-aligned and at least 8 bytes past raw.
        ulong aligned = ((ulong)(raw + 8) + alignment - 1ul) & ~(alignment - 1ul);
        ((void**)aligned)[-1] = raw;
        // The slot at aligned - 8 now holds raw, and the aligned delete reads it back from there.
        // A caller must therefore never write in front of the returned pointer.
        return (void*)aligned;
    }

    /// <summary>operator delete(p, size).</summary>
    internal static void delete(void* pointer, ulong size)
    {
        // Deleting null does nothing, as in C++. The size is ignored because FreeHGlobal frees by
        // pointer alone.
        if (pointer != null)
        {
            Marshal.FreeHGlobal((IntPtr)pointer);
        }
    }

    /// <summary>operator delete(p, size, align_val_t).</summary>
    internal static void delete(void* pointer, ulong size, std.align_val_t align)
    {
        if (pointer != null)
        {
            // Frees the raw block that the aligned new stored just before the pointer. Only
            // pointers returned by @new(size, align) may be passed to this overload.
            Marshal.FreeHGlobal((IntPtr)((void**)pointer)[-1]);
        }
    }

    /// <summary>
    /// Allocate and Deallocate are the plain new and delete under the names the generated code
    /// calls.
    /// </summary>
    internal static void* Allocate(ulong size) => @new(size);

    internal static void Deallocate(void* pointer, ulong size) => delete(pointer, size);

    /// <summary>Placement delete: nothing was allocated.</summary>
    internal static void PlacementDeallocate(void* pointer, void* place)
    {
    }

    /// <summary>std::allocator&lt;T&gt;::allocate: count elements of a size, with an alignment.</summary>
    internal static void* fsb(ulong count, ulong size, ulong align)
    {
        // A request for no elements returns null without allocating, as std::allocator does. fry
        // then receives null and frees nothing.
        if (count == 0ul)
        {
            return null;
        }
        // The overflow check runs before the multiply. Example: with size 8, at most
        // ulong.MaxValue / 8 elements pass; one more would wrap count * size around to a small
        // number.
        if (count > ulong.MaxValue / size)
        {
            // Stands for C++'s bad_array_new_length, reported with the managed out-of-memory
            // exception.
            throw new OutOfMemoryException("bad_array_new_length");
        }
        return AllocateAligned(count * size, align);
    }

    /// <summary>std::allocator&lt;T&gt;::deallocate.</summary>
    internal static void fry(void* pointer, ulong count, ulong size, ulong align)
    {
        // Only alignments above 16 have a raw pointer stored in front of the block, so only they
        // take the aligned delete. Example: align 32 takes the aligned delete, while align 8 or 16
        // takes the plain one.
        if (align > DefaultNewAlignment)
        {
            delete(pointer, count * size, (std.align_val_t)align);
        }
        else
        {
            delete(pointer, count * size);
        }
    }

    /// <summary>
    /// AllocateAligned and DeallocateAligned are the allocator pair under the names the generated
    /// code calls.
    /// </summary>
    internal static void* AllocateAligned(ulong count, ulong size, ulong align) => fsb(count, size, align);

    internal static void DeallocateAligned(void* pointer, ulong count, ulong size, ulong align) => fry(pointer, count, size, align);

    /// <summary>
    /// Stands for the C runtime's invalid-parameter handler, which never returns. Throwing keeps
    /// the caller from continuing past the bad argument.
    /// </summary>
    internal static void _invalid_parameter_noinfo_noreturn()
    {
        throw new InvalidOperationException("Invalid parameter passed to a C runtime function.");
    }

    #endregion

    #region CComBSTR, marshal_context, VARIANT and COM errors

    /// <summary>CRT/ATL start-up of the interop module: a managed process has nothing to set up.</summary>
    internal static void iln()
    {
    }

    /// <summary>CComBSTR copy constructor.</summary>
    internal static void ilp(ATL.ElementPointer* destination, ATL.ElementPointer* source)
    {
        // Makes a deep copy, so each CComBSTR owns and frees its own string; a null source stays
        // null. The destination's previous string is not released here, so the destination must be
        // raw storage or already empty.
        destination->m_str = source->m_str == null ? null : AllocBstr(ReadBstr(source));
    }

    /// <summary>
    /// CopyConstruct is the name EmplaceBack uses for the same copy constructor.
    /// </summary>
    internal static void CopyConstruct(ATL.ElementPointer* destination, ATL.ElementPointer* source) => ilp(destination, source);

    /// <summary>CComBSTR destructor (SysFreeString).</summary>
    internal static void ilr(ATL.ElementPointer* self)
    {
        // The slot is set to null after freeing, so destroying the same slot twice is harmless.
        // WriteBstr and the vector tidy routines rely on this.
        if (self->m_str != null)
        {
            Marshal.FreeBSTR((IntPtr)self->m_str);
            self->m_str = null;
        }
    }

    /// <summary>CComBSTR::operator BSTR.</summary>
    internal static char* ilv(ATL.StringHolder* self) => self->m_str;

    /// <summary>CComBSTR::Length (SysStringLen: the byte-length prefix / 2).</summary>
    internal static uint ilw(ATL.StringHolder* self)
    {
        // A BSTR is preceded by a 4-byte count of bytes, not characters, with the terminator
        // excluded. Example: "abc" stores 6, and 6 / 2 gives 3. A null BSTR has length 0.
        return self->m_str == null ? 0u : *((uint*)self->m_str - 1) / 2u;
    }

    /// <summary>marshal_context buffer: allocate.</summary>
    internal static sbyte* ilu(ulong size) => (sbyte*)Marshal.AllocHGlobal(new IntPtr((long)size));

    /// <summary>marshal_context buffer: free.</summary>
    internal static void ils(sbyte* pointer)
    {
        // A null buffer is ignored, so freeing an unused marshal_context slot is harmless.
        if (pointer != null)
        {
            Marshal.FreeHGlobal((IntPtr)pointer);
        }
    }

    /// <summary>
    /// OLE VARTYPE values. VT_ARRAY and VT_BYREF are flag bits combined with a base type; for
    /// example, VT_BYREF | VT_BSTR is 0x4008.
    /// </summary>
    private const ushort VT_EMPTY = 0, VT_BSTR = 8, VT_DISPATCH = 9, VT_UNKNOWN = 13, VT_RECORD = 36, VT_ARRAY = 0x2000, VT_BYREF = 0x4000;
    /// <summary>
    /// The HRESULT that VariantCopy returns for a variant type it refuses to copy.
    /// </summary>
    private const int DISP_E_BADVARTYPE = unchecked((int)0x80020008);

    internal static void VariantInit(tagVARIANT* variant)
    {
        // Only the type tag is set. The value bytes are left as they are, because under VT_EMPTY
        // they carry no meaning.
        variant->vt = VT_EMPTY;
    }

    /// <summary>VariantCopy for the by-value variants (numbers, dates, booleans, BSTR) and by-reference ones.</summary>
    internal static int VariantCopy(tagVARIANT* destination, tagVARIANT* source)
    {
        ushort type = source->vt;
        // By-value arrays, IDispatch, IUnknown and record variants are refused before the
        // destination is touched. By-reference variants of any type pass, because only their
        // pointer is copied and the copy owns nothing.
        if ((type & VT_BYREF) == 0 && ((type & VT_ARRAY) != 0 || type == VT_DISPATCH || type == VT_UNKNOWN || type == VT_RECORD))
        {
            return DISP_E_BADVARTYPE;
        }
        // The destination's old BSTR is released here, because the struct copy below overwrites
        // its pointer.
        if (destination->vt == VT_BSTR && destination->bstrVal != null)
        {
            Marshal.FreeBSTR((IntPtr)destination->bstrVal);
        }
        *destination = *source;
        // After the bitwise copy both variants point at the same BSTR. Giving the destination its
        // own copy lets each variant be cleared independently.
        if (type == VT_BSTR && source->bstrVal != null)
        {
            destination->bstrVal = AllocBstr(Marshal.PtrToStringBSTR((IntPtr)source->bstrVal));
        }
        // 0 is S_OK.
        return 0;
    }

    internal static void _com_issue_error(int hr)
    {
        // Raises the failed HRESULT as a COMException with hr as its ErrorCode. The message prints
        // it as eight hex digits, so 5 appears as 00000005.
        throw new COMException("The COM call failed (HRESULT 0x" + hr.ToString("X8") + ").", hr);
    }

    /// <summary>
    /// A null string maps to a null BSTR, not an empty one, so null and "" stay distinct on the
    /// native side.
    /// </summary>
    private static char* AllocBstr(string value) => value == null ? null : (char*)Marshal.StringToBSTR(value);

    /// <summary>A CComBSTR as a string; a null BSTR stays null.</summary>
    private static string ReadBstr(ATL.ElementPointer* slot) => slot->m_str == null ? null : CreateStringFromComString(slot);

    /// <summary>
    /// Frees whatever string the slot already owns before storing the new one, so repeated writes
    /// to a field do not leave old BSTRs behind. The slot must hold a valid BSTR or null.
    /// </summary>
    private static void WriteBstr(ATL.ElementPointer* slot, string value)
    {
        ilr(slot);
        slot->m_str = AllocBstr(value);
    }

    #endregion

    #region gcroot getters

    /// <summary>
    /// A zero handle means the gcroot was never set, and it yields null. Any other value must be a
    /// live handle that was produced by GCHandle.ToIntPtr.
    /// </summary>
    private static object HandleTarget(IntPtr handle) => handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;

    /// <summary>
    /// Each getter reads the GCHandle in a native holder and casts its target to an interface. A
    /// zero handle gives null, while a target of the wrong type throws InvalidCastException.
    /// </summary>
    internal static SnagitCommonDotNet.Outputs.IOutputInstallerInterop GetHandleTarget(OutputInstallerHandleData* b) => (SnagitCommonDotNet.Outputs.IOutputInstallerInterop)HandleTarget(b->Handle);
    internal static SnagitCommonDotNet.Utilities.IDotNetAppUtils GetHandleTarget(DotNetAppUtilsHandleData* b) => (SnagitCommonDotNet.Utilities.IDotNetAppUtils)HandleTarget(b->Handle);
    internal static SnagitCommonDotNet.Utilities.IWindowUtil GetHandleTarget(WindowUtilHandleData* b) => (SnagitCommonDotNet.Utilities.IWindowUtil)HandleTarget(b->Handle);
    internal static SnagitCommonDotNet.FeatureSwitch.IFeatureSwitch GetHandleTarget(FeatureSwitchHandleData* b) => (SnagitCommonDotNet.FeatureSwitch.IFeatureSwitch)HandleTarget(b->Handle);
    internal static SnagitCommonDotNet.ShareHistory.IShareHistoryInterop GetHandleTarget(ShareHistoryHandleData* b) => (SnagitCommonDotNet.ShareHistory.IShareHistoryInterop)HandleTarget(b->Handle);
    internal static SnagitCommonDotNet.IToasterInterop GetHandleTarget(ToasterHandleData* b) => (SnagitCommonDotNet.IToasterInterop)HandleTarget(b->Handle);

    /// <summary>gcroot&lt;IAboutDialog^&gt;::operator-&gt;.</summary>
    internal static SnagitCommonDotNet.About.IAboutDialog ghq(AboutDialogHandleData* b) => (SnagitCommonDotNet.About.IAboutDialog)HandleTarget(b->Handle);

    /// <summary>gcroot&lt;IRegistryConfig^&gt;::operator-&gt;.</summary>
    internal static SnagitCommonDotNet.Registry.IRegistryConfig ghv(RegistryHandleData* b) => (SnagitCommonDotNet.Registry.IRegistryConfig)HandleTarget(b->Handle);

    /// <summary>gcroot&lt;IAboutDialog^&gt;::operator=.</summary>
    internal static void gkd(msclr.AboutDialogHandle* b, SnagitCommonDotNet.About.IAboutDialog value)
    {
        // The msclr holder is reinterpreted as AboutDialogHandleData, which is the layout ghq
        // reads the handle from.
        SetHandleTarget((AboutDialogHandleData*)b, value);
    }

    #endregion

    #region std::vector

    /// <summary>
    /// Pointer subtraction counts elements, not bytes. An empty vector has both pointers null, so
    /// its count is 0.
    /// </summary>
    private static ulong Count(std.NativeBlock24A* v) => (ulong)(v->Last - v->First);
    private static ulong Count(std.NativeBlock24B* v) => (ulong)(v->Last - v->First);
    private static ulong Count(std.NativeBlock24C* v) => (ulong)(v->Last - v->First);

    /// <summary>vector&lt;CComBSTR&gt;::_Tidy.</summary>
    internal static void fku(std.NativeBlock24A* v)
    {
        // Every CComBSTR in [First, Last) is destroyed, and then the whole capacity up to End is
        // returned to the allocator.
        if (v->First != null)
        {
            for (ATL.ElementPointer* p = v->First; p != v->Last; p++)
            {
                ilr(p);
            }
            DeallocatePointers((std.PointerAllocator*)v, v->First, (ulong)(v->End - v->First));
        }
        // Leaving all three pointers null is the empty state that every routine here expects, so
        // tidying a vector twice does nothing harmful.
        v->First = v->Last = v->End = null;
    }

    /// <summary>vector&lt;Direction&gt;::_Tidy.</summary>
    internal static void fld(std.NativeBlock24B* v)
    {
        if (v->First != null)
        {
            // Directions are plain enum values, so the storage is freed without destroying any
            // elements.
            DeallocateDirections((std.DirectionAllocator*)v, v->First, (ulong)(v->End - v->First));
        }
        v->First = v->Last = v->End = null;
    }

    /// <summary>vector&lt;shared_ptr&lt;CEffectColorReplacement&gt;&gt;::_Tidy.</summary>
    internal static void flm(std.NativeBlock24C* v)
    {
        if (v->First != null)
        {
            for (std.ObjectItem* p = v->First; p != v->Last; p++)
            {
                // Each shared_ptr drops its use. The element object is destroyed only when this
                // vector held its last use.
                ReleaseShared(&p->Rep);
                p->Ptr = null;
            }
            DeallocateObjects((std.ObjectAllocator*)v, v->First, (ulong)(v->End - v->First));
        }
        v->First = v->Last = v->End = null;
    }

    /// <summary>vector&lt;CComBSTR&gt;::assign(first, last).</summary>
    internal static void fox(std.NativeBlock24A* v, ATL.ElementPointer* first, ATL.ElementPointer* last, std.forward_iterator_tag tag)
    {
        // assign replaces the contents. The old elements and storage are released first, and the
        // new storage is sized exactly to the range, so 3 strings give capacity 3.
        fku(v);
        ulong count = (ulong)(last - first);
        if (count == 0ul)
        {
            return;
        }
        v->First = AllocatePointers((std.PointerAllocator*)v, count);
        v->End = v->First + count;
        // Last is set to the end of the copies, which is First + count after all of them are made.
        v->Last = fpa(first, last, v->First, (std.PointerAllocator*)v);
    }

    /// <summary>Uninitialized copy of CComBSTRs; returns the end of the copies.</summary>
    internal static ATL.ElementPointer* fpa(ATL.ElementPointer* first, ATL.ElementPointer* last, ATL.ElementPointer* destination, std.PointerAllocator* allocator)
    {
        // Copy-constructs into raw storage, so the destination slots must hold nothing that needs
        // freeing.
        for (; first != last; first++, destination++)
        {
            ilp(destination, first);
        }
        return destination;
    }

    /// <summary>vector&lt;Direction&gt;::assign(first, last).</summary>
    internal static void fpc(std.NativeBlock24B* v, NativeDirection* first, NativeDirection* last, std.forward_iterator_tag tag)
    {
        fld(v);
        ulong count = (ulong)(last - first);
        if (count == 0ul)
        {
            return;
        }
        v->First = AllocateDirections((std.DirectionAllocator*)v, count);
        v->End = v->First + count;
        v->Last = v->First;
        // The enum values are copied one by one, and Last advances until it reaches End.
        for (; first != last; first++)
        {
            *v->Last++ = *first;
        }
    }

    /// <summary>vector&lt;shared_ptr&lt;…&gt;&gt;::assign(first, last).</summary>
    internal static void fph(std.NativeBlock24C* v, std.ObjectItem* first, std.ObjectItem* last, std.forward_iterator_tag tag)
    {
        flm(v);
        ulong count = (ulong)(last - first);
        if (count == 0ul)
        {
            return;
        }
        v->First = AllocateObjects((std.ObjectAllocator*)v, count);
        v->End = v->First + count;
        // Each copy adds a use to its control block, so after this both the source range and the
        // vector own the objects.
        v->Last = fpk(first, last, v->First, (std.ObjectAllocator*)v);
    }

    /// <summary>Uninitialized copy of shared_ptrs (each copy takes a reference); returns the end of the copies.</summary>
    internal static std.ObjectItem* fpk(std.ObjectItem* first, std.ObjectItem* last, std.ObjectItem* destination, std.ObjectAllocator* allocator)
    {
        for (; first != last; first++, destination++)
        {
            *destination = *first;
            // An empty shared_ptr has no control block and takes no use. A copy never changes the
            // weak count.
            if (destination->Rep != null)
            {
                destination->Rep->Uses++;
            }
        }
        return destination;
    }

    internal static ATL.ElementPointer* UninitializedMove(ATL.ElementPointer* first, ATL.ElementPointer* last, ATL.ElementPointer* destination, std.PointerAllocator* allocator)
    {
        for (; first != last; first++, destination++)
        {
            // Ownership of the BSTR passes to the destination. The source is nulled so that
            // destroying it later frees nothing.
            destination->m_str = first->m_str;
            first->m_str = null;
        }
        return destination;
    }

    internal static std.ObjectItem* UninitializedMove(std.ObjectItem* first, std.ObjectItem* last, std.ObjectItem* destination, std.ObjectAllocator* allocator)
    {
        for (; first != last; first++, destination++)
        {
            *destination = *first;
            // The source is left empty, so the reference moves without any change to the use
            // count.
            first->Ptr = null;
            first->Rep = null;
        }
        return destination;
    }

    private static ulong GrowTo(ulong size, ulong capacity)
    {
        // Capacity grows by half again, but always to at least size + 1. Examples: size 4 with
        // capacity 4 gives 6; capacity 1 gives 1, which is raised to 2; an empty vector gives 1.
        ulong grown = capacity + capacity / 2ul;
        return grown < size + 1ul ? size + 1ul : grown;
    }

    /// <summary>vector&lt;CComBSTR&gt;::emplace_back(const CComBSTR&amp;).</summary>
    internal static void EmplaceBack(std.NativeBlock24A* v, ATL.ElementPointer* value)
    {
        // When the vector is full, new storage is allocated, the new element is built there, the
        // old elements are moved over, and the old block is freed.
        if (v->Last == v->End)
        {
            ulong size = Count(v);
            ulong capacity = GrowTo(size, (ulong)(v->End - v->First));
            ATL.ElementPointer* storage = AllocatePointers((std.PointerAllocator*)v, capacity);
            // The new element is built before the old ones are moved. value may point into the old
            // storage and is still intact at that moment.
            CopyConstruct(storage + size, value);
            MoveElements(v, v->First, v->Last, storage);
            if (v->First != null)
            {
                // The move left the old slots empty, so only the block is freed, passing the old
                // capacity.
                DeallocatePointers((std.PointerAllocator*)v, v->First, (ulong)(v->End - v->First));
            }
            v->First = storage;
            // The size grows by one. Example: size 2 grows to capacity 3, and Last ends at storage
            // + 3.
            v->Last = storage + size + 1;
            v->End = storage + capacity;
            return;
        }
        // When there is room, the copy is built in place at Last.
        CopyConstruct(v->Last, value);
        v->Last++;
    }

    /// <summary>vector&lt;Direction&gt;::emplace_back.</summary>
    internal static void EmplaceBack(std.NativeBlock24B* v, NativeDirection* value)
    {
        // The value is read out first, because it may be an element of this vector whose storage
        // is freed during growth.
        NativeDirection item = *value;
        if (v->Last == v->End)
        {
            ulong size = Count(v);
            ulong capacity = GrowTo(size, (ulong)(v->End - v->First));
            NativeDirection* storage = AllocateDirections((std.DirectionAllocator*)v, capacity);
            for (ulong i = 0; i < size; i++)
            {
                storage[i] = v->First[i];
            }
            if (v->First != null)
            {
                DeallocateDirections((std.DirectionAllocator*)v, v->First, (ulong)(v->End - v->First));
            }
            v->First = storage;
            // Last is set to the old size, so the store below appends at the same position whether
            // or not the vector grew.
            v->Last = storage + size;
            v->End = storage + capacity;
        }
        *v->Last = item;
        v->Last++;
    }

    /// <summary>vector&lt;shared_ptr&lt;…&gt;&gt;::emplace_back(const shared_ptr&amp;).</summary>
    internal static void EmplaceBack(std.NativeBlock24C* v, std.ObjectItem* value)
    {
        // A bitwise copy is taken before any growth, because value may live in storage that is
        // about to be freed. This copy adds no use until fpk copies it in.
        std.ObjectItem item = *value;
        if (v->Last == v->End)
        {
            ulong size = Count(v);
            ulong capacity = GrowTo(size, (ulong)(v->End - v->First));
            std.ObjectItem* storage = AllocateObjects((std.ObjectAllocator*)v, capacity);
            MoveElements(v, v->First, v->Last, storage);
            if (v->First != null)
            {
                DeallocateObjects((std.ObjectAllocator*)v, v->First, (ulong)(v->End - v->First));
            }
            v->First = storage;
            v->Last = storage + size;
            v->End = storage + capacity;
        }
        // fpk writes the saved copy at Last and adds the use that the vector's element now owns.
        // The caller's shared_ptr keeps its own use.
        fpk(&item, &item + 1, v->Last, (std.ObjectAllocator*)v);
        v->Last++;
    }

    #endregion

    #region shared_ptr control blocks

    /// <summary>
    /// Cdecl signature of the two control-block virtual functions, which both take the block
    /// itself.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void RefCountCall(std._Ref_count_base* self);

    /// <summary>Drops one use of a control block: at zero its _Destroy (vtable slot 0) runs, then its _Delete_this (slot 1).</summary>
    private static void ReleaseShared(std._Ref_count_base** slot)
    {
        // The slot is emptied whatever the outcome below, as a shared_ptr is after reset.
        std._Ref_count_base* rep = *slot;
        *slot = null;
        // Nothing more happens for an empty slot or while other uses remain. Example: Uses 2 drops
        // to 1 and the method returns; Uses 1 drops to 0 and destruction follows.
        if (rep == null || --rep->Uses != 0)
        {
            return;
        }
        if (rep->VTable != null)
        {
            void** table = (void**)rep->VTable;
            // Slot 0 destroys the owned object. The control block itself stays alive while any
            // weak count remains.
            Marshal.GetDelegateForFunctionPointer<RefCountCall>((IntPtr)table[0])(rep);
            // All the uses together hold one weak count. A block from MakeShared starts with Weaks
            // 1, reaches 0 here, and slot 1 then frees the block.
            if (--rep->Weaks == 0)
            {
                Marshal.GetDelegateForFunctionPointer<RefCountCall>((IntPtr)table[1])(rep);
            }
        }
    }

    /// <summary>shared_ptr destructor.</summary>
    internal static void fsz(std.ControlBlock* self)
    {
        // Releasing the use and clearing Ptr leaves an empty shared_ptr.
        ReleaseShared(&self->Rep);
        self->Ptr = null;
    }

    /// <summary>shared_ptr::swap.</summary>
    internal static void fub(std.ControlBlock* left, std.ControlBlock* right)
    {
        // Swaps both the object pointer and the control block by whole-struct copies; no counts
        // change.
        std.ControlBlock temp = *left;
        *left = *right;
        *right = temp;
    }

    // The control block this module makes for a shared CEffectColorReplacement: {vtable, uses, weaks, object}.
    [StructLayout(LayoutKind.Sequential)]
    private struct ColorReplacementRefCount
    {
        /// <summary>
        /// Base must come first, so that a pointer to this struct is also a pointer to its
        /// _Ref_count_base. The two delegates below rely on this to cast back.
        /// </summary>
        public std._Ref_count_base Base;
        /// <summary>
        /// The object this block destroys. The shared_ptr's Ptr points to the same object.
        /// </summary>
        public CEffectColorReplacement* Object;
    }

    /// <summary>
    /// Slot 0 action: calls DestroyColorReplacement on the object the block owns.
    /// </summary>
    private static readonly RefCountCall DestroyColorReplacementCall = self => DestroyColorReplacement(((ColorReplacementRefCount*)self)->Object, 1u);
    private static readonly RefCountCall DeleteColorReplacementCountCall = self => delete(self, (ulong)sizeof(ColorReplacementRefCount));
    /// <summary>
    /// A two-entry vtable shared by every color-replacement block, built once and never freed. The
    /// delegates live in static fields, so the function pointers in the table stay valid for the
    /// life of the process.
    /// </summary>
    private static void** colorReplacementRefCountTable;

    /// <summary>make_shared-like: a shared_ptr that owns the native object.</summary>
    private static std.ObjectItem MakeShared(CEffectColorReplacement* native)
    {
        // The table is built on the first call. 2 * 8 bytes holds two 8-byte function pointers.
        if (colorReplacementRefCountTable == null)
        {
            void** table = (void**)@new(2ul * 8ul);
            table[0] = (void*)Marshal.GetFunctionPointerForDelegate(DestroyColorReplacementCall);
            table[1] = (void*)Marshal.GetFunctionPointerForDelegate(DeleteColorReplacementCountCall);
            colorReplacementRefCountTable = table;
        }
        var rep = (ColorReplacementRefCount*)@new((ulong)sizeof(ColorReplacementRefCount));
        rep->Base.VTable = colorReplacementRefCountTable;
        // The block starts with one use, for the returned shared_ptr, and one weak count held for
        // the uses. ReleaseShared drops the weak count when the last use goes.
        rep->Base.Uses = 1;
        rep->Base.Weaks = 1;
        rep->Object = native;
        // The caller owns the single use and must release it exactly once, directly or through a
        // container that owns a copy.
        return new std.ObjectItem { Ptr = native, Rep = (std._Ref_count_base*)rep };
    }

    #endregion

    #region std::function

    /// <summary>std::function::_Tidy: a callable stored outside the local buffer is freed; the function becomes empty.</summary>
    private static void TidyFunction(byte* storage, void** impl)
    {
        // The callable lives in the 56-byte local buffer when Impl points inside Storage;
        // otherwise it was heap-allocated and is deleted. Example: Impl = Storage + 8 is only
        // cleared, while an Impl outside [Storage, Storage + 56) is freed first.
        if (*impl != null && (*impl < storage || *impl >= storage + 56))
        {
            delete(*impl, 0ul);
        }
        *impl = null;
    }

    internal static void TidyCallback(std.NativeCallbackBase* b) => TidyFunction(b->Storage, &b->Impl);

    /// <summary>std::function move: a local callable moves with its bytes, a heap one by pointer; the source ends empty.</summary>
    internal static void MoveCallback(std.NativeCallbackBase* b, std.NativeCallbackBase* right)
    {
        // Moving onto itself does nothing, because tidying first would empty the source.
        if (b == right)
        {
            return;
        }
        TidyCallback(b);
        if (right->Impl == null)
        {
            return;
        }
        // A local callable is copied with all 56 bytes, and Impl is rebased to the same offset.
        // Example: right's Storage + 8 becomes b->Storage + 8.
        if (right->Impl >= right->Storage && right->Impl < right->Storage + 56)
        {
            Buffer.MemoryCopy(right->Storage, b->Storage, 56, 56);
            b->Impl = b->Storage + ((byte*)right->Impl - right->Storage);
        }
        else
        {
            // A heap callable changes owner by pointer alone; nothing is copied or freed.
            b->Impl = right->Impl;
        }
        // The source ends empty, so tidying it later cannot free what the destination now owns.
        right->Impl = null;
    }

    /// <summary>
    /// Every holder type has the same Storage and Impl layout, so one tidy routine serves all
    /// eleven.
    /// </summary>
    internal static void TidyHolder(std.NativeHolderBase01* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase02* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase03* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase04* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase05* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase06* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase07* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase08* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase09* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase10* b) => TidyFunction(b->Storage, &b->Impl);
    internal static void TidyHolder(std.NativeHolderBase11* b) => TidyFunction(b->Storage, &b->Impl);

    #endregion

    #region Native constructors (value-initialise: every field zero, owned pointers null)

    /// <summary>
    /// Value-initialises by clearing every byte of T, so numbers become 0, flags false, BSTRs and
    /// owned pointers null, and vectors empty. A null p is returned unchanged.
    /// </summary>
    private static T* Zero<T>(T* p) where T : unmanaged
    {
        if (p != null)
        {
            byte* bytes = (byte*)p;
            for (int i = 0; i < sizeof(T); i++)
            {
                bytes[i] = 0;
            }
        }
        return p;
    }

    /// <summary>
    /// Each constructor zeroes the object in place and returns the same pointer, as a C++
    /// constructor returns this.
    /// </summary>
    internal static CEffectSettingsFilter* ConstructEffectSettingsFilter(CEffectSettingsFilter* p) => Zero(p);
    internal static CEffectSettingsRotation* ConstructEffectSettingsRotation(CEffectSettingsRotation* p) => Zero(p);
    internal static CEffectSettingsScale* ConstructEffectSettingsScale(CEffectSettingsScale* p) => Zero(p);
    internal static CEffectSettingsShadow* ConstructEffectSettingsShadow(CEffectSettingsShadow* p) => Zero(p);
    internal static CEffectSettingsTrim* ConstructEffectSettingsTrim(CEffectSettingsTrim* p) => Zero(p);
    internal static CEffectSettingsWatermark* ConstructEffectSettingsWatermark(CEffectSettingsWatermark* p) => Zero(p);
    internal static CDocumentInfo* ConstructDocumentInfo(CDocumentInfo* p) => Zero(p);
    internal static CStringListContainer* ConstructStringListContainer(CStringListContainer* p) => Zero(p);
    internal static CInteropColor* alloc_CInteropColor(CInteropColor* p) => Zero(p);
    internal static CProgramOutputSettings* alloc_CProgramOutputSettings(CProgramOutputSettings* p) => Zero(p);
    internal static CEffectSettings* alloc_CEffectSettings(CEffectSettings* p) => Zero(p);
    internal static CEffectSettingsImageResolution* alloc_CEffectSettingsImageResolution(CEffectSettingsImageResolution* p) => Zero(p);
    internal static CEffectSettingsPageCurl* alloc_CEffectSettingsPageCurl(CEffectSettingsPageCurl* p) => Zero(p);
    internal static CEffectSettingsPerspectiveShear* alloc_CEffectSettingsPerspectiveShear(CEffectSettingsPerspectiveShear* p) => Zero(p);
    internal static CEffectSettingsSpotlightMagnify* alloc_CEffectSettingsSpotlightMagnify(CEffectSettingsSpotlightMagnify* p) => Zero(p);
    internal static CEffectSettingsBorder* alloc_CEffectSettingsBorder(CEffectSettingsBorder* p) => Zero(p);
    internal static CEffectSettingsCaption* alloc_CEffectSettingsCaption(CEffectSettingsCaption* p) => Zero(p);
    internal static CCaptionOptions* alloc_CCaptionOptions(CCaptionOptions* p) => Zero(p);
    internal static CEffectSettingsColorAdjustment* alloc_CEffectSettingsColorAdjustment(CEffectSettingsColorAdjustment* p) => Zero(p);
    internal static CEffectSettingsColorReplacement* alloc_CEffectSettingsColorReplacement(CEffectSettingsColorReplacement* p) => Zero(p);
    internal static CEffectColorReplacement* alloc_CEffectColorReplacement(CEffectColorReplacement* p) => Zero(p);
    internal static CEffectSettingsEdge* alloc_CEffectSettingsEdge(CEffectSettingsEdge* p) => Zero(p);

    #endregion

    #region Native destructors (free what the object owns)

    /// <summary>
    /// Colors are owned through a pointer. The slot is nulled after the delete, so a later refill
    /// or destructor finds nothing to free.
    /// </summary>
    private static void FreeColor(std.InteropColorPtr* slot)
    {
        if (slot->Ptr != null)
        {
            delete(slot->Ptr, (ulong)sizeof(CInteropColor));
            slot->Ptr = null;
        }
    }

    /// <summary>
    /// A shadow owns its color, so the color is freed before the shadow's own block.
    /// </summary>
    private static void FreeShadow(std.ShadowSettingsPtr* slot)
    {
        if (slot->Ptr != null)
        {
            FreeColor(&slot->Ptr->Color);
            delete(slot->Ptr, (ulong)sizeof(CEffectSettingsShadow));
            slot->Ptr = null;
        }
    }

    private static void FreeBorder(std.BorderSettingsPtr* slot)
    {
        if (slot->Ptr != null)
        {
            // The border is released through DestroyBorderSettings; unlike FreeColor and
            // FreeShadow, no separate delete follows here.
            DestroyBorderSettings(slot->Ptr, 1u);
            slot->Ptr = null;
        }
    }

    /// <summary>~CProgramOutputSettings.</summary>
    internal static void fiu(CProgramOutputSettings* p)
    {
        // Only the three BSTRs are owned; the flags need no cleanup.
        ilr(&p->Executable);
        ilr(&p->DisplayName);
        ilr(&p->Parameters);
    }

    /// <summary>~CEffectSettingsPerspectiveShear.</summary>
    internal static void fiy(CEffectSettingsPerspectiveShear* p)
    {
        // Releases the owned border and shadow and leaves both slots null.
        FreeBorder(&p->Border);
        FreeShadow(&p->Shadow);
    }

    /// <summary>~CEffectSettingsBorder.</summary>
    internal static void fja(CEffectSettingsBorder* p)
    {
        // Also called by CopyToUnmanaged(EffectSettingsBorder), which needs the three old colors
        // freed before attaching new ones.
        FreeColor(&p->MainColor);
        FreeColor(&p->HighlightColor);
        FreeColor(&p->ShadowColor);
    }

    /// <summary>~CEffectSettingsCaption.</summary>
    internal static void fjb(CEffectSettingsCaption* p)
    {
        ilr(&p->TimeFormat);
        ilr(&p->DateFormat);
        ilr(&p->CustomTimeFormat);
        ilr(&p->CustomDateFormat);
        // The owned caption options are released through DestroyCaptionOptions, and the pointer is
        // cleared as the colors are.
        if (p->ImageCaption.Ptr != null)
        {
            DestroyCaptionOptions(p->ImageCaption.Ptr, 1u);
            p->ImageCaption.Ptr = null;
        }
    }

    /// <summary>~CCaptionOptions.</summary>
    internal static void fjc(CCaptionOptions* p)
    {
        // Also called by CopyToUnmanaged(CaptionOptions), so every owned color and string is freed
        // before the object is refilled.
        FreeColor(&p->BorderColor);
        FreeColor(&p->TextColor);
        FreeColor(&p->BackgroundColor);
        FreeColor(&p->ShadowColor);
        FreeColor(&p->OutlineColor);
        ilr(&p->FontFaceName);
        ilr(&p->Caption);
    }

    /// <summary>~CEffectColorReplacement.</summary>
    internal static void fjf(CEffectColorReplacement* p)
    {
        FreeColor(&p->OldColor);
        FreeColor(&p->NewColor);
    }

    /// <summary>~CEffectSettingsEdge.</summary>
    internal static void fjg(CEffectSettingsEdge* p)
    {
        // The directions vector is cleared along with the owned border and shadow.
        ClearDirectionVector(&p->Directions);
        FreeBorder(&p->Border);
        FreeShadow(&p->Shadow);
    }

    /// <summary>~CEffectSettingsWatermark.</summary>
    internal static void fjm(CEffectSettingsWatermark* p)
    {
        ilr(&p->FilePath);
        FreeColor(&p->TransparentColor);
    }

    #endregion

    #region Field marshalling: managed data object → native (FillNative / CopyToUnmanaged)

    /// <summary>
    /// Writes a bool as one byte, 1 or 0. The native-to-managed routines below read any nonzero
    /// byte back as true.
    /// </summary>
    private static byte Flag(bool value) => value ? (byte)1 : (byte)0;

    /// <summary>
    /// Directions cross the boundary by integer value, so the managed and native enums must keep
    /// the same numbering in both directions.
    /// </summary>
    private static NativeDirection ToNative(WPFCommonControls.Direction value) => (NativeDirection)(int)value;

    private static WPFCommonControls.Direction ToManaged(NativeDirection value) => (WPFCommonControls.Direction)(int)value;

    private static void WriteEffectBase(EffectSettings source, CEffectSettings* destination)
    {
        // The base holds only the effect type. Every Fill or Copy routine writes it first, through
        // Base where the layout embeds it.
        destination->EffectType = (int)source.EffectType;
    }

    internal static CEffectSettings* CopyToUnmanaged(EffectSettings source, CEffectSettings* dest)
    {
        WriteEffectBase(source, dest);
        return dest;
    }

    internal static CInteropColor* CopyToUnmanaged(InteropColor source, CInteropColor* dest)
    {
        dest->Red = source.Red;
        dest->Green = source.Green;
        dest->Blue = source.Blue;
        return dest;
    }

    internal static CProgramOutputSettings* CopyToUnmanaged(ProgramOutputSettings source, CProgramOutputSettings* dest)
    {
        // WriteBstr frees any earlier strings, so the same dest can be filled again. A null
        // managed string becomes a null BSTR.
        WriteBstr(&dest->Executable, source.Executable);
        WriteBstr(&dest->DisplayName, source.DisplayName);
        WriteBstr(&dest->Parameters, source.Parameters);
        dest->IsImageOutput = Flag(source.IsImageOutput);
        dest->IsVideoOutput = Flag(source.IsVideoOutput);
        dest->IsAnimatedGIFOutput = Flag(source.IsAnimatedGIFOutput);
        return dest;
    }

    internal static CDocumentInfo* FillNative(DocumentInfo source, CDocumentInfo* dest)
    {
        WriteBstr(&dest->FilePath, source.FilePath);
        dest->Width = source.Dimensions.Width;
        dest->Height = source.Dimensions.Height;
        dest->FileSize = source.FileSize;
        dest->DurationInSeconds = source.DurationInSeconds;
        dest->IsAnimatedGif = Flag(source.IsAnimatedGif);
        dest->IsImage = Flag(source.IsImage);
        dest->IsVideo = Flag(source.IsVideo);
        dest->ShouldCleanupFile = Flag(source.ShouldCleanupFile);
        // The thumbnail handle is copied as a raw value; no ownership of it is taken or given.
        dest->ThumbnailHandle = (void*)source.ThumbnailHandle;
        WriteBstr(&dest->DocumentName, source.DocumentName);
        return dest;
    }

    internal static CStringListContainer* FillNative(StringListContainer source, CStringListContainer* dest)
    {
        // The vector is emptied first, so the result holds exactly source.Values in order. A null
        // list leaves it empty.
        ClearPointerVector(&dest->Values);
        if (source.Values != null)
        {
            foreach (string value in source.Values)
            {
                // The temporary CComBSTR is freed right after PushBack, so the vector's element
                // must hold a string of its own.
                ATL.ElementPointer item = default;
                WriteBstr(&item, value);
                PushBack(&dest->Values, &item);
                ilr(&item);
            }
        }
        return dest;
    }

    internal static CEffectSettingsFilter* FillNative(EffectSettingsFilter source, CEffectSettingsFilter* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->CurrentFilterType = (int)source.CurrentFilterType;
        dest->Intensity = source.Intensity;
        return dest;
    }

    internal static CEffectSettingsRotation* FillNative(EffectSettingsRotation source, CEffectSettingsRotation* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Angle = source.Angle;
        dest->ResizeImage = Flag(source.ResizeImage);
        return dest;
    }

    internal static CEffectSettingsScale* FillNative(EffectSettingsScale source, CEffectSettingsScale* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->EffectScaleType = (int)source.EffectScaleType;
        dest->KeepAspectRatio = Flag(source.KeepAspectRatio);
        dest->TargetWidth = source.TargetWidth;
        dest->TargetHeight = source.TargetHeight;
        dest->ScalePercentageWidth = source.ScalePercentageWidth;
        dest->ScalePercentageHeight = source.ScalePercentageHeight;
        return dest;
    }

    internal static CEffectSettingsShadow* FillNative(EffectSettingsShadow source, CEffectSettingsShadow* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Size = source.Size;
        dest->Direction = ToNative(source.Direction);
        FreeColor(&dest->Color);
        // The old color is freed first, and the newly built one then takes its place, so refilling
        // leaves no earlier color behind.
        dest->Color.Ptr = ToNativeInteropColor(source.Color);
        return dest;
    }

    internal static CEffectSettingsTrim* FillNative(EffectSettingsTrim source, CEffectSettingsTrim* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->AutoTrim = Flag(source.AutoTrim);
        dest->Left = source.Left;
        dest->Top = source.Top;
        dest->Right = source.Right;
        dest->Bottom = source.Bottom;
        return dest;
    }

    internal static CEffectSettingsWatermark* FillNative(EffectSettingsWatermark source, CEffectSettingsWatermark* dest)
    {
        WriteEffectBase(source, &dest->Base);
        WriteBstr(&dest->FilePath, source.FilePath);
        dest->HorizontalOffset = source.HorizontalOffset;
        dest->VerticalOffset = source.VerticalOffset;
        dest->ImageScale = source.ImageScale;
        dest->EmbossDepth = source.EmbossDepth;
        dest->EmbossDirection = ToNative(source.EmbossDirection);
        dest->Emboss = Flag(source.Emboss);
        dest->Overlay = Flag(source.Overlay);
        dest->SmoothScale = Flag(source.SmoothScale);
        dest->UseTransparentColor = Flag(source.UseTransparentColor);
        FreeColor(&dest->TransparentColor);
        // As with the shadow color, the previous transparent color is freed before the new pointer
        // is stored.
        dest->TransparentColor.Ptr = ToNativeInteropColor(source.TransparentColor);
        return dest;
    }

    internal static CEffectSettingsImageResolution* CopyToUnmanaged(EffectSettingsImageResolution source, CEffectSettingsImageResolution* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Resolution = source.Resolution;
        return dest;
    }

    internal static CEffectSettingsPageCurl* CopyToUnmanaged(EffectSettingsPageCurl source, CEffectSettingsPageCurl* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Size = source.Size;
        dest->Direction = ToNative(source.Direction);
        return dest;
    }

    internal static CEffectSettingsPerspectiveShear* CopyToUnmanaged(EffectSettingsPerspectiveShear source, CEffectSettingsPerspectiveShear* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Type = (int)source.Type;
        dest->Horizontal = source.Horizontal;
        dest->Vertical = source.Vertical;
        // The old border and shadow are released before new ones are built from source, so the
        // slots never leak on refill.
        FreeBorder(&dest->Border);
        FreeShadow(&dest->Shadow);
        dest->Border.Ptr = ToNativeEffectSettingsBorder(source.Border);
        dest->Shadow.Ptr = ToNativeEffectSettingsShadow(source.Shadow);
        return dest;
    }

    internal static CEffectSettingsSpotlightMagnify* CopyToUnmanaged(EffectSettingsSpotlightMagnify source, CEffectSettingsSpotlightMagnify* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Magnification = source.Magnification;
        dest->Dim = source.Dim;
        dest->Blur = source.Blur;
        dest->HorizontalOffset = source.HorizontalOffset;
        dest->VerticalOffset = source.VerticalOffset;
        dest->HasDropShadow = Flag(source.HasDropShadow);
        dest->ResizeCanvas = Flag(source.ResizeCanvas);
        return dest;
    }

    internal static CEffectSettingsBorder* CopyToUnmanaged(EffectSettingsBorder source, CEffectSettingsBorder* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Is3DBorder = Flag(source.Is3DBorder);
        dest->IncreaseImageSize = Flag(source.IncreaseImageSize);
        dest->Width = source.Width;
        dest->ShadowWidth = source.ShadowWidth;
        // fja frees the three old colors, after which each slot gets a freshly built one.
        fja(dest);
        dest->MainColor.Ptr = ToNativeInteropColor(source.MainColor);
        dest->HighlightColor.Ptr = ToNativeInteropColor(source.HighlightColor);
        dest->ShadowColor.Ptr = ToNativeInteropColor(source.ShadowColor);
        return dest;
    }

    internal static CEffectSettingsCaption* CopyToUnmanaged(EffectSettingsCaption source, CEffectSettingsCaption* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->IncludeUserName = Flag(source.IncludeUserName);
        dest->IncludeComputerName = Flag(source.IncludeComputerName);
        dest->IncludeUserComment = Flag(source.IncludeUserComment);
        dest->PromptForUserComment = Flag(source.PromptForUserComment);
        dest->IncludeTimeDate = Flag(source.IncludeTimeDate);
        dest->PrintAtBottom = Flag(source.PrintAtBottom);
        dest->IncludeAppName = Flag(source.IncludeAppName);
        dest->IncludeAppVersion = Flag(source.IncludeAppVersion);
        dest->IncludeOsVersion = Flag(source.IncludeOsVersion);
        dest->DateTimeOrder = (int)source.DateTimeOrder;
        // fjb frees the four format strings and the caption options. The WriteBstr calls that
        // follow then find null slots.
        fjb(dest);
        WriteBstr(&dest->TimeFormat, source.TimeFormat);
        WriteBstr(&dest->DateFormat, source.DateFormat);
        WriteBstr(&dest->CustomTimeFormat, source.CustomTimeFormat);
        WriteBstr(&dest->CustomDateFormat, source.CustomDateFormat);
        dest->ImageCaption.Ptr = ToNativeCaptionOptions(source.ImageCaption);
        return dest;
    }

    internal static CCaptionOptions* CopyToUnmanaged(CaptionOptions source, CCaptionOptions* dest)
    {
        // Clears the owned colors and strings first; the number fields are simply overwritten.
        fjc(dest);
        dest->HasBorder = Flag(source.HasBorder);
        dest->FontHeight = source.FontHeight;
        dest->FontWeight = source.FontWeight;
        dest->FontItalic = source.FontItalic;
        dest->FontUnderline = source.FontUnderline;
        dest->FontPitchFamily = source.FontPitchFamily;
        dest->BorderColor.Ptr = ToNativeInteropColor(source.BorderColor);
        dest->TextColor.Ptr = ToNativeInteropColor(source.TextColor);
        dest->BackgroundColor.Ptr = ToNativeInteropColor(source.BackgroundColor);
        dest->ShadowColor.Ptr = ToNativeInteropColor(source.ShadowColor);
        dest->OutlineColor.Ptr = ToNativeInteropColor(source.OutlineColor);
        WriteBstr(&dest->FontFaceName, source.FontFaceName);
        WriteBstr(&dest->Caption, source.Caption);
        return dest;
    }

    internal static CEffectSettingsColorAdjustment* CopyToUnmanaged(EffectSettingsColorAdjustment source, CEffectSettingsColorAdjustment* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Brightness = source.Brightness;
        dest->Contrast = source.Contrast;
        dest->Hue = source.Hue;
        dest->Saturation = source.Saturation;
        dest->Gamma = source.Gamma;
        return dest;
    }

    internal static CEffectSettingsColorReplacement* CopyToUnmanaged(EffectSettingsColorReplacement source, CEffectSettingsColorReplacement* dest)
    {
        WriteEffectBase(source, &dest->Base);
        // Emptying the vector releases the shared objects it held before the list is rebuilt.
        ClearObjectVector(&dest->ColorReplacements);
        if (source.ColorReplacements != null)
        {
            foreach (EffectColorReplacement replacement in source.ColorReplacements)
            {
                // MakeShared gives the new object one use. The local shared_ptr is released after
                // PushBack, which leaves the vector's element as the owner.
                std.ObjectItem item = MakeShared(ToNativeEffectColorReplacement(replacement));
                PushBack(&dest->ColorReplacements, &item);
                ReleaseShared(&item.Rep);
            }
        }
        return dest;
    }

    internal static CEffectColorReplacement* CopyToUnmanaged(EffectColorReplacement source, CEffectColorReplacement* dest)
    {
        fjf(dest);
        dest->ColorReplacementMode = (int)source.ColorReplacementMode;
        dest->OldColor.Ptr = ToNativeInteropColor(source.OldColor);
        dest->NewColor.Ptr = ToNativeInteropColor(source.NewColor);
        dest->ColorAccuracy = source.ColorAccuracy;
        return dest;
    }

    internal static CEffectSettingsEdge* CopyToUnmanaged(EffectSettingsEdge source, CEffectSettingsEdge* dest)
    {
        WriteEffectBase(source, &dest->Base);
        dest->Size = source.Size;
        dest->Type = (int)source.Type;
        dest->BevelDirection = ToNative(source.BevelDirection);
        // fjg clears the old directions, border and shadow. Directions are then appended in source
        // order, and a null list leaves the vector empty.
        fjg(dest);
        if (source.Directions != null)
        {
            foreach (WPFCommonControls.Direction direction in source.Directions)
            {
                NativeDirection value = ToNative(direction);
                PushBack(&dest->Directions, &value);
            }
        }
        dest->Border.Ptr = ToNativeEffectSettingsBorder(source.Border);
        dest->Shadow.Ptr = ToNativeEffectSettingsShadow(source.Shadow);
        return dest;
    }

    #endregion

    #region Field marshalling: native → managed data object (FillManaged / CopyFromUnmanaged)

    internal static InteropColor CopyFromUnmanaged(CInteropColor* source, InteropColor dest)
    {
        dest.Red = source->Red;
        dest.Green = source->Green;
        dest.Blue = source->Blue;
        return dest;
    }

    internal static ProgramOutputSettings CopyFromUnmanaged(CProgramOutputSettings* source, ProgramOutputSettings dest)
    {
        // A null BSTR becomes a null string, not an empty one.
        dest.Executable = ReadBstr(&source->Executable);
        dest.DisplayName = ReadBstr(&source->DisplayName);
        dest.Parameters = ReadBstr(&source->Parameters);
        dest.IsImageOutput = source->IsImageOutput != 0;
        dest.IsVideoOutput = source->IsVideoOutput != 0;
        dest.IsAnimatedGIFOutput = source->IsAnimatedGIFOutput != 0;
        return dest;
    }

    internal static DocumentInfo FillManaged(CDocumentInfo* source, DocumentInfo dest)
    {
        dest.FilePath = ReadBstr(&source->FilePath);
        // The two native integers are rebuilt into a WPF Size.
        dest.Dimensions = new System.Windows.Size(source->Width, source->Height);
        dest.FileSize = source->FileSize;
        dest.DurationInSeconds = source->DurationInSeconds;
        dest.IsAnimatedGif = source->IsAnimatedGif != 0;
        dest.IsImage = source->IsImage != 0;
        dest.IsVideo = source->IsVideo != 0;
        dest.ShouldCleanupFile = source->ShouldCleanupFile != 0;
        dest.ThumbnailHandle = (IntPtr)source->ThumbnailHandle;
        dest.DocumentName = ReadBstr(&source->DocumentName);
        return dest;
    }

    internal static StringListContainer FillManaged(CStringListContainer* source, StringListContainer dest)
    {
        // A new list replaces whatever dest.Values held. An empty vector gives an empty list, not
        // null.
        var values = new System.Collections.Generic.List<string>();
        ulong count = Count(&source->Values);
        for (ulong i = 0; i < count; i++)
        {
            values.Add(ReadBstr(ElementAt(&source->Values, i)));
        }
        dest.Values = values;
        return dest;
    }

    internal static EffectSettingsScale FillManaged(CEffectSettingsScale* source, EffectSettingsScale dest)
    {
        // The integers are cast straight to the enums, so a value with no named member is kept as
        // it is, unchecked.
        dest.EffectScaleType = (ScaleType)source->EffectScaleType;
        dest.KeepAspectRatio = source->KeepAspectRatio != 0;
        dest.TargetWidth = source->TargetWidth;
        dest.TargetHeight = source->TargetHeight;
        dest.ScalePercentageWidth = source->ScalePercentageWidth;
        dest.ScalePercentageHeight = source->ScalePercentageHeight;
        return dest;
    }

    internal static EffectSettingsShadow FillManaged(CEffectSettingsShadow* source, EffectSettingsShadow dest)
    {
        dest.Size = source->Size;
        dest.Direction = ToManaged(source->Direction);
        // The color is read through its owning pointer and converted into a managed object; the
        // native color is left in place.
        dest.Color = ToManagedInteropColor(GetPointer(&source->Color));
        return dest;
    }

    internal static EffectSettingsTrim FillManaged(CEffectSettingsTrim* source, EffectSettingsTrim dest)
    {
        dest.AutoTrim = source->AutoTrim != 0;
        dest.Left = source->Left;
        dest.Top = source->Top;
        dest.Right = source->Right;
        dest.Bottom = source->Bottom;
        return dest;
    }

    internal static EffectSettingsWatermark FillManaged(CEffectSettingsWatermark* source, EffectSettingsWatermark dest)
    {
        dest.FilePath = ReadBstr(&source->FilePath);
        dest.HorizontalOffset = source->HorizontalOffset;
        dest.VerticalOffset = source->VerticalOffset;
        dest.ImageScale = source->ImageScale;
        dest.EmbossDepth = source->EmbossDepth;
        dest.EmbossDirection = ToManaged(source->EmbossDirection);
        dest.Emboss = source->Emboss != 0;
        dest.Overlay = source->Overlay != 0;
        dest.SmoothScale = source->SmoothScale != 0;
        dest.UseTransparentColor = source->UseTransparentColor != 0;
        dest.TransparentColor = ToManagedInteropColor(GetPointer(&source->TransparentColor));
        return dest;
    }

    internal static EffectSettingsEdge FillManaged(CEffectSettingsEdge* source, EffectSettingsEdge dest)
    {
        dest.Type = (EdgeType)source->Type;
        dest.Size = source->Size;
        dest.BevelDirection = ToManaged(source->BevelDirection);
        // A new collection in vector order replaces dest.Directions instead of being merged into
        // it.
        var directions = new ObservableCollection<WPFCommonControls.Direction>();
        ulong count = Count(&source->Directions);
        for (ulong i = 0; i < count; i++)
        {
            directions.Add(ToManaged(*ElementAt(&source->Directions, i)));
        }
        dest.Directions = directions;
        dest.Border = ToManagedEffectSettingsBorder(GetPointer(&source->Border));
        dest.Shadow = ToManagedEffectSettingsShadow(GetPointer(&source->Shadow));
        return dest;
    }

    internal static EffectSettingsPerspectiveShear CopyFromUnmanaged(CEffectSettingsPerspectiveShear* source, EffectSettingsPerspectiveShear dest)
    {
        dest.Type = (PerspectiveType)source->Type;
        dest.Horizontal = source->Horizontal;
        dest.Vertical = source->Vertical;
        dest.Border = ToManagedEffectSettingsBorder(source->Border.Ptr);
        dest.Shadow = ToManagedEffectSettingsShadow(source->Shadow.Ptr);
        return dest;
    }

    internal static EffectSettingsSpotlightMagnify CopyFromUnmanaged(CEffectSettingsSpotlightMagnify* source, EffectSettingsSpotlightMagnify dest)
    {
        dest.Magnification = source->Magnification;
        dest.Dim = source->Dim;
        dest.Blur = source->Blur;
        dest.HorizontalOffset = source->HorizontalOffset;
        dest.VerticalOffset = source->VerticalOffset;
        dest.HasDropShadow = source->HasDropShadow != 0;
        dest.ResizeCanvas = source->ResizeCanvas != 0;
        return dest;
    }

    internal static EffectSettingsBorder CopyFromUnmanaged(CEffectSettingsBorder* source, EffectSettingsBorder dest)
    {
        dest.Is3DBorder = source->Is3DBorder != 0;
        dest.IncreaseImageSize = source->IncreaseImageSize != 0;
        dest.Width = source->Width;
        dest.ShadowWidth = source->ShadowWidth;
        dest.MainColor = ToManagedInteropColor(GetPointer(&source->MainColor));
        dest.HighlightColor = ToManagedInteropColor(GetPointer(&source->HighlightColor));
        dest.ShadowColor = ToManagedInteropColor(GetPointer(&source->ShadowColor));
        return dest;
    }

    internal static EffectSettingsCaption CopyFromUnmanaged(CEffectSettingsCaption* source, EffectSettingsCaption dest)
    {
        dest.IncludeUserName = source->IncludeUserName != 0;
        dest.IncludeComputerName = source->IncludeComputerName != 0;
        dest.IncludeUserComment = source->IncludeUserComment != 0;
        dest.PromptForUserComment = source->PromptForUserComment != 0;
        dest.IncludeTimeDate = source->IncludeTimeDate != 0;
        dest.PrintAtBottom = source->PrintAtBottom != 0;
        dest.IncludeAppName = source->IncludeAppName != 0;
        dest.IncludeAppVersion = source->IncludeAppVersion != 0;
        dest.IncludeOsVersion = source->IncludeOsVersion != 0;
        dest.DateTimeOrder = (TimeStampOrder)source->DateTimeOrder;
        dest.TimeFormat = ReadBstr(&source->TimeFormat);
        dest.DateFormat = ReadBstr(&source->DateFormat);
        dest.CustomTimeFormat = ReadBstr(&source->CustomTimeFormat);
        dest.CustomDateFormat = ReadBstr(&source->CustomDateFormat);
        dest.ImageCaption = ToManagedCaptionOptions(GetPointer(&source->ImageCaption));
        return dest;
    }

    internal static CaptionOptions CopyFromUnmanaged(CCaptionOptions* source, CaptionOptions dest)
    {
        dest.HasBorder = source->HasBorder != 0;
        dest.FontHeight = source->FontHeight;
        dest.FontWeight = source->FontWeight;
        dest.FontItalic = source->FontItalic;
        dest.FontUnderline = source->FontUnderline;
        dest.FontPitchFamily = source->FontPitchFamily;
        dest.BorderColor = ToManagedInteropColor(GetPointer(&source->BorderColor));
        dest.TextColor = ToManagedInteropColor(GetPointer(&source->TextColor));
        dest.BackgroundColor = ToManagedInteropColor(GetPointer(&source->BackgroundColor));
        dest.ShadowColor = ToManagedInteropColor(GetPointer(&source->ShadowColor));
        dest.OutlineColor = ToManagedInteropColor(GetPointer(&source->OutlineColor));
        dest.FontFaceName = ReadBstr(&source->FontFaceName);
        dest.Caption = ReadBstr(&source->Caption);
        return dest;
    }

    internal static EffectSettingsColorAdjustment CopyFromUnmanaged(CEffectSettingsColorAdjustment* source, EffectSettingsColorAdjustment dest)
    {
        dest.Brightness = source->Brightness;
        dest.Contrast = source->Contrast;
        dest.Hue = source->Hue;
        dest.Saturation = source->Saturation;
        dest.Gamma = source->Gamma;
        return dest;
    }

    internal static EffectSettingsColorReplacement CopyFromUnmanaged(CEffectSettingsColorReplacement* source, EffectSettingsColorReplacement dest)
    {
        // The managed list is rebuilt from scratch in vector order.
        var replacements = new ObservableCollection<EffectColorReplacement>();
        ulong count = Count(&source->ColorReplacements);
        for (ulong i = 0; i < count; i++)
        {
            // Each element is read through its shared_ptr's Ptr. No use is taken, so the native
            // vector keeps sole ownership.
            replacements.Add(ToManagedEffectColorReplacement(ElementAt(&source->ColorReplacements, i)->Ptr));
        }
        dest.ColorReplacements = replacements;
        return dest;
    }

    internal static EffectColorReplacement CopyFromUnmanaged(CEffectColorReplacement* source, EffectColorReplacement dest)
    {
        dest.ColorReplacementMode = (ColorReplacementMode)source->ColorReplacementMode;
        dest.OldColor = ToManagedInteropColor(GetPointer(&source->OldColor));
        dest.NewColor = ToManagedInteropColor(GetPointer(&source->NewColor));
        dest.ColorAccuracy = source->ColorAccuracy;
        return dest;
    }

    #endregion
}
