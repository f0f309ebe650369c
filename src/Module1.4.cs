using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static void efi(std.hw* self, uint _Newsize, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        char* buffer;
        // A size of 8 or more in _Myres means the characters live in a separate heap buffer whose
        // pointer is stored at the start of the object. Below 8, up to 7 characters plus the
        // terminator sit inline in the object itself.
        uint oldSize = self->_Mysize;
        if (_Newsize <= oldSize)
        {
            self->_Mysize = _Newsize;
            buffer = (char*)self;
            bool isLarge = 8u <= self->_Myres;
            if (isLarge)
            {
                buffer = *(char**)self;
            }
            // Shrinking only moves the terminator and keeps the capacity. For example, size 10 cut
            // to 4 writes '\0' at index 4 and leaves the buffer allocated.
            buffer[_Newsize] = '\0';
        }
        else
        {
            // Growing appends (_Newsize - oldSize) copies of _Ch, e.g. size 3 to 5 appends two
            // characters.
            efh(self, _Newsize - oldSize, _Ch);
        }
    }

    internal static char* efj(std.nk* self)
    {
        char* buffer = (char*)self;
        bool isLarge = 8u <= self->_Myres;
        if (isLarge)
        {
            buffer = *(char**)self;
        }
        return buffer;
    }

    internal static uint efm(std.nm* allocator)
    {
        return 2147483647u;
    }

    internal static std.nm* efn(std.no* self)
    {
        return (std.nm*)self;
    }

    internal static std.nm* efo(std.hw* self)
    {
        return (std.nm*)self;
    }

    internal static uint efp(std.hw* self)
    {
        return 2147483646u;
    }

    internal static uint efq(uint _Count)
    {
        // Counts above 2147483647 would overflow when doubled to a byte count in a 32-bit uint, so
        // ckx is called first.
        if (_Count > 2147483647u)
        {
            ckx();
        }
        return _Count << 1;
    }

    internal static char* efr(std.nm* self, uint _Count)
    {
        if (_Count > 2147483647u)
        {
            ckx();
        }
        uint byteCount = _Count * 2u;
        void* memory;
        // Requests of 4096 bytes or more go through ckq instead of plain new. A zero count
        // allocates nothing and yields null.
        if (byteCount >= 4096u)
        {
            memory = ckq(byteCount);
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

    internal static char** eft(char** _Val)
    {
        return _Val;
    }

    internal static char** efu(char** _Arg)
    {
        return _Arg;
    }

    internal static void efv(char** _Obj, char** source)
    {
        *_Obj = *source;
    }

    internal static eka.detail.iw* efx(eka.detail.iw* self, void** value)
    {
        self->first = value;
        self->second = (char*)(*value);
        return self;
    }

    internal static void** efy(void** _Arg)
    {
        return _Arg;
    }

    internal static void* efz(void** value, void** newValue)
    {
        // Only 32 bits are exchanged, so the pointer values are assumed to be 32 bits wide.
        int previous = *(int*)value;
        *(int*)value = *(int*)newValue;
        return (void*)previous;
    }

    internal static void** ega(void** _Arg)
    {
        return _Arg;
    }

    internal static char* egb(char* _Ptr)
    {
        return _Ptr;
    }

    internal static char* fde(std.nk* self)
    {
        char* buffer = (char*)self;
        bool isLarge = 8u <= self->_Myres;
        if (isLarge)
        {
            buffer = *(char**)self;
        }
        return buffer;
    }

    internal static char* egc(std.hw* self)
    {
        char* buffer = (char*)self;
        bool isLarge = 8u <= self->_Myres;
        if (isLarge)
        {
            buffer = *(char**)self;
        }
        return buffer;
    }

    internal static std.nm* egd(std.nm* _Arg)
    {
        return _Arg;
    }

    internal static std.nm* egf(std.nm* _Arg)
    {
        return _Arg;
    }

    internal static std.nk* egg(std.nk* _Val)
    {
        return _Val;
    }

    internal static std.nk* egh(std.nk* _Val)
    {
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool egl(std.nk* self)
    {
        return 8u <= self->_Myres;
    }

    internal static std.nm* fdf(std.no* self)
    {
        return (std.nm*)self;
    }

    internal static std.nm* fdg(std.hw* self)
    {
        return (std.nm*)self;
    }

    internal static void egm(char** _Obj)
    {
    }

    internal static std.nm* egq(std.nm* self)
    {
        return self;
    }

    internal static std.nk._Bxty* egr(std.nk._Bxty* self)
    {
        return self;
    }

    internal static void egu(std.nk._Bxty* self)
    {
    }

    internal static void egv(std.nk* self)
    {
    }

    internal static void egw(std.no* self)
    {
    }

    internal static void efe(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    internal static void egx(std.hw* self)
    {
        self->_Mysize = 0;
        // The reset leaves the string empty in inline mode: capacity 7 is below the 8 threshold,
        // so the first wide char of the object is the terminator.
        self->_Myres = 7u;
        *(ushort*)self = 0;
    }

    internal static eka.DirectServiceStrategy* egy(eka.DirectServiceStrategy* self, eka.IServiceLocator* pLocator)
    {
        Module1.eie((eka.et*)self, pLocator);
        return self;
    }

    internal static eka.IServiceLocator* egz(eka.DirectServiceStrategy* self)
    {
        return self->serviceLocator;
    }

    internal static eka.windows.CriticalSection* ehc(eka.windows.CriticalSection* self)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return self;
    }

    internal static void ehd(eka.windows.CriticalSection* self)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static void ehe(eka.windows.CriticalSection* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static eka.CriticalSection* ehf(eka.CriticalSection* self)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return self;
    }

    internal static void ehg(eka.CriticalSection* self)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static void ehh(eka.CriticalSection* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static storage.IDataStorageFactory* ehl(storage.IDataStorageFactory* self)
    {
        return self;
    }

    internal static uint ehp(eka.aci* self)
    {
        return 0u;
    }

    internal static uint ehq(eka.aci* self)
    {
        return 0u;
    }

    internal static eka.ach* ehr(eka.acj* self)
    {
        return self->Ptr;
    }

    internal static void eht(eka.ack* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self->mxLock);
    }

    internal static eka.ack* ehu(eka.ack* self, eka.CriticalSection* mxLock)
    {
        // The lock is recorded before it is entered, so eht leaves the same critical section this
        // guard entered.
        self->mxLock = mxLock;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)mxLock);
        return self;
    }

    internal static eka.hd* ehv(eka.hd* self, eka.IServiceLocator* sl)
    {
        Module1.eie((eka.et*)self, sl);
        return self;
    }

    internal static eka.IServiceLocator* ehw(eka.et* self)
    {
        return self->_serviceLocator;
    }

    internal static void ehx(eka.ach* self)
    {
    }

    internal static eka.ach* eia(eka.acj* self)
    {
        return self->Ptr;
    }

    internal static void eib(eka.CriticalSection* sync)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)sync);
    }

    internal static void eic(eka.CriticalSection* sync)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)sync);
    }

    internal static eka.ach* eii(eka.ach* @object)
    {
        return @object;
    }

    internal static eka.ach* eik(std.ax tag, eka.ach* @object, eka.mpl_v2.acf policy)
    {
        return @object;
    }

    internal static eka.vector_detail.inserter_default_1_t* eio(eka.vector_detail.inserter_default_1_t* self)
    {
        return self;
    }

    internal static storage.IDataStorageSubscription* eir(storage.IDataStorageSubscription* self)
    {
        return self;
    }

    internal static void eit(std.adc* self)
    {
        Module1.bwz((eka.types.ej*)self);
    }

    internal static storage.IDataStorage** eiy(eka.ade* self)
    {
        return (storage.IDataStorage**)self;
    }

    internal static storage.IDataStorage* eiz(eka.ade* self)
    {
        return self->_storage;
    }

    internal static eka.ade* ejb(eka.ade* self)
    {
        self->_storage = null;
        return self;
    }

    internal static storage.IDataStorageFactory* ejc(eka.adf* self)
    {
        return self->_ptr;
    }

    internal static std.acx* eje(std.acx* self)
    {
        Module1.ekc((std.acy*)self);
        return self;
    }

    internal static std.jd* ejf(std.acx* self)
    {
        // A node's stored value starts 16 bytes into the node, after the link fields.
        return (std.jd*)((byte*)self->_Ptr + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ejg(std.adg* self, std.adg* _Right)
    {
        return self->_Ptr != _Right->_Ptr;
    }

    internal static std.adg* ejh(std.adg* self)
    {
        Module1.ekc((std.acy*)self);
        return self;
    }

    internal static std.jd* eji(std.adg* self)
    {
        return (std.jd*)((byte*)self->_Ptr + 16);
    }

    internal static std.he* ejj(std.he* self)
    {
        self->_First = null;
        self->_Size = 0u;
        // The head field is cleared before the sentinel is allocated, so the object never holds a
        // stale head pointer if allocation fails.
        self->_First = Module1.ele((std.hj*)self);
        return self;
    }

    internal static std.acx* ejk(std.hh* self, std.acx* result)
    {
        result->_Ptr = self->_Myhead;
        return result;
    }

    internal static storage.JournalItemInfo* ejm(eka.types.adh* self, uint n)
    {
        // The n-th journal item lies n * 36 bytes from _Data, e.g. n = 2 is at byte 72.
        return (storage.JournalItemInfo*)((byte*)self->_Data + n * 36u);
    }

    internal static eka.adi* ejq(eka.adi* self, storage.ChangeStatus.Type value)
    {
        self->_Value = (int)value;
        return self;
    }

    internal static std.acx* ejr(std.acx* self, std.iy* node, std.hi* list)
    {
        self->_Ptr = node;
        return self;
    }

    internal static std.adg* ejt(std.adg* self, std.iy* node, std.hi* list)
    {
        self->_Ptr = node;
        return self;
    }

    internal static std.jd* ejv(std.jd* _Val)
    {
        return _Val;
    }

    internal static std.jd* ejw(std.jd* _Val)
    {
        return _Val;
    }

    internal static storage.IDataStorageFactory* ejx(eka.adf* self)
    {
        return self->_ptr;
    }

    internal static std.jd* ejy(std.acx* self)
    {
        return (std.jd*)((byte*)self->_Ptr + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ejz(std.adg* self, std.adg* _Right)
    {
        return self->_Ptr == _Right->_Ptr;
    }

    internal static std.jd* ekb(std.adg* self)
    {
        return (std.jd*)((byte*)self->_Ptr + 16);
    }

    internal static std.acy* ekd(std.acy* self, std.iy* _Pnode, std.hi* _Plist)
    {
        self->_Ptr = _Pnode;
        return self;
    }

    internal static std.hh* eke(std.hh* self, std.adn* _Parg)
    {
        self->_Myhead = null;
        self->_Mysize = 0u;
        self->_Myhead = Module1.ele((std.hj*)self);
        return self;
    }

    internal static void ekf(eka.types.adj* self)
    {
        uint first = self->First;
        if (first != 0u)
        {
            // The element count freed is derived from the capacity end, not the size, e.g. (pos -
            // First) = 360 bytes gives 10 slots.
            Module1.eyq((eka.abi_v1_allocator*)((byte*)self + 12), first, ((uint)self->pos - first) / 36u);
        }
    }

    internal static void ekh(eka.types.adh* self)
    {
        // Every element between _Data and Last is destroyed, then Last is reset to _Data. The
        // block and its capacity are kept.
        storage.JournalItemInfo* current;
        storage.JournalItemInfo* end = self->Last;
        current = self->_Data;
        if (current != end)
        {
            do
            {
                Module1.bwz((eka.types.ej*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
        self->Last = self->_Data;
    }

    internal static void eki(eka.types.adh* self)
    {
    }

    internal static eka.types.ado* ekj(eka.types.adh* self)
    {
        return (eka.types.ado*)self;
    }

    internal static void ekl(std.hh* self)
    {
        self->_Myhead = Module1.ele((std.hj*)self);
    }

    internal static void ekm(eka.types.adj* self)
    {
        self->First = 0u;
        self->Last = 0u;
        self->pos = 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ekn(eka.types.adj* self)
    {
        return 0u != self->First;
    }

    internal static eka.types.adk* eko(eka.types.adk* self, eka.abi_v1_allocator* source)
    {
        eka.abi_v1_allocator* allocatorSlot = (eka.abi_v1_allocator*)((byte*)self + 12);
        cmc((eka.fe*)allocatorSlot, (eka.fe*)source);
        return self;
    }

    internal static uint ekp(eka.types.ado* self)
    {
        // This gives capacity in elements: the full block length divided by the 36-byte item size.
        return (uint)(((byte*)self->_ContainerLast - (byte*)self->_InteriorFirst) / 36);
    }

    internal static void ekq(eka.types.ado* self, storage.JournalItemInfo* storage, uint n)
    {
        self->_InteriorFirst = storage;
        self->_InteriorLast = storage;
        self->_ContainerLast = (global::storage.JournalItemInfo*)((byte*)storage + n * 36u);
    }

    internal static void ekr(eka.types.ado* self, storage.JournalItemInfo* storage, uint size, uint capacity)
    {
        self->_InteriorFirst = storage;
        // size must not exceed capacity, otherwise the used end would lie past the block end.
        self->_InteriorLast = (global::storage.JournalItemInfo*)((byte*)storage + size * 36u);
        self->_ContainerLast = (global::storage.JournalItemInfo*)((byte*)storage + capacity * 36u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eks(eka.types.ej* self, eka.types.ej* other)
    {
        return dyo(self, other) == 0;
    }

    internal static eka.adf* ekx(eka.adf* self, eka.adf* p)
    {
        // The source is read before it is cleared. This keeps moving an object onto itself from
        // losing the pointer.
        storage.IDataStorageFactory* factory = p->_ptr;
        p->_ptr = null;
        self->_ptr = factory;
        return self;
    }

    internal static void ela(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        // Unlike enf, this destroys forward, from begin up to end.
        storage.JournalItemInfo* current = begin;
        if (begin != end)
        {
            do
            {
                bwz((eka.types.ej*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
    }

    internal static void elb(eka.types.adh* self, eka.vector_detail.inserter_default_1_t* inserter, uint n)
    {
        // 119304647 is the largest count whose byte size fits in a uint: 119304647 * 36 =
        // 4294967292. Larger counts skip the fast path and go to eme.
        if (n <= 119304647u)
        {
            storage.JournalItemInfo* position = self->Last;
            uint byteCount = n * 36u;
            // pos marks the end of capacity, so pos - Last is the spare room in bytes. For
            // example, 3 items of 36 bytes need 108 spare bytes.
            bool fits = (uint)((byte*)self->pos - (byte*)position) >= byteCount;
            if (fits)
            {
                if (n != 0u)
                {
                    // The new slots are filled in place by eog before Last moves. That way Last
                    // never covers an unfilled slot.
                    eog(position, (storage.JournalItemInfo*)((byte*)position + byteCount));
                }
                self->Last = (storage.JournalItemInfo*)((byte*)self->Last + byteCount);
                return;
            }
        }
        eme(self, inserter, n);
    }

    internal static std.jd* elc(std.jd* _Val)
    {
        return _Val;
    }

    internal static std.adp* eld(std.adp* self, std._One_then_variadic_args_t tag, std.adn* _Val1, std._Zero_then_variadic_args_t* rest)
    {
        std._Zero_then_variadic_args_t restTag = *rest;
        self->_First = null;
        self->_Size = 0u;
        return self;
    }

    internal static std.iy* ele(std.hj* _Al)
    {
        // This builds the sentinel head of an empty tree. Parent, left and right all point back to
        // the head, and the two flag bytes at offsets 12 and 13 are set to 1.
        std.iy* head = elk(_Al, 1u);
        head->_Parent = head;
        head->_Left = head;
        head->_Right = head;
        *(sbyte*)((byte*)head + 12) = 1;
        *(sbyte*)((byte*)head + 13) = 1;
        return head;
    }

    internal static storage.IDataStorageFactory* elf(eka.adf* self)
    {
        // Ownership passes to the caller, and this object no longer refers to the factory.
        storage.IDataStorageFactory* factory = self->_ptr;
        self->_ptr = null;
        return factory;
    }

    internal static storage.IDataStorageFactory** elg(eka.adf* self)
    {
        return (storage.IDataStorageFactory**)self;
    }

    internal static eka.adf* elh(eka.adf* self)
    {
        self->_ptr = null;
        return self;
    }

    internal static std.adq* eli(std.acx* self, std.adq* result)
    {
        result->_Ptr = (std.iy*)self->_Ptr;
        return result;
    }

    internal static std.iy* elk(std.hj* self, uint _Count)
    {
        // The limit is chosen so the byte count cannot wrap: 82595524 * 52 = 4294967248, which
        // still fits in a uint.
        if (_Count > 82595524u)
        {
            ckx();
        }
        // Each tree node is 52 bytes. This matches the 52 passed to delete when a node is
        // released.
        uint byteCount = _Count * 52u;
        void* memory;
        if (byteCount >= 4096u)
        {
            memory = ckq(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (std.iy*)memory;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ell(eka.types.adh* self, uint n)
    {
        if (n > 119304647u)
        {
            return false;
        }
        // This is the same fit test elb uses for its fast path, with the same overflow cap.
        return (uint)((byte*)self->pos - (byte*)self->Last) >= n * 36u;
    }

    internal static std.adq* elm(std.adq* self, std.iy* node, std.hi* list)
    {
        self->_Ptr = node;
        return self;
    }

    internal static storage.IDataStorageFactory* eln(storage.IDataStorageFactory** val, storage.IDataStorageFactory* newVal)
    {
        storage.IDataStorageFactory* previous = *val;
        *val = newVal;
        return previous;
    }

    internal static void elo(std.hi* self, std.iy* _Ptr)
    {
    }

    internal static uint elq(eka.types.adh* self)
    {
        return 119304647u;
    }

    internal static eka.types.ado* fdi(eka.types.adh* self)
    {
        return (eka.types.ado*)self;
    }

    internal static int elu(eka.types.ej* self, eka.types.ej* other)
    {
        return dyo(self, other);
    }

    internal static std.hl* elv(std.hl* self, std._Zero_then_variadic_args_t tag)
    {
        self->_First = null;
        self->_Size = 0u;
        return self;
    }

    internal static eka.types.ej* elw(eka.types.ej* _Arg)
    {
        return _Arg;
    }

    internal static storage.IDataStorageEvents** elx(storage.IDataStorageEvents** _Arg)
    {
        return _Arg;
    }

    internal static std.adc* elz(std.adc* _Arg)
    {
        return _Arg;
    }

    internal static eka.adf* ekx(eka.adf* self, eka.attach_ref_t tag, storage.IDataStorageFactory* p)
    {
        self->_ptr = p;
        return self;
    }

    internal static void emc(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        storage.JournalItemInfo* current = begin;
        if (begin != end)
        {
            do
            {
                bwz((eka.types.ej*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
    }

    internal static void emd(eka.vector_detail.inserter_default_1_t* self, storage.JournalItemInfo* ptr, uint n)
    {
        if (n != 0u)
        {
            eog(ptr, (storage.JournalItemInfo*)((byte*)ptr + n * 36u));
        }
    }

    internal static std.adn* emf(std.adn* _Arg)
    {
        return _Arg;
    }

    internal static std._Zero_then_variadic_args_t* emg(std._Zero_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    internal static void emh(std.iy** _Obj, std.iy** source)
    {
        *_Obj = *source;
    }

    internal static uint emi(uint _Count)
    {
        if (_Count > 82595524u)
        {
            ckx();
        }
        return _Count * 52u;
    }

    internal static void emj(sbyte* _Left, sbyte* _Right)
    {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static void emk(eka.adr* self)
    {
        self->Ptr = null;
    }

    internal static void eml(eka.adr* self)
    {
        storage.JournalItemInfo* first = self->Ptr;
        if (first != null)
        {
            storage.JournalItemInfo* current = self->End;
            if (current != first)
            {
                do
                {
                    // Elements are destroyed from the end back to Ptr, the reverse of construction
                    // order. When Ptr is null, nothing is destroyed.
                    current = (storage.JournalItemInfo*)((byte*)current - 36);
                    Module1.bwz((eka.types.ej*)current);
                }
                while (current != first);
            }
        }
    }

    internal static eka.adr* emm(eka.adr* self, storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        self->Ptr = begin;
        self->End = end;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool emn(eka.ads* self)
    {
        return 0 != self->p_0;
    }

    internal static void emo(eka.ads* self)
    {
        uint first = (uint)self->p_0;
        if (first != 0u)
        {
            // p_1 holds the end of the whole allocated block, so the count passed back is the
            // allocated count n from emp.
            eyq((eka.abi_v1_allocator*)self->a_1, first, ((uint)self->p_1 - first) / 36u);
        }
    }

    internal static eka.ads* emp(eka.ads* self, eka.abi_v1_allocator* allocator, uint n)
    {
        // p_0, p_1 and a_1 store pointers as int, so the pointer values are assumed to fit in 32
        // bits.
        storage.JournalItemInfo* block = eyr(allocator, n);
        self->p_0 = (int)block;
        self->p_1 = (int)((byte*)block + n * 36u);
        self->a_1 = (int)allocator;
        return self;
    }

    internal static std.hi* emq(std.hi* self)
    {
        self->_First = null;
        self->_Size = 0u;
        return self;
    }

    internal static std.hj* emr(std.hj* self)
    {
        return self;
    }

    internal static uint emt(eka.types.adh* self)
    {
        // This gives size in elements: (Last - _Data) / 36, so 108 bytes means 3 items.
        return (uint)(((byte*)self->Last - (byte*)self->_Data) / 36);
    }

    internal static int emu(eka.du tag, eka.types.ej* self, eka.types.ej* other)
    {
        return dyo(self, other);
    }

    internal static storage.IDataStorageFactory* emw(storage.IDataStorageFactory* @object)
    {
        return @object;
    }

    internal static void emx(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        storage.JournalItemInfo* current = begin;
        if (begin != end)
        {
            do
            {
                bwz((eka.types.ej*)current);
                current = (storage.JournalItemInfo*)((byte*)current + 36);
            }
            while (current != end);
        }
    }

    internal static void emy(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        eog(begin, end);
    }

    internal static storage.JournalItemInfo* emz(storage.JournalItemInfo* begin, storage.JournalItemInfo* end, storage.JournalItemInfo* @out)
    {
        return eoh(begin, end, @out);
    }

    internal static void ena(storage.JournalItemInfo** _Left, storage.JournalItemInfo** _Right)
    {
        storage.JournalItemInfo* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static std.iy** enb(std.iy** _Val)
    {
        return _Val;
    }

    internal static std.iy** enc(std.iy** _Arg)
    {
        return _Arg;
    }

    internal static sbyte* ene(sbyte* _Arg)
    {
        return _Arg;
    }

    internal static void enf(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        // This destroys in reverse order, from end down to begin, and an empty range does nothing.
        storage.JournalItemInfo* current = end;
        if (end != begin)
        {
            do
            {
                current = (storage.JournalItemInfo*)((byte*)current - 36);
                bwz((eka.types.ej*)current);
            }
            while (current != begin);
        }
    }

    internal static int dyl(eka.types.ej* self, eka.types.ej* other)
    {
        return dyo(self, other);
    }

    internal static eka.ed* eng(eka.types.ej* self, eka.ed* result)
    {
        result->First = self->Offset;
        result->Second = self->Size;
        return result;
    }

    internal static storage.IDataStorageFactory* enj(std.ax tag, storage.IDataStorageFactory* @object, eka.mpl_v2.acz policy)
    {
        return @object;
    }

    internal static void enk(storage.JournalItemInfo* p)
    {
        bwz((eka.types.ej*)p);
    }

    internal static void enl(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        eog(begin, end);
    }

    internal static storage.JournalItemInfo* enm(storage.JournalItemInfo* begin, storage.JournalItemInfo* end, storage.JournalItemInfo* @out)
    {
        return eoh(begin, end, @out);
    }

    internal static storage.JournalItemInfo** enn(storage.JournalItemInfo** _Arg)
    {
        return _Arg;
    }

    internal static void eno(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        storage.JournalItemInfo* current = end;
        if (end != begin)
        {
            do
            {
                current = (storage.JournalItemInfo*)((byte*)current - 36);
                bwz((eka.types.ej*)current);
            }
            while (current != begin);
        }
    }

    internal static void* enp(storage.JournalItemInfo* self, uint flags)
    {
        bwz((eka.types.ej*)self);
        // Bit 1 of flags selects whether the 36-byte storage is also freed after destruction.
        // Without it, only the element is destroyed.
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 36u);
        }
        return (void*)self;
    }

    internal static void enq(storage.JournalItemInfo* self)
    {
        bwz((eka.types.ej*)self);
    }

    internal static std.iy* ens(std.adw* self)
    {
        std.iy* node = self->_Tptr;
        self->_Tptr = null;
        return node;
    }

    internal static void enu(std.hh* self)
    {
        // When the element count has already reached the maximum of 82595524, eip is called before
        // another node can be added.
        if (82595524 == self->_Mysize)
        {
            Module1.eip();
        }
    }

    internal static void env(std.adx* self)
    {
        enw((std.adw*)self);
    }

    internal static void enw(std.adw* self)
    {
        std.iy* node = self->_Tptr;
        // This frees a node that is still held here and was never handed to a tree. ens clears
        // _Tptr, so a released node is not freed twice.
        if (node != null)
        {
            delete((void*)node, 52u);
        }
    }

    internal static uint enx(std.hh* self)
    {
        return 82595524u;
    }

    internal static std.hj* fan(std.hh* self)
    {
        return (std.hj*)self;
    }

    internal static uint eny(std.hj* allocator)
    {
        return 82595524u;
    }

    internal static std.hj* fap(std.hl* self)
    {
        return (std.hj*)self;
    }

    internal static eka.types.ej* eob(std.jd* _Val)
    {
        return (eka.types.ej*)_Val;
    }

    internal static std.adu* eod(std.adu* self, std.iy** _Val1, bool* _Val2)
    {
        self->_Ptr = *_Val1;
        self->_Val = *_Val2;
        return self;
    }

    internal static std.acx* eoe(std.acx* _Arg)
    {
        return _Arg;
    }

    internal static bool* eof(bool* _Arg)
    {
        return _Arg;
    }

    internal static void eoi(storage.JournalItemInfo* begin, storage.JournalItemInfo* end)
    {
        storage.JournalItemInfo* current = end;
        if (end != begin)
        {
            do
            {
                current = (storage.JournalItemInfo*)((byte*)current - 36);
                bwz((eka.types.ej*)current);
            }
            while (current != begin);
        }
    }

    internal static std.iy* eoj(std.iy** _Val, void** _New_val)
    {
        std.iy* previous = *_Val;
        *_Val = (std.iy*)(*_New_val);
        return previous;
    }

    internal static void eol(eka.memory_detail.aea* self)
    {
        self->_Owns = 0;
    }

    internal static eka.memory_detail.aea* eom(eka.memory_detail.aea* self, storage.JournalItemInfo** begin, storage.JournalItemInfo** end)
    {
        self->_Begin = begin;
        self->_End = end;
        // _Owns is set here and cleared by eol. Clearing it marks that the range no longer needs
        // cleanup by this object.
        self->_Owns = 1;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eoo(std.adn* self, eka.types.ej* _Left, eka.types.ej* _Right)
    {
        // This is a strict less-than ordering from dyo's three-way result, as used for tree keys.
        return dyo(_Left, _Right) < 0;
    }

    internal static std.hi* fam(std.hh* self)
    {
        return (std.hi*)self;
    }

    internal static std.adn* eop(std.hh* self)
    {
        return (std.adn*)self;
    }

    internal static void eoq(std.adw* self)
    {
        self->_Tptr = null;
        self->_Tptr = Module1.elk((std.hj*)self->_Mypair, 1u);
    }

    internal static std.adw* eor(std.adw* self, std.hj* _Al_)
    {
        self->_Mypair = _Al_;
        self->_Tptr = null;
        return self;
    }

    internal static std.adn* eos(std.adp* self)
    {
        return (std.adn*)self;
    }

    internal static void eou(std.iy** _Obj, std.iy** source)
    {
        *_Obj = *source;
    }

    internal static std.iy** eov(std.iy** _Arg)
    {
        return _Arg;
    }

    internal static bool* eow(bool* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eoz(eka.types.ej* self, eka.types.ej* other)
    {
        return dyo(self, other) < 0;
    }

    internal static std.hi* epa(std.hi* _Val)
    {
        return _Val;
    }

    internal static eka.adi* epc(eka.adi* self)
    {
        self->_Value = 0;
        return self;
    }

    internal static std.iy** epe(std.iy** _Arg)
    {
        return _Arg;
    }

    internal static eka.types.ej* epg(eka.types.ej* _Arg)
    {
        return _Arg;
    }

    internal static storage.IDataStorageEvents** eph(storage.IDataStorageEvents** _Arg)
    {
        return _Arg;
    }

    internal static storage.JournalItemInfo* epj(storage.JournalItemInfo* _Arg)
    {
        return _Arg;
    }

    internal static std._Container_base0* epk(std._Iterator_base0* self)
    {
        return null;
    }

    internal static void epl(std.exception_ptr* self)
    {
        __ExceptionPtrDestroy((void*)self);
    }
}
