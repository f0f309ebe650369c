/*
 * Supplies raw-pointer helpers for three containers: a wide-character string that keeps short text
 * inline, a string-keyed tree whose head node links to itself when empty, and a vector of 36-byte
 * journal items. It also wraps Windows critical sections and owning pointer holders for
 * data-storage factories. The string helpers all pick the buffer with one test: a capacity
 * (_Myres) below 8 means the characters sit at the start of the object, and 8 or more means the
 * first field points to a heap buffer. Wide-character and tree-node allocation both send requests
 * of 4096 bytes or more to AllocateLargeBlock and smaller ones to new, and throw through
 * ThrowBadArrayNewLength when the byte count would overflow. The journal vector tracks a start, an
 * end of the used items (Last) and an end of capacity (pos). Guard objects own ranges, nodes or
 * locks until they are released, disowned or destroyed, so their construct and destroy calls must
 * be paired.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Shrinking or keeping the size only moves _Mysize and rewrites the terminator, and the
    /// existing characters stay in place. Growing hands the extra length to
    /// AppendFillStdWideString. For example, going from size 5 to 3 sets _Mysize to 3 and writes
    /// '\0' at index 3, while going from 3 to 10 appends 7 copies of _Ch.
    /// </summary>
    internal static void ResizeWideString(std.WideString* self, uint _Newsize, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        char* buffer;
        uint oldSize = self->_Mysize;
        // An equal size also takes this branch, so the only effect is to write the terminator
        // again at the current end.
        if (_Newsize <= oldSize)
        {
            self->_Mysize = _Newsize;
            // The object's own address is the inline buffer. When the capacity is 8 or more, the
            // first field holds the heap pointer, so that pointer is loaded in place of the
            // address.
            buffer = (char*)self;
            bool isLarge = 8u <= self->_Myres;
            if (isLarge)
            {
                buffer = *(char**)self;
            }
            // Index _Newsize is at most the old size, so it stays inside the buffer, and the
            // string stays null-terminated after shrinking.
            buffer[_Newsize] = '\0';
        }
        else
        {
            AppendFillStdWideString(self, _Newsize - oldSize, _Ch);
        }
    }

    /// <summary>
    /// Returns the character buffer of the storage part with the same capacity test as
    /// ResizeWideString: inline below 8, and the pointer stored in the first field at 8 or more.
    /// </summary>
    internal static char* GetWideStorageData(std.WideStringVal* self)
    {
        char* buffer = (char*)self;
        bool isLarge = 8u <= self->_Myres;
        if (isLarge)
        {
            buffer = *(char**)self;
        }
        return buffer;
    }

    /// <summary>
    /// Returns the fixed count 2147483647 whatever the allocator holds. GetWideStringMaxSize
    /// returns one less than this.
    /// </summary>
    internal static uint GetWideCharAllocatorMaxSize(std.WideCharAllocator* allocator)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Returns the same address retyped as the allocator. The allocator is reached at offset zero
    /// of the pair.
    /// </summary>
    internal static std.WideCharAllocator* GetWideStringCompactAllocator(std.WideStringAllocatorPair* self)
    {
        return (std.WideCharAllocator*)self;
    }

    internal static std.WideCharAllocator* GetWideStringAllocator(std.WideString* self)
    {
        return (std.WideCharAllocator*)self;
    }

    internal static uint GetWideStringMaxSize(std.WideString* self)
    {
        return 2147483646u;
    }

    internal static uint GetWideCharByteCount(uint _Count)
    {
        // Counts above 2147483647 would overflow when doubled to a byte count in a 32-bit uint, so
        // ThrowBadArrayNewLength is called first.
        if (_Count > 2147483647u)
        {
            ThrowBadArrayNewLength();
        }
        // Shifting left by one doubles the count into bytes. For example, 10 characters give 20
        // bytes, and the check above keeps the shift from wrapping.
        return _Count << 1;
    }

    internal static char* AllocateWideChars(std.WideCharAllocator* self, uint _Count)
    {
        if (_Count > 2147483647u)
        {
            ThrowBadArrayNewLength();
        }
        // Two bytes per character. For example, a count of 2048 gives 4096 bytes and takes the
        // AllocateLargeBlock path, while a count of 100 gives 200 bytes and uses new.
        uint byteCount = _Count * 2u;
        void* memory;
        // Requests of 4096 bytes or more go through AllocateLargeBlock instead of plain new. A zero count
        // allocates nothing and yields null.
        if (byteCount >= 4096u)
        {
            memory = AllocateLargeBlock(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (char*)memory;
    }

    internal static char** PassThroughCharPointerRef(char** _Val)
    {
        return _Val;
    }

    internal static char** PassThroughCharPointerArg(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies only the pointer value from source into _Obj. The characters it points to are not
    /// touched.
    /// </summary>
    internal static void CopyCharPointer(char** _Obj, char** source)
    {
        *_Obj = *source;
    }

    /// <summary>
    /// Stores the slot's address in first and the pointer the slot holds right now in second. This
    /// keeps a snapshot of the value as it was at construction next to the location it came from.
    /// </summary>
    internal static eka.detail.SavedPointerSlot* InitPointerSlotPair(eka.detail.SavedPointerSlot* self, void** value)
    {
        self->first = value;
        self->second = (char*)(*value);
        return self;
    }

    internal static void** PassThroughVoidPointerArg(void** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads and writes the slot as a 32-bit int. It returns the value the slot held before and
    /// leaves newValue's content in its place.
    /// </summary>
    internal static void* ExchangeVoidPointer(void** value, void** newValue)
    {
        int previous = *(int*)value;
        *(int*)value = *(int*)newValue;
        return (void*)previous;
    }

    internal static void** PassThroughVoidPointerArgAlt(void** _Arg)
    {
        return _Arg;
    }

    internal static char* PassThroughCharPointer(char* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Same buffer selection as GetWideStorageData, with the 8-or-more capacity test choosing the
    /// heap pointer.
    /// </summary>
    internal static char* GetWideStorageDataAlt(std.WideStringVal* self)
    {
        char* buffer = (char*)self;
        bool isLarge = 8u <= self->_Myres;
        if (isLarge)
        {
            buffer = *(char**)self;
        }
        return buffer;
    }

    /// <summary>
    /// Same buffer selection on the full string object. The storage begins at offset zero, so the
    /// object address is the inline buffer.
    /// </summary>
    internal static char* GetWideStringData(std.WideString* self)
    {
        char* buffer = (char*)self;
        bool isLarge = 8u <= self->_Myres;
        if (isLarge)
        {
            buffer = *(char**)self;
        }
        return buffer;
    }

    internal static std.WideCharAllocator* PassThroughWideCharAllocator(std.WideCharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static std.WideCharAllocator* PassThroughWideCharAllocatorAlt(std.WideCharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static std.WideStringVal* PassThroughWideStringStorage(std.WideStringVal* _Val)
    {
        return _Val;
    }

    internal static std.WideStringVal* PassThroughWideStringStorageAlt(std.WideStringVal* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// True exactly when the capacity is 8 or more, which is the case where the first field holds a
    /// heap pointer rather than inline characters.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLongWideStringStorage(std.WideStringVal* self)
    {
        return 8u <= self->_Myres;
    }

    internal static std.WideCharAllocator* GetWideStringCompactAllocatorAlt(std.WideStringAllocatorPair* self)
    {
        return (std.WideCharAllocator*)self;
    }

    internal static std.WideCharAllocator* GetWideStringAllocatorAlt(std.WideString* self)
    {
        return (std.WideCharAllocator*)self;
    }

    internal static void NoOpCharPointerRef(char** _Obj)
    {
    }

    internal static std.WideCharAllocator* PassThroughWideCharAllocatorThird(std.WideCharAllocator* self)
    {
        return self;
    }

    internal static std.WideStringVal._Bxty* PassThroughWideStorageBuffer(std.WideStringVal._Bxty* self)
    {
        return self;
    }

    internal static void NoOpWideStorageBuffer(std.WideStringVal._Bxty* self)
    {
    }

    internal static void NoOpWideStringStorage(std.WideStringVal* self)
    {
    }

    internal static void NoOpWideStringCompact(std.WideStringAllocatorPair* self)
    {
    }

    /// <summary>
    /// Copies one character from _Right into _Left.
    /// </summary>
    internal static void AssignChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Puts the string in its empty inline state. The size is 0 and the capacity is 7, which is
    /// below the threshold of 8, so later buffer lookups use the inline area. The first character
    /// is zeroed so the buffer reads as an empty string.
    /// </summary>
    internal static void ResetWideStringState(std.WideString* self)
    {
        self->_Mysize = 0;
        self->_Myres = 7u;
        *(ushort*)self = 0;
    }

    /// <summary>
    /// The strategy is set up by treating it as a ServiceStrategyBase and passing pLocator to
    /// InitStrategyServiceLocator, so the base initialisation decides where the locator is stored.
    /// </summary>
    internal static eka.DirectServiceStrategy* ConstructDirectServiceStrategy(eka.DirectServiceStrategy* self, eka.IServiceLocator* pLocator)
    {
        Module1.InitStrategyServiceLocator((eka.ServiceStrategyBase*)self, pLocator);
        return self;
    }

    /// <summary>
    /// Reads the serviceLocator field directly and does not add a reference.
    /// </summary>
    internal static eka.IServiceLocator* GetDirectStrategyServiceLocator(eka.DirectServiceStrategy* self)
    {
        return self->serviceLocator;
    }

    /// <summary>
    /// Initialises the Windows critical section that occupies the object. This must run before
    /// LockWindowsCriticalSection or UnlockWindowsCriticalSection is used on it.
    /// </summary>
    internal static eka.windows.CriticalSection* ConstructWindowsCriticalSection(eka.windows.CriticalSection* self)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return self;
    }

    /// <summary>
    /// Blocks until the calling thread owns the section. Windows critical sections are re-entrant,
    /// so the same thread may enter again, but each enter needs a matching leave.
    /// </summary>
    internal static void LockWindowsCriticalSection(eka.windows.CriticalSection* self)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    /// <summary>
    /// Leaves the section once. Windows expects this only from the thread that entered it.
    /// </summary>
    internal static void UnlockWindowsCriticalSection(eka.windows.CriticalSection* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    /// <summary>
    /// The same initialisation for the eka.CriticalSection type, which the lock guard and
    /// AcquireCriticalSection/ReleaseCriticalSection operate on.
    /// </summary>
    internal static eka.CriticalSection* ConstructCriticalSection(eka.CriticalSection* self)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return self;
    }

    internal static void LockCriticalSection(eka.CriticalSection* self)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static void UnlockCriticalSection(eka.CriticalSection* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static storage.IDataStorageFactory* PassThroughDataStorageFactory(storage.IDataStorageFactory* self)
    {
        return self;
    }

    /// <summary>
    /// Returns 0 whatever self holds.
    /// </summary>
    internal static uint ehp(eka.ZeroCounterD* self)
    {
        return 0u;
    }

    /// <summary>
    /// Returns 0 whatever self holds.
    /// </summary>
    internal static uint ehq(eka.ZeroCounterD* self)
    {
        return 0u;
    }

    /// <summary>
    /// Returns the Ptr field as stored.
    /// </summary>
    internal static eka.ach* ehr(eka.acj* self)
    {
        return self->Ptr;
    }

    /// <summary>
    /// Leaves the section recorded in mxLock by ConstructLockGuard. Calling it on a guard that was
    /// never constructed would leave an unrelated section.
    /// </summary>
    internal static void DestroyLockGuard(eka.CriticalSectionGuard* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self->mxLock);
    }

    /// <summary>
    /// Construction both records and enters the lock, so the guard owns one entry on the section
    /// until DestroyLockGuard runs.
    /// </summary>
    internal static eka.CriticalSectionGuard* ConstructLockGuard(eka.CriticalSectionGuard* self, eka.CriticalSection* mxLock)
    {
        // The lock is recorded before it is entered, so DestroyLockGuard leaves the same critical section this
        // guard entered.
        self->mxLock = mxLock;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)mxLock);
        return self;
    }

    /// <summary>
    /// Same setup path as ConstructDirectServiceStrategy: the base part receives the locator
    /// through InitStrategyServiceLocator.
    /// </summary>
    internal static eka.ServiceLocatorStrategy* ConstructStrategyWithLocator(eka.ServiceLocatorStrategy* self, eka.IServiceLocator* sl)
    {
        Module1.InitStrategyServiceLocator((eka.ServiceStrategyBase*)self, sl);
        return self;
    }

    /// <summary>
    /// Returns the locator kept in the base's _serviceLocator field.
    /// </summary>
    internal static eka.IServiceLocator* GetStrategyServiceLocator(eka.ServiceStrategyBase* self)
    {
        return self->_serviceLocator;
    }

    internal static void ehx(eka.ach* self)
    {
    }

    /// <summary>
    /// Returns the Ptr field as stored, the same as ehr.
    /// </summary>
    internal static eka.ach* eia(eka.acj* self)
    {
        return self->Ptr;
    }

    /// <summary>
    /// Leaves the section once, the counterpart of AcquireCriticalSection.
    /// </summary>
    internal static void ReleaseCriticalSection(eka.CriticalSection* sync)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)sync);
    }

    /// <summary>
    /// Enters the section and blocks until it is available.
    /// </summary>
    internal static void AcquireCriticalSection(eka.CriticalSection* sync)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)sync);
    }

    internal static eka.ach* eii(eka.ach* @object)
    {
        return @object;
    }

    /// <summary>
    /// The tag and policy arguments do not change the result; the object pointer is returned as
    /// given.
    /// </summary>
    internal static eka.ach* eik(std.IdentityCastTag tag, eka.ach* @object, eka.mpl_v2.acf policy)
    {
        return @object;
    }

    internal static eka.vector_detail.inserter_default_1_t* PassThroughDefaultInserter(eka.vector_detail.inserter_default_1_t* self)
    {
        return self;
    }

    internal static storage.IDataStorageSubscription* PassThroughDataStorageSubscription(storage.IDataStorageSubscription* self)
    {
        return self;
    }

    /// <summary>
    /// The start of the holder is treated as the string, so destroying the holder means destroying
    /// that string through DestroyWideString.
    /// </summary>
    internal static void DestroyStdString(std.EkaStringHolder* self)
    {
        Module1.DestroyWideString((eka.types.WideString*)self);
    }

    /// <summary>
    /// Returns the holder's own address as a slot holding the storage pointer, so a caller can
    /// write the pointer in place.
    /// </summary>
    internal static storage.IDataStorage** AsDataStorageSlot(eka.DataStoragePtr* self)
    {
        return (storage.IDataStorage**)self;
    }

    internal static storage.IDataStorage* GetDataStorage(eka.DataStoragePtr* self)
    {
        return self->_storage;
    }

    /// <summary>
    /// Only nulls the field. Nothing is called on the storage it pointed to before.
    /// </summary>
    internal static eka.DataStoragePtr* ResetDataStorageRef(eka.DataStoragePtr* self)
    {
        self->_storage = null;
        return self;
    }

    /// <summary>
    /// Returns the held factory and keeps ownership in the holder.
    /// </summary>
    internal static storage.IDataStorageFactory* GetDataStorageFactory(eka.DataStorageFactoryPtr* self)
    {
        return self->_ptr;
    }

    /// <summary>
    /// Advances through the unchecked const iterator form, which shares the same _Ptr layout, and
    /// returns self so the result can be used like a pre-increment.
    /// </summary>
    internal static std.StringMapIterator* IncrementTreeIterator(std.StringMapIterator* self)
    {
        Module1.AdvanceTreeIterator((std.StringMapUncheckedConstIterator*)self);
        return self;
    }

    /// <summary>
    /// The entry begins 16 bytes into a node, so the iterator's value is found at _Ptr plus 16.
    /// </summary>
    internal static std.StringMapEntry* GetTreeIteratorValue(std.StringMapIterator* self)
    {
        return (std.StringMapEntry*)((byte*)self->_Ptr + 16);
    }

    /// <summary>
    /// Two iterators differ only by the node they point to. No container identity is checked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TreeConstIteratorNotEqual(std.StringMapConstIterator* self, std.StringMapConstIterator* _Right)
    {
        return self->_Ptr != _Right->_Ptr;
    }

    internal static std.StringMapConstIterator* IncrementTreeConstIterator(std.StringMapConstIterator* self)
    {
        Module1.AdvanceTreeIterator((std.StringMapUncheckedConstIterator*)self);
        return self;
    }

    internal static std.StringMapEntry* GetTreeConstIteratorValue(std.StringMapConstIterator* self)
    {
        return (std.StringMapEntry*)((byte*)self->_Ptr + 16);
    }

    /// <summary>
    /// The field is nulled first, so it holds null until BuildTreeHeadNode returns the self-linked
    /// head. The size starts at 0.
    /// </summary>
    internal static std.StringMap* ConstructEmptyTree(std.StringMap* self)
    {
        self->_First = null;
        self->_Size = 0u;
        self->_First = Module1.BuildTreeHeadNode((std.StringMapNodeAllocator*)self);
        return self;
    }

    /// <summary>
    /// The end position is the head node itself, so an iterator reaches end when it lands back on
    /// _Myhead.
    /// </summary>
    internal static std.StringMapIterator* GetTreeEnd(std.StringMapTree* self, std.StringMapIterator* result)
    {
        result->_Ptr = self->_Myhead;
        return result;
    }

    /// <summary>
    /// Items are 36 bytes apart. For example, n = 3 gives an offset of 108 bytes from _Data, and
    /// there is no bounds check against Last.
    /// </summary>
    internal static storage.JournalItemInfo* GetJournalItemAt(eka.types.JournalItemVector* self, uint n)
    {
        return (storage.JournalItemInfo*)((byte*)self->_Data + n * 36u);
    }

    /// <summary>
    /// The status is stored as its int value.
    /// </summary>
    internal static eka.ChangeStatusValue* SetChangeStatus(eka.ChangeStatusValue* self, storage.ChangeStatus.Type value)
    {
        self->_Value = (int)value;
        return self;
    }

    /// <summary>
    /// Only node is stored in the iterator; the tree argument does not affect the result.
    /// </summary>
    internal static std.StringMapIterator* ConstructTreeIterator(std.StringMapIterator* self, std.StringMapNode* node, std.StringMapTreeVal* list)
    {
        self->_Ptr = node;
        return self;
    }

    internal static std.StringMapConstIterator* ConstructTreeConstIterator(std.StringMapConstIterator* self, std.StringMapNode* node, std.StringMapTreeVal* list)
    {
        self->_Ptr = node;
        return self;
    }

    internal static std.StringMapEntry* PassThroughTreeNodeValue(std.StringMapEntry* _Val)
    {
        return _Val;
    }

    internal static std.StringMapEntry* PassThroughTreeNodeValueAlt(std.StringMapEntry* _Val)
    {
        return _Val;
    }

    internal static storage.IDataStorageFactory* GetDataStorageFactoryAlt(eka.DataStorageFactoryPtr* self)
    {
        return self->_ptr;
    }

    internal static std.StringMapEntry* GetTreeIteratorValueAlt(std.StringMapIterator* self)
    {
        return (std.StringMapEntry*)((byte*)self->_Ptr + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TreeConstIteratorEqual(std.StringMapConstIterator* self, std.StringMapConstIterator* _Right)
    {
        return self->_Ptr == _Right->_Ptr;
    }

    internal static std.StringMapEntry* GetTreeConstIteratorValueAlt(std.StringMapConstIterator* self)
    {
        return (std.StringMapEntry*)((byte*)self->_Ptr + 16);
    }

    internal static std.StringMapUncheckedConstIterator* ConstructTreeBaseIterator(std.StringMapUncheckedConstIterator* self, std.StringMapNode* _Pnode, std.StringMapTreeVal* _Plist)
    {
        self->_Ptr = _Pnode;
        return self;
    }

    /// <summary>
    /// The comparator argument carries no state and is not copied. Setup matches
    /// ConstructEmptyTree: null head, size 0, then a fresh self-linked head node.
    /// </summary>
    internal static std.StringMapTree* ConstructTreeWithComparator(std.StringMapTree* self, std.StringLess* _Parg)
    {
        self->_Myhead = null;
        self->_Mysize = 0u;
        self->_Myhead = Module1.BuildTreeHeadNode((std.StringMapNodeAllocator*)self);
        return self;
    }

    /// <summary>
    /// This frees only the storage block and does not destroy the items. The allocator lives 12
    /// bytes into the object, and the count passed back covers the whole capacity up to pos. For
    /// example, with First at 1000 and pos at 1144, (1144 - 1000) / 36 = 4 items.
    /// </summary>
    internal static void FreeJournalVectorStorage(eka.types.JournalItemVectorStorage* self)
    {
        uint first = self->First;
        if (first != 0u)
        {
            Module1.FreeJournalItems((eka.abi_v1_allocator*)((byte*)self + 12), first, ((uint)self->pos - first) / 36u);
        }
    }

    /// <summary>
    /// Destroys each item's string from first to last, then empties the vector, and keeps the
    /// storage for reuse.
    /// </summary>
    internal static void ClearJournalItems(eka.types.JournalItemVector* self)
    {
        storage.JournalItemInfo* current;
        storage.JournalItemInfo* end = self->Last;
        current = self->_Data;
        if (current != end)
        {
            do
            {
                Module1.DestroyWideString((eka.types.WideString*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
        // Last is moved back to _Data only after every string has been destroyed. The size becomes
        // 0 and the capacity is unchanged.
        self->Last = self->_Data;
    }

    internal static void NoOpJournalItemVector(eka.types.JournalItemVector* self)
    {
    }

    /// <summary>
    /// Returns the vector retyped as its pointer triple (_InteriorFirst, _InteriorLast,
    /// _ContainerLast) at the same address.
    /// </summary>
    internal static eka.types.JournalItemVectorPointers* AsJournalVectorBounds(eka.types.JournalItemVector* self)
    {
        return (eka.types.JournalItemVectorPointers*)self;
    }

    internal static void AllocateTreeHead(std.StringMapTree* self)
    {
        self->_Myhead = Module1.BuildTreeHeadNode((std.StringMapNodeAllocator*)self);
    }

    /// <summary>
    /// Zeroes all three pointers without freeing, so the caller must already have released or
    /// handed off any storage.
    /// </summary>
    internal static void ResetJournalVectorPointers(eka.types.JournalItemVectorStorage* self)
    {
        self->First = 0u;
        self->Last = 0u;
        self->pos = 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasJournalVectorStorage(eka.types.JournalItemVectorStorage* self)
    {
        // A non-zero First means a storage block is attached, even if it holds no items.
        return 0u != self->First;
    }

    internal static eka.types.JournalItemVectorAllocatorPart* InitJournalVectorAllocator(eka.types.JournalItemVectorAllocatorPart* self, eka.abi_v1_allocator* source)
    {
        // The allocator slot sits 12 bytes in, the same offset FreeJournalVectorStorage reads when
        // it frees.
        eka.abi_v1_allocator* allocatorSlot = (eka.abi_v1_allocator*)((byte*)self + 12);
        AssignAllocatorSlot((eka.AllocatorSlot*)allocatorSlot, (eka.AllocatorSlot*)source);
        return self;
    }

    internal static uint GetJournalVectorCapacity(eka.types.JournalItemVectorPointers* self)
    {
        // Capacity in items is the byte span from the first item to the end of capacity divided by
        // 36. For example, a span of 360 bytes gives 10.
        return (uint)(((byte*)self->_ContainerLast - (byte*)self->_InteriorFirst) / 36);
    }

    /// <summary>
    /// Attaches storage as an empty vector with room for n items: first and last both point at
    /// storage. For example, n = 5 puts the end of capacity 180 bytes past storage.
    /// </summary>
    internal static void SetJournalVectorStorage(eka.types.JournalItemVectorPointers* self, storage.JournalItemInfo* storage, uint n)
    {
        self->_InteriorFirst = storage;
        self->_InteriorLast = storage;
        self->_ContainerLast = (global::storage.JournalItemInfo*)((byte*)storage + n * 36u);
    }

    /// <summary>
    /// Same as SetJournalVectorStorage but with size items already in use. For example, size 2 and
    /// capacity 4 put last at +72 and the end of capacity at +144.
    /// </summary>
    internal static void SetJournalVectorStorageAndSize(eka.types.JournalItemVectorPointers* self, storage.JournalItemInfo* storage, uint size, uint capacity)
    {
        self->_InteriorFirst = storage;
        self->_InteriorLast = (global::storage.JournalItemInfo*)((byte*)storage + size * 36u);
        self->_ContainerLast = (global::storage.JournalItemInfo*)((byte*)storage + capacity * 36u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BasicStringEquals(eka.types.WideString* self, eka.types.WideString* other)
    {
        // Equality is CompareWideStrings returning exactly 0.
        return CompareWideStrings(self, other) == 0;
    }

    /// <summary>
    /// Moves ownership: the pointer is read into a local before p is nulled, so afterwards only
    /// self holds it. This also works when self and p are the same object.
    /// </summary>
    internal static eka.DataStorageFactoryPtr* ConstructDataStorageFactoryRef(eka.DataStorageFactoryPtr* self, eka.DataStorageFactoryPtr* p)
    {
        storage.IDataStorageFactory* factory = p->_ptr;
        p->_ptr = null;
        self->_ptr = factory;
        return self;
    }

    internal static void DestroyJournalItemsForward(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        // Unlike DestroyJournalItemsReverse, this destroys forward, from begin up to end.
        storage.JournalItemInfo* current = begin;
        // An empty range, where begin equals end, destroys nothing.
        if (begin != end)
        {
            do
            {
                DestroyWideString((eka.types.WideString*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
    }

    internal static void AppendDefaultJournalItems(eka.types.JournalItemVector* self, eka.vector_detail.inserter_default_1_t* inserter, uint n)
    {
        // 119304647 is the largest count whose byte size fits in a uint: 119304647 * 36 =
        // 4294967292. Larger counts skip the fast path and go to GrowAndAppendJournalItems.
        if (n <= 119304647u)
        {
            storage.JournalItemInfo* position = self->Last;
            uint byteCount = n * 36u;
            // Compares the free bytes between Last and the end of capacity with the bytes needed.
            // For example, 72 free bytes (2 items) against n = 3 (108 bytes) fails and falls
            // through to the growing path.
            bool fits = (uint)((byte*)self->pos - (byte*)position) >= byteCount;
            if (fits)
            {
                if (n != 0u)
                {
                    // The new slots are filled in place by InitJournalItems before Last moves. That way Last
                    // never covers an unfilled slot.
                    InitJournalItems(position, (storage.JournalItemInfo*)((byte*)position + byteCount));
                }
                // When n is 0 the byte count is 0, so Last stays where it is.
                self->Last = (storage.JournalItemInfo*)((byte*)self->Last + byteCount);
                return;
            }
        }
        // Reached both when n is above the cap and when the spare capacity is too small.
        GrowAndAppendJournalItems(self, inserter, n);
    }

    internal static std.StringMapEntry* PassThroughTreeNodeValueThird(std.StringMapEntry* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Only the trailing tag is read; the tree head starts with a null first node and size 0.
    /// </summary>
    internal static std.StringMapComparePair* ConstructEmptyTreeComparePair(std.StringMapComparePair* self, std._One_then_variadic_args_t tag, std.StringLess* _Val1, std._Zero_then_variadic_args_t* rest)
    {
        std._Zero_then_variadic_args_t restTag = *rest;
        self->_First = null;
        self->_Size = 0u;
        return self;
    }

    internal static std.StringMapNode* BuildTreeHeadNode(std.StringMapNodeAllocator* _Al)
    {
        // One node is allocated through AllocateTreeNodes, so a request for it cannot overflow or
        // take the large-block path.
        std.StringMapNode* head = AllocateTreeNodes(_Al, 1u);
        // Parent, left and right all point back at the head, which is the shape the end iterator
        // and an empty tree rely on.
        head->_Parent = head;
        head->_Left = head;
        head->_Right = head;
        *(sbyte*)((byte*)head + 12) = 1;
        *(sbyte*)((byte*)head + 13) = 1;
        return head;
    }

    /// <summary>
    /// Hands the factory to the caller and nulls the holder, so the holder will not act on it
    /// afterwards.
    /// </summary>
    internal static storage.IDataStorageFactory* DetachDataStorageFactory(eka.DataStorageFactoryPtr* self)
    {
        storage.IDataStorageFactory* factory = self->_ptr;
        self->_ptr = null;
        return factory;
    }

    /// <summary>
    /// Exposes the holder's address as the slot holding the factory pointer.
    /// </summary>
    internal static storage.IDataStorageFactory** AsDataStorageFactorySlot(eka.DataStorageFactoryPtr* self)
    {
        return (storage.IDataStorageFactory**)self;
    }

    /// <summary>
    /// Nulls the pointer without releasing the factory it held.
    /// </summary>
    internal static eka.DataStorageFactoryPtr* ResetDataStorageFactoryRef(eka.DataStorageFactoryPtr* self)
    {
        self->_ptr = null;
        return self;
    }

    internal static std.StringMapUncheckedIterator* CopyTreeIteratorNode(std.StringMapIterator* self, std.StringMapUncheckedIterator* result)
    {
        // Copies only the node pointer into the unchecked iterator form.
        result->_Ptr = (std.StringMapNode*)self->_Ptr;
        return result;
    }

    internal static std.StringMapNode* AllocateTreeNodes(std.StringMapNodeAllocator* self, uint _Count)
    {
        // A node is 52 bytes, and 82595524 * 52 = 4294967248 still fits in a uint while one more
        // node would pass 4294967295. Larger counts therefore throw.
        if (_Count > 82595524u)
        {
            ThrowBadArrayNewLength();
        }
        uint byteCount = _Count * 52u;
        void* memory;
        // Same size split as AllocateWideChars: 4096 bytes or more go to AllocateLargeBlock, and a
        // zero count returns null without allocating.
        if (byteCount >= 4096u)
        {
            memory = AllocateLargeBlock(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (std.StringMapNode*)memory;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasRoomForJournalItems(eka.types.JournalItemVector* self, uint n)
    {
        // Counts above the cap return false here instead of throwing or wrapping in the
        // multiplication below.
        if (n > 119304647u)
        {
            return false;
        }
        // This is the same fit test AppendDefaultJournalItems uses for its fast path, with the same overflow cap.
        return (uint)((byte*)self->pos - (byte*)self->Last) >= n * 36u;
    }

    internal static std.StringMapUncheckedIterator* ConstructTreeIteratorFromNode(std.StringMapUncheckedIterator* self, std.StringMapNode* node, std.StringMapTreeVal* list)
    {
        self->_Ptr = node;
        return self;
    }

    /// <summary>
    /// Stores newVal and returns the previous pointer without releasing it, so the caller now owns
    /// the returned value.
    /// </summary>
    internal static storage.IDataStorageFactory* ExchangeDataStorageFactory(storage.IDataStorageFactory** val, storage.IDataStorageFactory* newVal)
    {
        storage.IDataStorageFactory* previous = *val;
        *val = newVal;
        return previous;
    }

    internal static void NoOpTreeHeadWithNode(std.StringMapTreeVal* self, std.StringMapNode* _Ptr)
    {
    }

    internal static uint GetMaxJournalItemCount(eka.types.JournalItemVector* self)
    {
        // Returns the same cap that AppendDefaultJournalItems and HasRoomForJournalItems check
        // against.
        return 119304647u;
    }

    internal static eka.types.JournalItemVectorPointers* AsJournalVectorBoundsAlt(eka.types.JournalItemVector* self)
    {
        return (eka.types.JournalItemVectorPointers*)self;
    }

    internal static int BasicStringCompare(eka.types.WideString* self, eka.types.WideString* other)
    {
        // Returns CompareWideStrings' three-way result unchanged.
        return CompareWideStrings(self, other);
    }

    internal static std.StringMapAllocatorValPair* ConstructEmptyTreeAllocatorBase(std.StringMapAllocatorValPair* self, std._Zero_then_variadic_args_t tag)
    {
        // Starts an empty tree value with no first node and size 0, without allocating a head.
        self->_First = null;
        self->_Size = 0u;
        return self;
    }

    internal static eka.types.WideString* PassThroughBasicString(eka.types.WideString* _Arg)
    {
        return _Arg;
    }

    internal static storage.IDataStorageEvents** PassThroughDataStorageEventsRef(storage.IDataStorageEvents** _Arg)
    {
        return _Arg;
    }

    internal static std.EkaStringHolder* PassThroughStringObject(std.EkaStringHolder* _Arg)
    {
        return _Arg;
    }

    internal static eka.DataStorageFactoryPtr* ConstructDataStorageFactoryRef(eka.DataStorageFactoryPtr* self, eka.attach_ref_t tag, storage.IDataStorageFactory* p)
    {
        // Adopts p as given, with no transfer from another holder and no reference change.
        self->_ptr = p;
        return self;
    }

    /// <summary>
    /// Same forward destruction as DestroyJournalItemsForward.
    /// </summary>
    internal static void DestroyJournalItemsForwardAlt(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        storage.JournalItemInfo* current = begin;
        if (begin != end)
        {
            do
            {
                DestroyWideString((eka.types.WideString*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
    }

    internal static void DefaultInsertJournalItems(eka.vector_detail.inserter_default_1_t* self, storage.JournalItemInfo* ptr, uint n)
    {
        // Builds n default items in place starting at ptr. A count of 0 builds nothing.
        if (n != 0u)
        {
            InitJournalItems(ptr, (storage.JournalItemInfo*)((byte*)ptr + n * 36u));
        }
    }

    internal static std.StringLess* PassThroughTreeCompare(std.StringLess* _Arg)
    {
        return _Arg;
    }

    internal static std._Zero_then_variadic_args_t* PassThroughZeroArgsTag(std._Zero_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the node pointer held in source into _Obj.
    /// </summary>
    internal static void CopyTreeNodePointer(std.StringMapNode** _Obj, std.StringMapNode** source)
    {
        *_Obj = *source;
    }

    internal static uint GetTreeNodeByteCount(uint _Count)
    {
        // Same overflow cap as AllocateTreeNodes, so this byte count never wraps.
        if (_Count > 82595524u)
        {
            ThrowBadArrayNewLength();
        }
        return _Count * 52u;
    }

    /// <summary>
    /// Exchanges the two bytes through a temporary.
    /// </summary>
    internal static void SwapSbytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Nulling Ptr turns the guard's destruction into nothing, so the items it covered stay alive.
    /// </summary>
    internal static void ReleaseJournalRangeGuard(eka.JournalItemRangeGuard* self)
    {
        self->Ptr = null;
    }

    /// <summary>
    /// While Ptr is set, the guarded items are destroyed from End back to Ptr. For example, with
    /// End at Ptr + 72, the item at Ptr + 36 is destroyed first and then the item at Ptr.
    /// </summary>
    internal static void DestroyJournalRangeGuard(eka.JournalItemRangeGuard* self)
    {
        storage.JournalItemInfo* first = self->Ptr;
        if (first != null)
        {
            storage.JournalItemInfo* current = self->End;
            if (current != first)
            {
                do
                {
                    current = (storage.JournalItemInfo*)((byte*)current - 36);
                    Module1.DestroyWideString((eka.types.WideString*)current);
                }
                while (current != first);
            }
        }
    }

    internal static eka.JournalItemRangeGuard* ConstructJournalRangeGuard(eka.JournalItemRangeGuard* self, storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        self->Ptr = begin;
        self->End = end;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasJournalBlock(eka.JournalItemBlockGuard* self)
    {
        // A non-zero p_0 means the guard still holds an allocated block.
        return 0 != self->p_0;
    }

    internal static void FreeJournalBlockGuard(eka.JournalItemBlockGuard* self)
    {
        uint first = (uint)self->p_0;
        if (first != 0u)
        {
            // p_1 holds the end of the whole allocated block, so the count passed back is the
            // allocated count n from AllocateJournalBlockGuard.
            FreeJournalItems((eka.abi_v1_allocator*)self->a_1, first, ((uint)self->p_1 - first) / 36u);
        }
    }

    internal static eka.JournalItemBlockGuard* AllocateJournalBlockGuard(eka.JournalItemBlockGuard* self, eka.abi_v1_allocator* allocator, uint n)
    {
        // Allocates n items and records the block start, its end at n * 36 bytes past the start,
        // and the allocator. FreeJournalBlockGuard later needs all three to return the same block.
        storage.JournalItemInfo* block = AllocateJournalItems(allocator, n);
        self->p_0 = (int)block;
        self->p_1 = (int)((byte*)block + n * 36u);
        self->a_1 = (int)allocator;
        return self;
    }

    /// <summary>
    /// Starts an empty tree value with no first node and size 0, without allocating a head.
    /// </summary>
    internal static std.StringMapTreeVal* ConstructEmptyTreeHead(std.StringMapTreeVal* self)
    {
        self->_First = null;
        self->_Size = 0u;
        return self;
    }

    internal static std.StringMapNodeAllocator* PassThroughTreeAllocator(std.StringMapNodeAllocator* self)
    {
        return self;
    }

    internal static uint GetJournalItemCount(eka.types.JournalItemVector* self)
    {
        // The item count is the used bytes divided by 36. For example, 144 bytes give 4 items.
        return (uint)(((byte*)self->Last - (byte*)self->_Data) / 36);
    }

    internal static int BasicStringCompareTagged(eka.du tag, eka.types.WideString* self, eka.types.WideString* other)
    {
        // The tag does not change the result; this is the same three-way compare.
        return CompareWideStrings(self, other);
    }

    internal static storage.IDataStorageFactory* PassThroughDataStorageFactoryAlt(storage.IDataStorageFactory* @object)
    {
        return @object;
    }

    internal static void DestroyJournalItemsForwardThird(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        // Same forward destruction as DestroyJournalItemsForward.
        storage.JournalItemInfo* current = begin;
        if (begin != end)
        {
            do
            {
                DestroyWideString((eka.types.WideString*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
    }

    internal static void DefaultConstructJournalItems(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        // Forwards the whole range to InitJournalItems.
        InitJournalItems(begin, end);
    }

    internal static storage.JournalItemInfo* MoveJournalItemsTo(storage.JournalItemInfo* begin, storage.JournalItemInfo* end, storage.JournalItemInfo* @out)
    {
        // Forwards to MoveJournalItems and returns its result.
        return MoveJournalItems(begin, end, @out);
    }

    internal static void SwapJournalItemPointers(storage.JournalItemInfo** _Left, storage.JournalItemInfo** _Right)
    {
        // Exchanges the two item pointers through a temporary.
        storage.JournalItemInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static std.StringMapNode** PassThroughTreeNodeRef(std.StringMapNode** _Val)
    {
        return _Val;
    }

    internal static std.StringMapNode** PassThroughTreeNodeRefArg(std.StringMapNode** _Arg)
    {
        return _Arg;
    }

    internal static sbyte* PassThroughSbytePointerC(sbyte* _Arg)
    {
        return _Arg;
    }

    internal static void DestroyJournalItemsReverse(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        // Walks from end back to begin, destroying the last item first.
        storage.JournalItemInfo* current = end;
        if (end != begin)
        {
            do
            {
                current = (storage.JournalItemInfo*)((byte*)current - 36);
                DestroyWideString((eka.types.WideString*)current);
            }
            while (current != begin);
        }
    }

    internal static int BasicStringCompareAlt(eka.types.WideString* self, eka.types.WideString* other)
    {
        return CompareWideStrings(self, other);
    }

    internal static eka.WideCharSpan* GetStringDataSizePair(eka.types.WideString* self, eka.WideCharSpan* result)
    {
        // Copies the string's Offset and Size fields into the pair as First and Second.
        result->First = self->Offset;
        result->Second = self->Size;
        return result;
    }

    internal static storage.IDataStorageFactory* PassThroughDataStorageFactoryTagged(std.IdentityCastTag tag, storage.IDataStorageFactory* @object, eka.mpl_v2.DataStorageFactoryTag policy)
    {
        return @object;
    }

    internal static void DestroyJournalItem(storage.JournalItemInfo* p)
    {
        // Destroys the item's leading string; nothing else in the 36 bytes is touched.
        DestroyWideString((eka.types.WideString*)p);
    }

    internal static void DefaultConstructJournalItemsAlt(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        InitJournalItems(begin, end);
    }

    internal static storage.JournalItemInfo* MoveJournalItemsToAlt(storage.JournalItemInfo* begin, storage.JournalItemInfo* end, storage.JournalItemInfo* @out)
    {
        return MoveJournalItems(begin, end, @out);
    }

    internal static storage.JournalItemInfo** PassThroughJournalItemRef(storage.JournalItemInfo** _Arg)
    {
        return _Arg;
    }

    internal static void DestroyJournalItemsReverseAlt(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        storage.JournalItemInfo* current = end;
        if (end != begin)
        {
            do
            {
                current = (storage.JournalItemInfo*)((byte*)current - 36);
                DestroyWideString((eka.types.WideString*)current);
            }
            while (current != begin);
        }
    }

    internal static void* DeleteJournalItem(storage.JournalItemInfo* self, uint flags)
    {
        DestroyWideString((eka.types.WideString*)self);
        // Bit 0 of flags decides whether the 36-byte item is also freed after its string is
        // destroyed. The same address is returned either way.
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 36u);
        }
        return (void*)self;
    }

    internal static void DestroyJournalItemAlt(storage.JournalItemInfo* self)
    {
        DestroyWideString((eka.types.WideString*)self);
    }

    internal static std.StringMapNode* ReleaseTempTreeNode(std.StringMapTempNodeAlloc* self)
    {
        // Hands the node to the caller and clears _Tptr, so DestroyTempTreeNodeHolder will not
        // free it.
        std.StringMapNode* node = self->_Tptr;
        self->_Tptr = null;
        return node;
    }

    internal static void EnsureSetCanGrow(std.StringMapTree* self)
    {
        // When the element count has already reached the maximum of 82595524, ThrowMapSetTooLong is called before
        // another node can be added.
        if (82595524 == self->_Mysize)
        {
            Module1.ThrowMapSetTooLong();
        }
    }

    internal static void DestroyTempTreeNodeHolderAlt(std.StringMapTempNode* self)
    {
        // The holder shares the StringMapTempNodeAlloc layout, so destruction goes through
        // DestroyTempTreeNodeHolder.
        DestroyTempTreeNodeHolder((std.StringMapTempNodeAlloc*)self);
    }

    internal static void DestroyTempTreeNodeHolder(std.StringMapTempNodeAlloc* self)
    {
        std.StringMapNode* node = self->_Tptr;
        // This frees a node that is still held here and was never handed to a tree. ReleaseTempTreeNode clears
        // _Tptr, so a released node is not freed twice.
        if (node != null)
        {
            delete((void*)node, 52u);
        }
    }

    internal static uint GetSetMaxSize(std.StringMapTree* self)
    {
        // Returns the same 82595524 cap that AllocateTreeNodes and EnsureSetCanGrow use.
        return 82595524u;
    }

    internal static std.StringMapNodeAllocator* GetSetTreeAllocator(std.StringMapTree* self)
    {
        // The node allocator is reached at the tree's own address.
        return (std.StringMapNodeAllocator*)self;
    }

    internal static uint GetTreeAllocatorMaxSize(std.StringMapNodeAllocator* allocator)
    {
        return 82595524u;
    }

    internal static std.StringMapNodeAllocator* GetTreeAllocatorFromBase(std.StringMapAllocatorValPair* self)
    {
        return (std.StringMapNodeAllocator*)self;
    }

    internal static eka.types.WideString* GetNodeValueKey(std.StringMapEntry* _Val)
    {
        // The key string sits at the start of the entry.
        return (eka.types.WideString*)_Val;
    }

    internal static std.StringMapNodeBoolPair* ConstructTreeNodeBoolPair(std.StringMapNodeBoolPair* self, std.StringMapNode** _Val1, bool* _Val2)
    {
        // Copies the node pointer and the flag out of the two pointed-to values.
        self->_Ptr = *_Val1;
        self->_Val = *_Val2;
        return self;
    }

    internal static std.StringMapIterator* PassThroughTreeIterator(std.StringMapIterator* _Arg)
    {
        return _Arg;
    }

    internal static bool* PassThroughBoolPointer(bool* _Arg)
    {
        return _Arg;
    }

    internal static void DestroyJournalItemsReverseThird(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        // Same reverse destruction as DestroyJournalItemsReverse.
        storage.JournalItemInfo* current = end;
        if (end != begin)
        {
            do
            {
                current = (storage.JournalItemInfo*)((byte*)current - 36);
                DestroyWideString((eka.types.WideString*)current);
            }
            while (current != begin);
        }
    }

    internal static std.StringMapNode* ExchangeTreeNodePointerFromVoid(std.StringMapNode** _Val, void** _New_val)
    {
        // Stores the new pointer after retyping it as a node and returns the old one.
        std.StringMapNode* previous = *_Val;
        *_Val = (std.StringMapNode*)(*_New_val);
        return previous;
    }

    internal static void DisownJournalItemRange(eka.memory_detail.JournalItemPointerRangeGuard* self)
    {
        // Clearing _Owns leaves the range as it is, and only the flag changes.
        self->_Owns = 0;
    }

    internal static eka.memory_detail.JournalItemPointerRangeGuard* ConstructOwnedJournalItemRange(eka.memory_detail.JournalItemPointerRangeGuard* self, storage.JournalItemInfo** begin, storage.JournalItemInfo** end)
    {
        self->_Begin = begin;
        self->_End = end;
        // _Owns is set here and cleared by DisownJournalItemRange. Clearing it marks that the range no longer needs
        // cleanup by this object.
        self->_Owns = 1;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TreeCompareLess(std.StringLess* self, eka.types.WideString* _Left, eka.types.WideString* _Right)
    {
        // This is a strict less-than ordering from CompareWideStrings's three-way result, as used for tree keys.
        return CompareWideStrings(_Left, _Right) < 0;
    }

    internal static std.StringMapTreeVal* GetSetTreeHead(std.StringMapTree* self)
    {
        // The head part is reached at the tree's own address.
        return (std.StringMapTreeVal*)self;
    }

    internal static std.StringLess* GetSetCompare(std.StringMapTree* self)
    {
        // The comparator is reached at the tree's own address.
        return (std.StringLess*)self;
    }

    internal static void AllocateTempTreeNode(std.StringMapTempNodeAlloc* self)
    {
        // _Tptr is nulled before the allocation, so it holds null until AllocateTreeNodes returns
        // the new node.
        self->_Tptr = null;
        self->_Tptr = Module1.AllocateTreeNodes((std.StringMapNodeAllocator*)self->_Mypair, 1u);
    }

    internal static std.StringMapTempNodeAlloc* ConstructTempTreeNodeHolder(std.StringMapTempNodeAlloc* self, std.StringMapNodeAllocator* _Al_)
    {
        // Records the allocator and starts with no node, so destroying the holder right away frees
        // nothing.
        self->_Mypair = _Al_;
        self->_Tptr = null;
        return self;
    }

    internal static std.StringLess* GetTreeCompareFromPair(std.StringMapComparePair* self)
    {
        return (std.StringLess*)self;
    }

    internal static void CopyTreeNodePointerAlt(std.StringMapNode** _Obj, std.StringMapNode** source)
    {
        *_Obj = *source;
    }

    internal static std.StringMapNode** PassThroughTreeNodeRefSecond(std.StringMapNode** _Arg)
    {
        return _Arg;
    }

    internal static bool* PassThroughBoolPointerAlt(bool* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BasicStringLess(eka.types.WideString* self, eka.types.WideString* other)
    {
        // True when CompareWideStrings puts self before other, the same ordering TreeCompareLess
        // uses.
        return CompareWideStrings(self, other) < 0;
    }

    internal static std.StringMapTreeVal* PassThroughTreeHead(std.StringMapTreeVal* _Val)
    {
        return _Val;
    }

    internal static eka.ChangeStatusValue* ConstructDefaultChangeStatus(eka.ChangeStatusValue* self)
    {
        // The default status value is 0.
        self->_Value = 0;
        return self;
    }

    internal static std.StringMapNode** PassThroughTreeNodeRefThird(std.StringMapNode** _Arg)
    {
        return _Arg;
    }

    internal static eka.types.WideString* PassThroughBasicStringAlt(eka.types.WideString* _Arg)
    {
        return _Arg;
    }

    internal static storage.IDataStorageEvents** PassThroughDataStorageEventsRefAlt(storage.IDataStorageEvents** _Arg)
    {
        return _Arg;
    }

    internal static storage.JournalItemInfo* PassThroughJournalItem(storage.JournalItemInfo* _Arg)
    {
        return _Arg;
    }

    internal static std._Container_base0* GetNullIteratorContainer(std._Iterator_base0* self)
    {
        // Returns null whatever the iterator holds.
        return null;
    }

    internal static void DestroyExceptionPtr(std.exception_ptr* self)
    {
        // Passes the exception pointer's storage to __ExceptionPtrDestroy.
        __ExceptionPtrDestroy((void*)self);
    }
}
