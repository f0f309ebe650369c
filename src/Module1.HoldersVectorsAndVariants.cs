/*
 * Provides native-layout helpers for the antiphishing interop code. They cover null-argument
 * guards, owning pointer slots for several interfaces (init, detach, exchange, address-of), vector
 * blocks and iterators for 1-byte and 8-byte elements, teardown of records that hold NarrowString
 * fields, and typed accessors into a variant payload at offset 8. Every structure is reached
 * through raw pointers at fixed offsets, and pointer slots are cleared by writing a 4-byte int, so
 * each helper depends on its callers using the same layout. Ownership moves between slots by
 * nulling the source. Both allocation helpers send requests of 4096 bytes or more to
 * AllocateLargeBlock and smaller non-zero ones to @new.
 */
using System;

internal partial class Module1 {
	/// <summary>
	/// Throws ArgumentException, with text built from the null-terminated ANSI message, when
	/// condition is null. The (object) cast makes this a reference comparison, so any equality
	/// operator defined on MailData is not used.
	/// </summary>
	internal static unsafe void ThrowIfMailDataNull(Enterprise.Antiphishing.Interfaces.MailData condition, sbyte* message) {
		if((object)condition == null) throw new ArgumentException(new System.String(message));
	}


	/// <summary>
	/// Same guard for KSN settings: a reference null check that throws ArgumentException built from
	/// message. A non-null object passes however its fields are set.
	/// </summary>
	internal static unsafe void ThrowIfAntiphishingKsnSettingsNull(Enterprise.Antiphishing.Interfaces.AntiphishingKsnSettings condition, sbyte* message) {
		if((object)condition == null) throw new ArgumentException(new System.String(message));
	}


	/// <summary>
	/// Move-constructs a session slot. The pointer is read out of p, p is set to null, and the
	/// pointer is stored in self, so only self holds it afterwards. No reference count changes. If
	/// self and p are the same slot it still ends up holding the original pointer, because the read
	/// happens before the null write.
	/// </summary>
	internal static unsafe eka.MailSessionPtr* MailSessionPtrInit(eka.MailSessionPtr* self, eka.MailSessionPtr* p) {
		anti_phishing_facade.IMailSessionLegacy* t = null;
		anti_phishing_facade.IMailSessionLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionLegacy**)p;
		*(anti_phishing_facade.IMailSessionLegacy**)p = (anti_phishing_facade.IMailSessionLegacy*)null;
		t = (anti_phishing_facade.IMailSessionLegacy*)old;
		*(anti_phishing_facade.IMailSessionLegacy**)self = (anti_phishing_facade.IMailSessionLegacy*)t;
		return self;
	}

	/// <summary>
	/// Zeroes the three 4-byte words at offsets 0, 4 and 8, leaving an empty vector with no block.
	/// The tag and allocator arguments are never read.
	/// </summary>
	internal static unsafe std.EightByteVectorPair* EightByteVectorPairInit(std.EightByteVectorPair* self, std._One_then_variadic_args_t tag, std.EightByteAllocator* _Val1) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	/// <summary>
	/// Returns _Arg unchanged.
	/// </summary>
	internal static unsafe eka.types.gj* cuo(eka.types.gj* _Arg) {
		return _Arg;
	}
	
	/// <summary>
	/// Tears down only the NarrowString at offset 16. The object's storage is not freed;
	/// DeleteHeuristicVerdictInfo does that when asked.
	/// </summary>
	internal static unsafe void DestroyHeuristicVerdictInfo(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* p) {
		DestroyNarrowString((eka.types.NarrowString*)((nint)p + 16));
	}
	
	/// <summary>
	/// Walks [begin, end) in 36-byte steps and destroys the NarrowString at the start of each
	/// record, without freeing any memory. The begin != end test guards the do-while, so an empty
	/// range does nothing. The distance must be a multiple of 36, or current never equals end.
	/// Example: begin 1000 and end 1072 destroy the strings at 1000 and 1036.
	/// </summary>
	internal static unsafe void DestroyDetectedPhishingUrlRange(anti_phishing_facade.DetectedPhishingUrlInfo* begin, anti_phishing_facade.DetectedPhishingUrlInfo* end) {
		anti_phishing_facade.DetectedPhishingUrlInfo* current = default(anti_phishing_facade.DetectedPhishingUrlInfo*);
		current = begin;
		if((nint)begin != (nint)end) {
		do {
			DestroyNarrowString((eka.types.NarrowString*)current);
			current = (anti_phishing_facade.DetectedPhishingUrlInfo*)((nint)current + 36);
		} while((nint)current != (nint)end);
		}
	}

	internal static unsafe sbyte* CopyNarrowChars(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}

	/// <summary>
	/// Frees the block whose address is the guard's first word. A zero address is skipped, so a
	/// guard whose pointer was cleared releases nothing.
	/// </summary>
	internal static unsafe void ReleaseGuardedVectorBlock(std.VectorTidyGuard* self) {
		uint _Ptr;
		_Ptr = (uint)(*(int*)self);
		if (_Ptr != 0u) {
			ReleaseVectorBlockAtAddress(_Ptr);
		}
	}
	
	/// <summary>
	/// Bounds-checked index: a position at or past size (last - first) calls ThrowVectorSubscriptOutOfRange, which is relied
	/// on not to return. On an empty vector every position fails.
	/// </summary>
	internal static unsafe sbyte* CharVectorAt(std.CharVector* self, uint _Pos) {
		sbyte* _Ptr = default(sbyte*);
		_Ptr = *(sbyte**)self;
		// Size is last (offset 4) minus first. The unsigned comparison means any position at or
		// beyond size fails. Example: first 100 and last 103 accept position 2 and return 102;
		// position 3 throws.
		if ((uint)(*(int*)((nint)self + 4)-(nint)_Ptr) <= _Pos) {
			ThrowVectorSubscriptOutOfRange();
		}
		return (sbyte*)_Ptr+_Pos;
	}
	
	/// <summary>
	/// Byte count last - first, which equals the element count for 1-byte elements. An unallocated
	/// vector has both pointers null and gives 0.
	/// </summary>
	internal static unsafe uint CharVectorSize(std.CharVector* self) {
		return (uint)((int)*(sbyte**)((nint)self + 4)-(nint)(*(sbyte**)self));
	}
	
	/// <summary>
	/// Copies the last pointer (offset 4, one past the final element) into result and returns
	/// result. The iterator therefore lives in storage the caller owns.
	/// </summary>
	internal static unsafe std.CharVectorIterator* CharVectorEnd(std.CharVector* self, std.CharVectorIterator* result) {
		*(sbyte**)result = *(sbyte**)((nint)self + 4);
		return result;
	}
	
	/// <summary>
	/// Copies the first pointer (offset 0) into result. On an empty vector this equals what
	/// CharVectorEnd yields.
	/// </summary>
	internal static unsafe std.CharVectorIterator* CharVectorBegin(std.CharVector* self, std.CharVectorIterator* result) {
		*(sbyte**)result = *(sbyte**)self;
		return result;
	}
	
	/// <summary>
	/// Passes the vector record's own address, not its first-element pointer, to
	/// ReleaseVectorBlock.
	/// </summary>
	internal static unsafe void CharVectorReleaseBlock(std.CharVector* self) {
		ReleaseVectorBlock((sbyte*)self);
	}

	/// <summary>
	/// Reads the held pointer without moving ownership; the slot still owns it afterwards.
	/// </summary>
	internal static unsafe eka.IStructMetaInfoRegistry* StructMetaInfoRegistryPtrGet(eka.StructMetaInfoRegistryPtr* self) {
		eka.IStructMetaInfoRegistry* t = null;
		t = *(eka.IStructMetaInfoRegistry**)self;
		return t;
	}

	/// <summary>
	/// Reads the held service manager pointer; the slot keeps ownership.
	/// </summary>
	internal static unsafe app_core.facade.IServiceManager* FacadeServiceManagerPtrGet(eka.FacadeServiceManagerPtr* self) {
		app_core.facade.IServiceManager* t = null;
		t = *(app_core.facade.IServiceManager**)self;
		return t;
	}
	
	/// <summary>
	/// Zeroes the three pointer words so the triple starts empty.
	/// </summary>
	internal static unsafe std.VectorPointerTriple* InitEmptyVectorValue(std.VectorPointerTriple* self) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	/// <summary>
	/// Counts above EightByteVectorMaxSize's 536870911 go to ThrowEightByteVectorTooLong before any allocation is tried.
	/// </summary>
	internal static unsafe void EightByteVectorAllocateBlockChecked(std.EightByteVector* self, uint _Newcapacity) {
		// 536870911 is the largest count whose 8-byte size fits in a uint: 536870911 * 8 =
		// 4294967288, while 536870912 * 8 would wrap to 0.
		if (_Newcapacity > 536870911u) {
			ThrowEightByteVectorTooLong();
		}
		EightByteVectorAllocateBlock(self, _Newcapacity);
	}
	
	/// <summary>
	/// The allocator sits at offset 0 of the vector, so the vector address is passed as the
	/// allocator. Returns whatever ZeroEightByteElements returns for _Count elements starting at
	/// _Dest.
	/// </summary>
	internal static unsafe eka.wh* EightByteVectorZeroFill(std.EightByteVector* self, eka.wh* _Dest, uint _Count, std._Value_init_tag tag) {
		return ZeroEightByteElements(_Dest, _Count, (std.EightByteAllocator*)self);
	}

	/// <summary>
	/// Gives up ownership without releasing anything. The slot becomes null, and the caller
	/// receives the pointer and takes over its lifetime.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionLegacy* MailSessionPtrDetach(eka.MailSessionPtr* self) {
		anti_phishing_facade.IMailSessionLegacy* t = null;
		anti_phishing_facade.IMailSessionLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionLegacy**)self;
		*(anti_phishing_facade.IMailSessionLegacy**)self = (anti_phishing_facade.IMailSessionLegacy*)null;
		t = (anti_phishing_facade.IMailSessionLegacy*)old;
		return t;
	}
	
	/// <summary>
	/// Returns the slot itself as a pointer to a pointer, so a callee can write a new pointer
	/// straight into it. Nothing already held there is cleared first.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy** MailSessionFactoryPtrAddressOf(eka.MailSessionFactoryPtr* self) {
		return (anti_phishing_facade.IMailSessionFactoryLegacy**)self;
	}
	
	/// <summary>
	/// Stores a null pointer so the slot starts empty.
	/// </summary>
	internal static unsafe eka.MailSessionFactoryPtr* MailSessionFactoryPtrInitNull(eka.MailSessionFactoryPtr* self) {
		*(int*)self = default(int);
		return self;
	}

	/// <summary>
	/// Gives up the tracer pointer: the slot is set to null and the old value goes to the caller,
	/// who now owns it.
	/// </summary>
	internal static unsafe eka.ITracer* TracerPtrDetach(eka.TracerPtr* self) {
		eka.ITracer* t = null;
		eka.ITracer* old = null;
		old = *(eka.ITracer**)self;
		*(eka.ITracer**)self = (eka.ITracer*)null;
		t = (eka.ITracer*)old;
		return t;
	}

	/// <summary>
	/// Reads the stored pointer without changing the holder.
	/// </summary>
	internal static unsafe void* GetHeldVoidPointer(eka.VoidPointer* self) {
		void* t = null;
		t = *(void**)self;
		return t;
	}

	/// <summary>
	/// Returns the address of the allocator slot at offset 8, not its contents, so the caller works
	/// on it in place.
	/// </summary>
	internal static unsafe eka.AllocatorSlot* GetSerObjAllocator(eka.SerObjHolder* self) {
		return (eka.AllocatorSlot*)((nint)self + 8);
	}

	/// <summary>
	/// Reads the descriptor pointer stored at offset 4.
	/// </summary>
	internal static unsafe eka.SerObjDescriptor* GetSerObjDescriptor(eka.SerObjHolder* self) {
		eka.SerObjDescriptor* t = null;
		t = *(eka.SerObjDescriptor**)((nint)self + 4);
		return t;
	}
	
	/// <summary>
	/// Stores only the element pointer. The container argument is ignored, so the iterator has no
	/// link back to its vector and no validity checks.
	/// </summary>
	internal static unsafe std.CharVectorIterator* CharVectorIteratorInit(std.CharVectorIterator* self, sbyte* ptr, std._Container_base0* container) {
		*(sbyte**)self = ptr;
		return self;
	}
	
	/// <summary>
	/// Stores only _Parg. The vector argument is not recorded.
	/// </summary>
	internal static unsafe std.CharVectorConstIterator* CharVectorConstIteratorInit(std.CharVectorConstIterator* self, sbyte* _Parg, std._Container_base0* _Pvector) {
		*(sbyte**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Same read as StructMetaInfoRegistryPtrGet; ownership stays with the slot.
	/// </summary>
	internal static unsafe eka.IStructMetaInfoRegistry* StructMetaInfoRegistryPtrArrow(eka.StructMetaInfoRegistryPtr* self) {
		eka.IStructMetaInfoRegistry* t = null;
		t = *(eka.IStructMetaInfoRegistry**)self;
		return t;
	}

	/// <summary>
	/// Same read as FacadeServiceManagerPtrGet; ownership stays with the slot.
	/// </summary>
	internal static unsafe app_core.facade.IServiceManager* FacadeServiceManagerPtrArrow(eka.FacadeServiceManagerPtr* self) {
		app_core.facade.IServiceManager* t = null;
		t = *(app_core.facade.IServiceManager**)self;
		return t;
	}
	
	/// <summary>
	/// Sets first and last to the new block and end to first + capacity * 8, giving an empty vector
	/// with room for _Newcapacity elements. The three words are overwritten without releasing any
	/// earlier block. Example: capacity 3 allocated at 5000 gives first = last = 5000 and end =
	/// 5024. With capacity 0 all three pointers are null.
	/// </summary>
	internal static unsafe void EightByteVectorAllocateBlock(std.EightByteVector* self, uint _Newcapacity) {
		eka.wh* newVec = default(eka.wh*);
		newVec = EightByteAllocatorAllocate((std.EightByteAllocator*)self, _Newcapacity);
		*(eka.wh**)self = newVec;
		*(eka.wh**)((nint)self + 4) = newVec;
		*(eka.wh**)((nint)self + 8) = (eka.wh*)((_Newcapacity*8)+(nint)newVec);
	}
	
	/// <summary>
	/// Same limit that EightByteVectorAllocateBlockChecked and EightByteAllocatorAllocate enforce.
	/// </summary>
	internal static unsafe uint EightByteVectorMaxSize(std.EightByteVector* self) {
		return 536870911u;
	}

	/// <summary>
	/// Stores newVal in the slot and returns the previous pointer to the caller. Neither pointer's
	/// reference count is touched.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionLegacy* MailSessionPtrExchange(anti_phishing_facade.IMailSessionLegacy** val, anti_phishing_facade.IMailSessionLegacy* newVal) {
		anti_phishing_facade.IMailSessionLegacy* t = null;
		anti_phishing_facade.IMailSessionLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionLegacy**)val;
		*(anti_phishing_facade.IMailSessionLegacy**)val = (anti_phishing_facade.IMailSessionLegacy*)newVal;
		t = (anti_phishing_facade.IMailSessionLegacy*)old;
		return t;
	}

	/// <summary>
	/// Stores newVal in the tracer slot and returns the pointer it replaced, leaving that pointer's
	/// lifetime with the caller.
	/// </summary>
	internal static unsafe eka.ITracer* TracerPtrExchange(eka.ITracer** val, eka.ITracer* newVal) {
		eka.ITracer* t = null;
		eka.ITracer* old = null;
		old = *(eka.ITracer**)val;
		*(eka.ITracer**)val = (eka.ITracer*)newVal;
		t = (eka.ITracer*)old;
		return t;
	}
	
	/// <summary>
	/// The allocator occupies offset 0, so the vector's address doubles as its allocator's address.
	/// </summary>
	internal static unsafe std.CharAllocator* CharVectorGetAllocator(std.CharVector* self) {
		return (std.CharAllocator*)self;
	}
	
	/// <summary>
	/// Empty body: neither the vector nor the range is touched.
	/// </summary>
	internal static unsafe void CharVectorDestroyRange(std.CharVector* self, sbyte* _First, sbyte* _Last) {
	}
	
	/// <summary>
	/// As with the char vector, the allocator lives at offset 0 of the record.
	/// </summary>
	internal static unsafe std.EightByteAllocator* EightByteVectorGetAllocator(std.EightByteVector* self) {
		return (std.EightByteAllocator*)self;
	}
	
	/// <summary>
	/// Equals EightByteVectorMaxSize, so the vector and allocator limits agree.
	/// </summary>
	internal static unsafe uint EightByteAllocatorMaxSize(std.EightByteAllocator* allocator) {
		return 536870911u;
	}
	
	internal static unsafe eka.wh* EightByteAllocatorAllocate(std.EightByteAllocator* self, uint _Count) {
		if (_Count > 536870911u) {
			ThrowBadArrayNewLength();
		}
		uint _Size;
		_Size = _Count*8u;
		void* _Ptr;
		// Blocks of 4096 bytes or more go through AllocateLargeBlock and smaller ones through @new; a zero count
		// allocates nothing and yields null. Whatever frees the buffer has to follow the same size
		// split.
		if (_Size >= 4096u) {
			_Ptr = AllocateLargeBlock(_Size);
		}
		else if (_Size != 0u) {
			_Ptr = @new(_Size);
		}
		else {
			_Ptr = null;
		}
		return (eka.wh*)_Ptr;
	}
	
	/// <summary>
	/// The pair's allocator is at offset 0, so the pair's address is returned retyped.
	/// </summary>
	internal static unsafe std.CharAllocator* CharVectorPairGetAllocator(std.CharVectorPair* self) {
		return (std.CharAllocator*)self;
	}
	
	/// <summary>
	/// Same offset-0 rule for the 8-byte vector pair.
	/// </summary>
	internal static unsafe std.EightByteAllocator* EightByteVectorPairGetAllocator(std.EightByteVectorPair* self) {
		return (std.EightByteAllocator*)self;
	}

	/// <summary>
	/// Attach form. Stores p as it is without adding a reference, so the slot takes over a
	/// reference the caller already holds. The attach tag only selects this overload.
	/// </summary>
	internal static unsafe eka.MailSessionPtr* MailSessionPtrInit(eka.MailSessionPtr* self, eka.attach_ref_t attach, anti_phishing_facade.IMailSessionLegacy* p) {
		*(anti_phishing_facade.IMailSessionLegacy**)self = (anti_phishing_facade.IMailSessionLegacy*)((anti_phishing_facade.IMailSessionLegacy*)p);
		return self;
	}

	/// <summary>
	/// Attach form for the tracer slot: p is stored with no reference added.
	/// </summary>
	internal static unsafe eka.TracerPtr* TracerPtrInit(eka.TracerPtr* self, eka.attach_ref_t attach, eka.ITracer* p) {
		*(eka.ITracer**)self = (eka.ITracer*)((eka.ITracer*)p);
		return self;
	}

	/// <summary>
	/// Reads the storage pointer kept in the visitor's first word and passes it, with the source
	/// string, to ConstructVariantNarrowString. The pointer type in the cast is the one that
	/// function takes.
	/// </summary>
	internal static unsafe void InitVariantNarrowString(eka.types.variant_t.init_variant_visitor* self, eka.types.NarrowString* t) {
		ConstructVariantNarrowString(*(bool**)self, t);
	}

	/// <summary>
	/// Same visitor pattern: the first word goes to ConstructVariantWideString together with the
	/// source.
	/// </summary>
	internal static unsafe void InitVariantWideString(eka.types.variant_t.init_variant_visitor* self, eka.types.WideString* t) {
		ConstructVariantWideString(*(double**)self, t);
	}

	/// <summary>
	/// Same visitor pattern for an object pointer, through ConstructVariantObject.
	/// </summary>
	internal static unsafe void InitVariantObject(eka.types.variant_t.init_variant_visitor* self, eka.ObjectPtr* t) {
		ConstructVariantObject(*(datetime_t**)self, t);
	}

	/// <summary>
	/// Same visitor pattern for a byte vector, through ConstructVariantByteVector.
	/// </summary>
	internal static unsafe void InitVariantByteVector(eka.types.variant_t.init_variant_visitor* self, eka.types.ByteVector* t) {
		ConstructVariantByteVector(*(eka.types.NarrowString**)self, t);
	}

	/// <summary>
	/// Same visitor pattern for a raw pointer, through ConstructVariantPointer.
	/// </summary>
	internal static unsafe void InitVariantVoidPointer(eka.types.variant_t.init_variant_visitor* self, eka.VoidPointer* t) {
		ConstructVariantPointer(*(void***)self, t);
	}

	/// <summary>
	/// The payload starts at offset 8. Like every accessor below, this does not check which
	/// alternative the variant currently holds.
	/// </summary>
	internal static unsafe datetime_t* GetVariantDateTime(eka.types.variant_t* self) {
		return (datetime_t*)((nint)self + 8);
	}

	/// <summary>
	/// Move-constructs a service manager slot: p is emptied and self takes the pointer with no
	/// reference change.
	/// </summary>
	internal static unsafe eka.FacadeServiceManagerPtr* FacadeServiceManagerPtrInit(eka.FacadeServiceManagerPtr* self, eka.FacadeServiceManagerPtr* p) {
		app_core.facade.IServiceManager* t = null;
		app_core.facade.IServiceManager* old = null;
		old = *(app_core.facade.IServiceManager**)p;
		*(app_core.facade.IServiceManager**)p = (app_core.facade.IServiceManager*)null;
		t = (app_core.facade.IServiceManager*)old;
		*(app_core.facade.IServiceManager**)self = (app_core.facade.IServiceManager*)t;
		return self;
	}

	/// <summary>
	/// Move-constructs a registry slot the same way: the source becomes null and self owns the
	/// pointer.
	/// </summary>
	internal static unsafe eka.StructMetaInfoRegistryPtr* StructMetaInfoRegistryPtrInit(eka.StructMetaInfoRegistryPtr* self, eka.StructMetaInfoRegistryPtr* p) {
		eka.IStructMetaInfoRegistry* t = null;
		eka.IStructMetaInfoRegistry* old = null;
		old = *(eka.IStructMetaInfoRegistry**)p;
		*(eka.IStructMetaInfoRegistry**)p = (eka.IStructMetaInfoRegistry*)null;
		t = (eka.IStructMetaInfoRegistry*)old;
		*(eka.IStructMetaInfoRegistry**)self = (eka.IStructMetaInfoRegistry*)t;
		return self;
	}

	/// <summary>
	/// Stores the object and its descriptor at offsets 0 and 4, then builds the allocator-bound
	/// part at offset 8 that GetSerObjAllocator and GetSettingsSerObjAllocator return.
	/// </summary>
	internal static unsafe eka.SettingsSerObjHolder* InitSettingsSerObj(eka.SettingsSerObjHolder* self, anti_phishing_facade.Settings* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator) {
		*(eka.Serializable**)self = (eka.Serializable*)objectPtr;
		*(eka.SerObjDescriptor**)((nint)self + 4) = (eka.SerObjDescriptor*)descr;
		// Object and descriptor were stored as plain pointer writes with no reference taken. Only
		// the allocator slot is constructed through a call.
		ConstructAllocatorSlot((eka.AllocatorSlot*)((nint)self + 8), allocator);
		return self;
	}

	/// <summary>
	/// Move-constructs a factory slot: p is nulled and self receives its former pointer.
	/// </summary>
	internal static unsafe eka.MailSessionFactoryPtr* MailSessionFactoryPtrInit(eka.MailSessionFactoryPtr* self, eka.MailSessionFactoryPtr* p) {
		anti_phishing_facade.IMailSessionFactoryLegacy* t = null;
		anti_phishing_facade.IMailSessionFactoryLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionFactoryLegacy**)p;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)p = (anti_phishing_facade.IMailSessionFactoryLegacy*)null;
		t = (anti_phishing_facade.IMailSessionFactoryLegacy*)old;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)self = (anti_phishing_facade.IMailSessionFactoryLegacy*)t;
		return self;
	}

	internal static unsafe void CopyStringUnmanagedAnsi(System.String @string, eka.types.NarrowString* outputString) {
		System.String __string = default(System.String);
		// A null string becomes empty, so outputString always gets a value instead of the call
		// failing.
		if(@string == null) {
			__string = System.String.Empty;
		} else {
			__string = @string;
		}
		// The native copy is ANSI, so characters outside the current code page are lost. The
		// length passed on is the ANSI byte count, which is larger than the character count in
		// multi-byte code pages.
		sbyte* _ptr_string = (sbyte*)(void*)(System.IntPtr)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(__string);
		uint _ptr_stringLength = GetStringLength(_ptr_string);
		StoreNarrowChars(outputString, _ptr_string, _ptr_stringLength);
		// StoreNarrowChars must copy the bytes before this point, because the HGlobal buffer is freed right
		// after the call and outputString must not keep a pointer into it.
		System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)(void*)_ptr_string);
	}

	/// <summary>
	/// Guard for strings: only null throws. An empty string passes.
	/// </summary>
	internal static unsafe void ThrowIfStringNull(System.String condition, sbyte* message) {
		if(condition == null) throw new System.ArgumentException(new System.String(message));
	}
	
	/// <summary>
	/// Returns the allocator pointer unchanged.
	/// </summary>
	internal static unsafe std.EightByteAllocator* EightByteAllocatorIdentity(std.EightByteAllocator* _Arg) {
		return _Arg;
	}

	/// <summary>
	/// Returns the session pointer unchanged.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionLegacy* MailSessionIdentity(anti_phishing_facade.IMailSessionLegacy* @object) {
		return @object;
	}
	
	/// <summary>
	/// Same teardown as DestroyHeuristicVerdictInfo: only the string at offset 16, no free.
	/// </summary>
	internal static unsafe void DestroyHeuristicVerdictInfo2(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* p) {
		DestroyNarrowString((eka.types.NarrowString*)((nint)p + 16));
	}
	
	/// <summary>
	/// Same 36-byte walk as DestroyDetectedPhishingUrlRange, with the same multiple-of-36
	/// requirement on the range.
	/// </summary>
	internal static unsafe void DestroyDetectedPhishingUrlRange2(anti_phishing_facade.DetectedPhishingUrlInfo* begin, anti_phishing_facade.DetectedPhishingUrlInfo* end) {
		anti_phishing_facade.DetectedPhishingUrlInfo* current = default(anti_phishing_facade.DetectedPhishingUrlInfo*);
		current = begin;
		if((nint)begin != (nint)end) {
		do {
			DestroyNarrowString((eka.types.NarrowString*)current);
			current = (anti_phishing_facade.DetectedPhishingUrlInfo*)((nint)current + 36);
		} while((nint)current != (nint)end);
		}
	}
	
	/// <summary>
	/// Returns _Ptr unchanged.
	/// </summary>
	internal static unsafe eka.wh* EightByteElementPtrIdentity(eka.wh* _Ptr) {
		return _Ptr;
	}

	internal static unsafe sbyte* CopyNarrowChars2(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}
	
	/// <summary>
	/// Returns _Val unchanged.
	/// </summary>
	internal static unsafe std.VectorPointerTripleAlt* cyo(std.VectorPointerTripleAlt* _Val) {
		return _Val;
	}
	
	/// <summary>
	/// Zeroes the three words so the char vector pair starts empty; the tag and allocator arguments
	/// are unused.
	/// </summary>
	internal static unsafe std.CharVectorPair* CharVectorPairInit(std.CharVectorPair* self, std._One_then_variadic_args_t tag, std.CharAllocator* _Val1) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	/// <summary>
	/// Empty body: no element in the range is touched.
	/// </summary>
	internal static unsafe void CharAllocatorDestroyRange(sbyte* _First, sbyte* _Last, std.CharAllocator* _Al) {
	}
	
	/// <summary>
	/// Turns an element count into a byte count for 8-byte elements, with the same overflow guard
	/// as EightByteAllocatorAllocate, e.g. 3 -&gt; 24.
	/// </summary>
	internal static uint EightByteCountToByteSize(uint _Count) {
		if (_Count > 536870911u) {
			ThrowBadArrayNewLength();
		}
		// Shifting left by 3 multiplies by 8. With the guard above, the largest result is
		// 4294967288.
		return _Count << 3;
	}

	/// <summary>
	/// Copies the pointer at offset 4 over the one at offset 0, so the span between them becomes
	/// empty, and returns that pointer.
	/// </summary>
	internal static unsafe eka.wh* EightByteBackoutRelease(std.EightByteBackoutGuard* self) {
		eka.wh* _Dest = null;
		_Dest = *(eka.wh**)((nint)self + 4);
		*(eka.wh**)self = (eka.wh*)_Dest;
		return _Dest;
	}
	
	/// <summary>
	/// Both pointers start at _Dest, so the span between them is empty until the pointer at offset
	/// 4 moves. The allocator is kept at offset 8.
	/// </summary>
	internal static unsafe std.EightByteBackoutGuard* EightByteBackoutInit(std.EightByteBackoutGuard* self, eka.wh* _Dest, std.EightByteAllocator* _Al_) {
		*(eka.wh**)self = (eka.wh*)_Dest;
		*(eka.wh**)((nint)self + 4) = (eka.wh*)_Dest;
		*(std.EightByteAllocator**)((nint)self + 8) = (std.EightByteAllocator*)_Al_;
		return self;
	}
	
	/// <summary>
	/// Same zero check as ReleaseGuardedVectorBlock, but frees through ReleaseVectorBlock with the
	/// address as a pointer.
	/// </summary>
	internal static unsafe void ReleaseGuardedVectorBlock2(std.VectorTidyGuardAlt* self) {
		uint _Ptr;
		_Ptr = (uint)(*(int*)self);
		if (_Ptr != 0u) {
			ReleaseVectorBlock((void*)_Ptr);
		}
	}
	
	/// <summary>
	/// Zeroes the three words of the alternate triple.
	/// </summary>
	internal static unsafe std.VectorPointerTripleAlt* InitEmptyVectorValue2(std.VectorPointerTripleAlt* self) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	/// <summary>
	/// Limit is 2147483647 (int.MaxValue), the same value CharVectorMaxSize reports. Larger
	/// requests reach ThrowByteVectorTooLong before any allocation.
	/// </summary>
	internal static unsafe void CharVectorAllocateBlockChecked(std.CharVector* self, uint _Newcapacity) {
		if (_Newcapacity > 2147483647u) {
			ThrowByteVectorTooLong();
		}
		CharVectorAllocateBlock(self, _Newcapacity);
	}
	
	/// <summary>
	/// Empties the registry slot and hands its former pointer to the caller.
	/// </summary>
	internal static unsafe eka.IStructMetaInfoRegistry* StructMetaInfoRegistryPtrDetach(eka.StructMetaInfoRegistryPtr* self) {
		eka.IStructMetaInfoRegistry* t = null;
		eka.IStructMetaInfoRegistry* old = null;
		old = *(eka.IStructMetaInfoRegistry**)self;
		*(eka.IStructMetaInfoRegistry**)self = (eka.IStructMetaInfoRegistry*)null;
		t = (eka.IStructMetaInfoRegistry*)old;
		return t;
	}
	
	/// <summary>
	/// Exposes the slot as a pointer to a pointer for a callee to fill; the current value is not
	/// released.
	/// </summary>
	internal static unsafe eka.IStructMetaInfoRegistry** StructMetaInfoRegistryPtrAddressOf(eka.StructMetaInfoRegistryPtr* self) {
		return (eka.IStructMetaInfoRegistry**)self;
	}
	
	/// <summary>
	/// Writes a null pointer so the registry slot starts empty.
	/// </summary>
	internal static unsafe eka.StructMetaInfoRegistryPtr* StructMetaInfoRegistryPtrInitNull(eka.StructMetaInfoRegistryPtr* self) {
		*(int*)self = default(int);
		return self;
	}

	/// <summary>
	/// Empties the service manager slot and returns its former pointer to the caller, who takes
	/// over its lifetime.
	/// </summary>
	internal static unsafe app_core.facade.IServiceManager* FacadeServiceManagerPtrDetach(eka.FacadeServiceManagerPtr* self) {
		app_core.facade.IServiceManager* t = null;
		app_core.facade.IServiceManager* old = null;
		old = *(app_core.facade.IServiceManager**)self;
		*(app_core.facade.IServiceManager**)self = (app_core.facade.IServiceManager*)null;
		t = (app_core.facade.IServiceManager*)old;
		return t;
	}
	
	/// <summary>
	/// Exposes the service manager slot for a callee to write into directly.
	/// </summary>
	internal static unsafe app_core.facade.IServiceManager** FacadeServiceManagerPtrAddressOf(eka.FacadeServiceManagerPtr* self) {
		return (app_core.facade.IServiceManager**)self;
	}
	
	/// <summary>
	/// Writes a null pointer so the service manager slot starts empty.
	/// </summary>
	internal static unsafe eka.FacadeServiceManagerPtr* FacadeServiceManagerPtrInitNull(eka.FacadeServiceManagerPtr* self) {
		*(int*)self = default(int);
		return self;
	}

	/// <summary>
	/// Empties the factory slot and returns its former pointer to the caller.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* MailSessionFactoryPtrDetach(eka.MailSessionFactoryPtr* self) {
		anti_phishing_facade.IMailSessionFactoryLegacy* t = null;
		anti_phishing_facade.IMailSessionFactoryLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionFactoryLegacy**)self;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)self = (anti_phishing_facade.IMailSessionFactoryLegacy*)null;
		t = (anti_phishing_facade.IMailSessionFactoryLegacy*)old;
		return t;
	}
	
	/// <summary>
	/// Stores n bytes from s into self through StoreNarrowChars, then returns self so calls can be
	/// chained.
	/// </summary>
	internal static unsafe eka.types.NarrowString* AssignNarrowChars(eka.types.NarrowString* self, sbyte* s, uint n) {
		StoreNarrowChars(self, s, n);
		return self;
	}
	
	/// <summary>
	/// Same size split as EightByteAllocatorAllocate, but with 1-byte elements the capacity equals the byte count.
	/// </summary>
	internal static unsafe void CharVectorAllocateBlock(std.CharVector* self, uint _Newcapacity) {
		void* newVec;
		sbyte** last = (sbyte**)((nint)self + 4);
		nint end = (nint)self + 8;
		if (_Newcapacity >= 4096u) {
			newVec = AllocateLargeBlock(_Newcapacity);
		}
		else if (_Newcapacity != 0u) {
			newVec = @new(_Newcapacity);
		}
		else {
			newVec = null;
		}
		*(sbyte**)self = (sbyte*)newVec;
		*(sbyte**)last = (sbyte*)newVec;
		*(sbyte**)end = (sbyte*)((_Newcapacity)+(nint)newVec);
	}
	
	/// <summary>
	/// Same bound that CharVectorAllocateBlockChecked enforces.
	/// </summary>
	internal static unsafe uint CharVectorMaxSize(std.CharVector* self) {
		return 2147483647u;
	}

	/// <summary>
	/// Stores newVal in the registry slot and returns the previous pointer; no reference counts
	/// change.
	/// </summary>
	internal static unsafe eka.IStructMetaInfoRegistry* StructMetaInfoRegistryPtrExchange(eka.IStructMetaInfoRegistry** val, eka.IStructMetaInfoRegistry* newVal) {
		eka.IStructMetaInfoRegistry* t = null;
		eka.IStructMetaInfoRegistry* old = null;
		old = *(eka.IStructMetaInfoRegistry**)val;
		*(eka.IStructMetaInfoRegistry**)val = (eka.IStructMetaInfoRegistry*)newVal;
		t = (eka.IStructMetaInfoRegistry*)old;
		return t;
	}

	/// <summary>
	/// Exchange for the service manager slot: the old pointer goes back to the caller.
	/// </summary>
	internal static unsafe app_core.facade.IServiceManager* FacadeServiceManagerPtrExchange(app_core.facade.IServiceManager** val, app_core.facade.IServiceManager* newVal) {
		app_core.facade.IServiceManager* t = null;
		app_core.facade.IServiceManager* old = null;
		old = *(app_core.facade.IServiceManager**)val;
		*(app_core.facade.IServiceManager**)val = (app_core.facade.IServiceManager*)newVal;
		t = (app_core.facade.IServiceManager*)old;
		return t;
	}

	/// <summary>
	/// Exchange for the factory slot: newVal is stored and the old pointer is returned.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* MailSessionFactoryPtrExchange(anti_phishing_facade.IMailSessionFactoryLegacy** val, anti_phishing_facade.IMailSessionFactoryLegacy* newVal) {
		anti_phishing_facade.IMailSessionFactoryLegacy* t = null;
		anti_phishing_facade.IMailSessionFactoryLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionFactoryLegacy**)val;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)val = (anti_phishing_facade.IMailSessionFactoryLegacy*)newVal;
		t = (anti_phishing_facade.IMailSessionFactoryLegacy*)old;
		return t;
	}
	
	/// <summary>
	/// Empty body; self is not read.
	/// </summary>
	internal static unsafe void czv(eka.xj* self) {
	}
	
	/// <summary>
	/// Frees the GC handle root at offset 4 of the adapter. Other fields are left alone.
	/// </summary>
	internal static unsafe void StreamAdapterDestroy(ReadableManagedStreamToNativeIioAdapter* self) {
		StreamRootFree((msclr.StreamGcRoot*)((nint)self + 4));
	}
	
	/// <summary>
	/// Returns the vector address as its allocator, as CharVectorGetAllocator does.
	/// </summary>
	internal static unsafe std.CharAllocator* CharVectorGetAllocator2(std.CharVector* self) {
		return (std.CharAllocator*)self;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe void StreamRootFree(msclr.StreamGcRoot* self) {
		// The handle is stored as a 32-bit int. It is widened to IntPtr and converted back to a
		// GCHandle, and Free releases it so the rooted managed object can be collected. GCHandle's
		// conversion throws on a zero handle, so the root must still hold a live handle.
		System.IntPtr ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		// Zeroing after Free means the same handle value is not left behind in the root.
		handle.Free();
		*(int*)self = default(int);
	}
	
	/// <summary>
	/// Size lives at offset 4. Growing calls AppendFillNarrowChars for new_size - size more
	/// characters; shrinking only rewrites the size and keeps the buffer. Example: size 3 resized
	/// to 5 appends 2; size 5 resized to 3 just stores 3.
	/// </summary>
	internal static unsafe void ResizeNarrowString(eka.types.NarrowString* self, uint new_size) {
		uint size = (uint)(*(int*)((nint)self + 4));
		if (new_size > size) {
			AppendFillNarrowChars(self, 0, new_size-size, 0u, size);
		}
		else {
			*(int*)((nint)self + 4) = (int)new_size;
		}
	}
	
	/// <summary>
	/// Same offset-0 allocator rule as CharVectorPairGetAllocator.
	/// </summary>
	internal static unsafe std.CharAllocator* CharVectorPairGetAllocator2(std.CharVectorPair* self) {
		return (std.CharAllocator*)self;
	}

	/// <summary>
	/// Returns the tracer pointer unchanged.
	/// </summary>
	internal static unsafe eka.ITracer* TracerIdentity(eka.ITracer* @object) {
		return @object;
	}

	/// <summary>
	/// All typed accessors return the payload address at offset 8 under a different type. The
	/// caller must know which alternative is stored.
	/// </summary>
	internal static unsafe eka.types.null_t* GetVariantNull(eka.types.variant_t* self) {
		return (eka.types.null_t*)((nint)self + 8);
	}

	/// <summary>
	/// Same address as GetVariantNull, typed as a pointer to a pointer. The remaining Pointer forms
	/// follow this pattern for their types.
	/// </summary>
	internal static unsafe eka.types.null_t** GetVariantNullPointer(eka.types.variant_t* self) {
		return (eka.types.null_t**)((nint)self + 8);
	}

	internal static unsafe eka.types.empty_t* GetVariantEmpty(eka.types.variant_t* self) {
		return (eka.types.empty_t*)((nint)self + 8);
	}

	internal static unsafe eka.types.empty_t** GetVariantEmptyPointer(eka.types.variant_t* self) {
		return (eka.types.empty_t**)((nint)self + 8);
	}

	internal static unsafe bool* GetVariantBool(eka.types.variant_t* self) {
		return (bool*)((nint)self + 8);
	}

	internal static unsafe bool** GetVariantBoolPointer(eka.types.variant_t* self) {
		return (bool**)((nint)self + 8);
	}

	internal static unsafe sbyte* GetVariantSbyte(eka.types.variant_t* self) {
		return (sbyte*)((nint)self + 8);
	}

	internal static unsafe sbyte** GetVariantSbytePointer(eka.types.variant_t* self) {
		return (sbyte**)((nint)self + 8);
	}

	internal static unsafe short* GetVariantShort(eka.types.variant_t* self) {
		return (short*)((nint)self + 8);
	}

	internal static unsafe short** GetVariantShortPointer(eka.types.variant_t* self) {
		return (short**)((nint)self + 8);
	}

	internal static unsafe int* GetVariantInt(eka.types.variant_t* self) {
		return (int*)((nint)self + 8);
	}

	internal static unsafe int** GetVariantIntPointer(eka.types.variant_t* self) {
		return (int**)((nint)self + 8);
	}

	internal static unsafe long* GetVariantLong(eka.types.variant_t* self) {
		return (long*)((nint)self + 8);
	}

	internal static unsafe long** GetVariantLongPointer(eka.types.variant_t* self) {
		return (long**)((nint)self + 8);
	}

	internal static unsafe byte* GetVariantByte(eka.types.variant_t* self) {
		return (byte*)((nint)self + 8);
	}

	internal static unsafe byte** GetVariantBytePointer(eka.types.variant_t* self) {
		return (byte**)((nint)self + 8);
	}

	internal static unsafe ushort* GetVariantUshort(eka.types.variant_t* self) {
		return (ushort*)((nint)self + 8);
	}

	internal static unsafe ushort** GetVariantUshortPointer(eka.types.variant_t* self) {
		return (ushort**)((nint)self + 8);
	}

	internal static unsafe uint* GetVariantUint(eka.types.variant_t* self) {
		return (uint*)((nint)self + 8);
	}

	internal static unsafe uint** GetVariantUintPointer(eka.types.variant_t* self) {
		return (uint**)((nint)self + 8);
	}

	internal static unsafe ulong* GetVariantUlong(eka.types.variant_t* self) {
		return (ulong*)((nint)self + 8);
	}

	internal static unsafe ulong** GetVariantUlongPointer(eka.types.variant_t* self) {
		return (ulong**)((nint)self + 8);
	}

	internal static unsafe double* GetVariantDouble(eka.types.variant_t* self) {
		return (double*)((nint)self + 8);
	}

	internal static unsafe double** GetVariantDoublePointer(eka.types.variant_t* self) {
		return (double**)((nint)self + 8);
	}

	internal static unsafe datetime_t** GetVariantDateTimePointer(eka.types.variant_t* self) {
		return (datetime_t**)((nint)self + 8);
	}

	internal static unsafe eka.types.NarrowString* GetVariantNarrowString(eka.types.variant_t* self) {
		return (eka.types.NarrowString*)((nint)self + 8);
	}

	internal static unsafe eka.types.NarrowString** GetVariantNarrowStringPointer(eka.types.variant_t* self) {
		return (eka.types.NarrowString**)((nint)self + 8);
	}

	internal static unsafe eka.types.WideString* GetVariantWideString(eka.types.variant_t* self) {
		return (eka.types.WideString*)((nint)self + 8);
	}

	internal static unsafe eka.types.WideString** GetVariantWideStringPointer(eka.types.variant_t* self) {
		return (eka.types.WideString**)((nint)self + 8);
	}

	internal static unsafe eka.ObjectPtr* GetVariantObject(eka.types.variant_t* self) {
		return (eka.ObjectPtr*)((nint)self + 8);
	}

	internal static unsafe eka.ObjectPtr** GetVariantObjectPointer(eka.types.variant_t* self) {
		return (eka.ObjectPtr**)((nint)self + 8);
	}

	internal static unsafe eka.types.ByteVector* GetVariantByteVector(eka.types.variant_t* self) {
		return (eka.types.ByteVector*)((nint)self + 8);
	}

	internal static unsafe eka.types.ByteVector** GetVariantByteVectorPointer(eka.types.variant_t* self) {
		return (eka.types.ByteVector**)((nint)self + 8);
	}

	/// <summary>
	/// Returns the payload address at offset 8 under the type named in the signature.
	/// </summary>
	internal static unsafe eka.types.wa* dbk(eka.types.variant_t* self) {
		return (eka.types.wa*)((nint)self + 8);
	}

	/// <summary>
	/// Returns the offset-8 payload address typed as a pointer to a pointer.
	/// </summary>
	internal static unsafe eka.types.wa** dbl(eka.types.variant_t* self) {
		return (eka.types.wa**)((nint)self + 8);
	}

	internal static unsafe eka.VoidPointer* GetVariantVoidPointer(eka.types.variant_t* self) {
		return (eka.VoidPointer*)((nint)self + 8);
	}

	internal static unsafe eka.VoidPointer** GetVariantVoidPointerPointer(eka.types.variant_t* self) {
		return (eka.VoidPointer**)((nint)self + 8);
	}

	/// <summary>
	/// Attach form: p is stored without adding a reference, so the slot takes over the caller's
	/// reference.
	/// </summary>
	internal static unsafe eka.FacadeServiceManagerPtr* FacadeServiceManagerPtrInit(eka.FacadeServiceManagerPtr* self, eka.attach_ref_t attach, app_core.facade.IServiceManager* p) {
		*(app_core.facade.IServiceManager**)self = (app_core.facade.IServiceManager*)((app_core.facade.IServiceManager*)p);
		return self;
	}

	/// <summary>
	/// Attach form for the registry slot: p is stored as is.
	/// </summary>
	internal static unsafe eka.StructMetaInfoRegistryPtr* StructMetaInfoRegistryPtrInit(eka.StructMetaInfoRegistryPtr* self, eka.attach_ref_t attach, eka.IStructMetaInfoRegistry* p) {
		*(eka.IStructMetaInfoRegistry**)self = (eka.IStructMetaInfoRegistry*)((eka.IStructMetaInfoRegistry*)p);
		return self;
	}

	/// <summary>
	/// Attach form for the factory slot: p is stored as is.
	/// </summary>
	internal static unsafe eka.MailSessionFactoryPtr* MailSessionFactoryPtrInit(eka.MailSessionFactoryPtr* self, eka.attach_ref_t attach, anti_phishing_facade.IMailSessionFactoryLegacy* p) {
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)self = (anti_phishing_facade.IMailSessionFactoryLegacy*)((anti_phishing_facade.IMailSessionFactoryLegacy*)p);
		return self;
	}

	/// <summary>
	/// Passes a forward_iterator_tag to InitNarrowStringFromRange, selecting its forward-iterator
	/// form for [first, last). The iterators arrive by value.
	/// </summary>
	internal static unsafe eka.types.NarrowString* ConstructNarrowStringFromRange(eka.types.NarrowString* self, std.CharVectorIterator first, std.CharVectorIterator last) {
		std.forward_iterator_tag iteratorCategory = default(std.forward_iterator_tag);
		InitNarrowStringFromRange(self, first, last, iteratorCategory);
		return self;
	}

	/// <summary>
	/// Returns the session pointer unchanged; the tag and marker only select the overload.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionLegacy* MailSessionPassThrough(std.IdentityCastTag tag, anti_phishing_facade.IMailSessionLegacy* @object, eka.mpl_v2.MailSessionTag marker) {
		return @object;
	}
	
	/// <summary>
	/// Same teardown as DestroyHeuristicVerdictInfo: only the string at offset 16.
	/// </summary>
	internal static unsafe void DestroyHeuristicVerdictInfo3(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* p) {
		DestroyNarrowString((eka.types.NarrowString*)((nint)p + 16));
	}
	
	/// <summary>
	/// Same 36-byte record walk as DestroyDetectedPhishingUrlRange.
	/// </summary>
	internal static unsafe void DestroyDetectedPhishingUrlRange3(anti_phishing_facade.DetectedPhishingUrlInfo* begin, anti_phishing_facade.DetectedPhishingUrlInfo* end) {
		anti_phishing_facade.DetectedPhishingUrlInfo* current = default(anti_phishing_facade.DetectedPhishingUrlInfo*);
		current = begin;
		if((nint)begin != (nint)end) {
		do {
			DestroyNarrowString((eka.types.NarrowString*)current);
			current = (anti_phishing_facade.DetectedPhishingUrlInfo*)((nint)current + 36);
		} while((nint)current != (nint)end);
		}
	}

	/// <summary>
	/// Same byte copy as CopyNarrowChars.
	/// </summary>
	internal static unsafe sbyte* CopyNarrowChars3(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}

	/// <summary>
	/// Returns refs unchanged; the adapter and context are not read.
	/// </summary>
	internal static unsafe uint PassThroughStreamAdapterRefCount(ReadableManagedStreamToNativeIioAdapter* obj, uint refs, void* context) {
		return refs;
	}

	/// <summary>
	/// Destroys the string at offset 16, then frees the 56-byte object only when bit 0 of flags is
	/// set. With that bit clear the object is torn down but its storage stays with the caller. The
	/// pointer is returned either way, so after a free it must not be dereferenced.
	/// </summary>
	internal static unsafe void* DeleteHeuristicVerdictInfo(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* self, uint flags) {
		DestroyNarrowString((eka.types.NarrowString*)((nint)self + 16));
		if((flags & 1u) != 0u) {
			delete(self, 56u);
		}
		return self;
	}
	
	/// <summary>
	/// Tears down the string at offset 16 without freeing the object.
	/// </summary>
	internal static unsafe void DestroyHeuristicVerdictInfo4(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* self) {
		DestroyNarrowString((eka.types.NarrowString*)((nint)self + 16));
	}
	
	/// <summary>
	/// True when an object pointer is stored at offset 0. The descriptor and allocator are not
	/// checked. U1 marshaling returns the bool as one byte.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsSettingsSerObjSet(eka.SettingsSerObjHolder* self) {
		eka.Serializable* t = null;
		t = *(eka.Serializable**)self;
		return t != null ? true : false;
	}

	/// <summary>
	/// Same offset-8 allocator slot address that GetSerObjAllocator returns for its holder.
	/// </summary>
	internal static unsafe eka.AllocatorSlot* GetSettingsSerObjAllocator(eka.SettingsSerObjHolder* self) {
		return (eka.AllocatorSlot*)((nint)self + 8);
	}

	/// <summary>
	/// Reads the descriptor pointer at offset 4, as InitSettingsSerObj stored it.
	/// </summary>
	internal static unsafe eka.SerObjDescriptor* GetSettingsSerObjDescriptor(eka.SettingsSerObjHolder* self) {
		eka.SerObjDescriptor* t = null;
		t = *(eka.SerObjDescriptor**)((nint)self + 4);
		return t;
	}

	/// <summary>
	/// Reads the settings pointer at offset 0 without changing ownership.
	/// </summary>
	internal static unsafe anti_phishing_facade.Settings* GetSettingsSerObjSettings(eka.SettingsSerObjHolder* self) {
		anti_phishing_facade.Settings* t = null;
		t = *(anti_phishing_facade.Settings**)self;
		return t;
	}

	/// <summary>
	/// Returns the tracer pointer unchanged; the tag and marker are unused.
	/// </summary>
	internal static unsafe eka.ITracer* TracerPassThrough(std.IdentityCastTag tag, eka.ITracer* @object, eka.mpl_v2.TracerTag marker) {
		return @object;
	}

	/// <summary>
	/// Forwards to CopyNarrowString with the destination first. Each ConstructXCopy helper,
	/// numbered forms included, forwards to one copy routine the same way.
	/// </summary>
	internal static unsafe void ConstructNarrowStringCopy(eka.types.NarrowString* @out, eka.types.NarrowString* @in) {
		CopyNarrowString(@out, @in);
	}

	/// <summary>
	/// Forwards to ConstructWideString.
	/// </summary>
	internal static unsafe void ConstructWideStringCopy(eka.types.WideString* @out, eka.types.WideString* @in) {
		ConstructWideString(@out, @in);
	}

	/// <summary>
	/// Forwards to CopyVariantObjectPointer.
	/// </summary>
	internal static unsafe void ConstructObjectPtrCopy(eka.ObjectPtr* @out, eka.ObjectPtr* @in) {
		CopyVariantObjectPointer(@out, @in);
	}

	/// <summary>
	/// Forwards to CopyByteVector.
	/// </summary>
	internal static unsafe void ConstructByteVectorCopy(eka.types.ByteVector* @out, eka.types.ByteVector* @in) {
		CopyByteVector(@out, @in);
	}

	/// <summary>
	/// Returns the service manager pointer unchanged.
	/// </summary>
	internal static unsafe app_core.facade.IServiceManager* FacadeServiceManagerIdentity(app_core.facade.IServiceManager* @object) {
		return @object;
	}

	/// <summary>
	/// Returns the registry pointer unchanged.
	/// </summary>
	internal static unsafe eka.IStructMetaInfoRegistry* StructMetaInfoRegistryIdentity(eka.IStructMetaInfoRegistry* @object) {
		return @object;
	}

	/// <summary>
	/// Returns the factory pointer unchanged.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* MailSessionFactoryIdentity(anti_phishing_facade.IMailSessionFactoryLegacy* @object) {
		return @object;
	}
	
	/// <summary>
	/// The string sits at offset 0 of the record, so the record address is used directly.
	/// </summary>
	internal static unsafe void DestroyDetectedPhishingUrl(anti_phishing_facade.DetectedPhishingUrlInfo* p) {
		DestroyNarrowString((eka.types.NarrowString*)p);
	}
	
	/// <summary>
	/// Same byte copy as CopyNarrowChars.
	/// </summary>
	internal static unsafe sbyte* CopyNarrowChars4(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}
	
	/// <summary>
	/// Destroys the string at offset 0 and, only when bit 0 of flags is set, frees 36 bytes, the
	/// same stride the range destroyers use. The pointer is returned either way.
	/// </summary>
	internal static unsafe void* DeleteDetectedPhishingUrl(anti_phishing_facade.DetectedPhishingUrlInfo* self, uint flags) {
		DestroyNarrowString((eka.types.NarrowString*)self);
		if((flags & 1u) != 0u) {
			delete(self, 36u);
		}
		return self;
	}
	
	/// <summary>
	/// Advances by one byte with no bounds check, so the caller must stop at CharVectorEnd.
	/// </summary>
	internal static unsafe std.CharVectorIterator* CharVectorIteratorIncrement(std.CharVectorIterator* self) {
		*(sbyte**)self = *(sbyte**)self+1;
		return self;
	}

	/// <summary>
	/// Reads the raw element pointer the iterator holds.
	/// </summary>
	internal static unsafe sbyte* CharVectorIteratorGetPointer(std.CharVectorIterator* self) {
		sbyte* t = null;
		t = *(sbyte**)self;
		return t;
	}
	
	/// <summary>
	/// Compares the stored addresses only, so iterators from different vectors compare by address.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool CharVectorConstIteratorNotEqual(std.CharVectorConstIterator* self, std.CharVectorConstIterator* _Right) {
		return (byte)(*(sbyte**)self != *(sbyte**)_Right ? 1 : 0) != 0;
	}
	
	/// <summary>
	/// True only when both iterators hold the same address.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool CharVectorConstIteratorEqual(std.CharVectorConstIterator* self, std.CharVectorConstIterator* _Right) {
		return (byte)(*(sbyte**)self == *(sbyte**)_Right ? 1 : 0) != 0;
	}
	
	/// <summary>
	/// Moves forward one byte with no check against the end.
	/// </summary>
	internal static unsafe std.CharVectorConstIterator* CharVectorConstIteratorIncrement(std.CharVectorConstIterator* self) {
		*(sbyte**)self = *(sbyte**)self+1;
		return self;
	}

	/// <summary>
	/// Returns the const iterator's raw pointer.
	/// </summary>
	internal static unsafe sbyte* CharVectorConstIteratorGetPointer(std.CharVectorConstIterator* self) {
		sbyte* t = null;
		t = *(sbyte**)self;
		return t;
	}
	
	/// <summary>
	/// Empty body; self is not read.
	/// </summary>
	internal static unsafe void dfx(eka.wh* self) {
	}
	
	/// <summary>
	/// Empty body; neither iterator is read.
	/// </summary>
	internal static unsafe void NoOpCharVectorConstIteratorPair(std.CharVectorConstIterator* self, std.CharVectorConstIterator* _Right) {
	}

	/// <summary>
	/// Returns 0 and never reads self.
	/// </summary>
	internal static unsafe int dga(eka.xj* self) {
		return 0;
	}

	/// <summary>
	/// Forwards to CopyNarrowString.
	/// </summary>
	internal static unsafe void ConstructNarrowStringCopy2(eka.types.NarrowString* @out, eka.types.NarrowString* @in) {
		CopyNarrowString(@out, @in);
	}

	/// <summary>
	/// Forwards to ConstructWideString.
	/// </summary>
	internal static unsafe void ConstructWideStringCopy2(eka.types.WideString* @out, eka.types.WideString* @in) {
		ConstructWideString(@out, @in);
	}

	/// <summary>
	/// Forwards to CopyVariantObjectPointer.
	/// </summary>
	internal static unsafe void ConstructObjectPtrCopy2(eka.ObjectPtr* @out, eka.ObjectPtr* @in) {
		CopyVariantObjectPointer(@out, @in);
	}

	/// <summary>
	/// Forwards to CopyByteVector.
	/// </summary>
	internal static unsafe void ConstructByteVectorCopy2(eka.types.ByteVector* @out, eka.types.ByteVector* @in) {
		CopyByteVector(@out, @in);
	}

	/// <summary>
	/// Returns the service manager pointer unchanged.
	/// </summary>
	internal static unsafe app_core.facade.IServiceManager* FacadeServiceManagerPassThrough(std.IdentityCastTag tag, app_core.facade.IServiceManager* @object, eka.mpl_v2.FacadeServiceManagerTag marker) {
		return @object;
	}

	/// <summary>
	/// Returns the registry pointer unchanged.
	/// </summary>
	internal static unsafe eka.IStructMetaInfoRegistry* StructMetaInfoRegistryPassThrough(std.IdentityCastTag tag, eka.IStructMetaInfoRegistry* @object, eka.mpl_v2.StructMetaInfoRegistryTag marker) {
		return @object;
	}

	/// <summary>
	/// Returns the factory pointer unchanged.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* MailSessionFactoryPassThrough(std.IdentityCastTag tag, anti_phishing_facade.IMailSessionFactoryLegacy* @object, eka.mpl_v2.MailSessionFactoryTag marker) {
		return @object;
	}
	
	/// <summary>
	/// Byte count end - begin truncated to 32 bits, the same size CopyNarrowChars computes.
	/// </summary>
	internal static unsafe uint NarrowCharDistance(sbyte* begin, sbyte* end) {
		return (uint)(int)((nint)end - (nint)begin);
	}
	
	/// <summary>
	/// Signed difference self - _Right, negative when self points before _Right. Example: 110 - 100
	/// gives 10.
	/// </summary>
	internal static unsafe int CharVectorConstIteratorDistance(std.CharVectorConstIterator* self, std.CharVectorConstIterator* _Right) {
		return (int)((*(sbyte**)self) - (*(sbyte**)_Right));
	}

	/// <summary>
	/// Returns the object pointer unchanged.
	/// </summary>
	internal static unsafe eka.IObject* ObjectIdentity(eka.IObject* @object) {
		return @object;
	}

	/// <summary>
	/// Forwards to CopyNarrowString.
	/// </summary>
	internal static unsafe void ConstructNarrowStringCopy3(eka.types.NarrowString* @out, eka.types.NarrowString* @in) {
		CopyNarrowString(@out, @in);
	}

	/// <summary>
	/// Forwards to ConstructWideString.
	/// </summary>
	internal static unsafe void ConstructWideStringCopy3(eka.types.WideString* @out, eka.types.WideString* @in) {
		ConstructWideString(@out, @in);
	}

	/// <summary>
	/// Forwards to CopyVariantObjectPointer.
	/// </summary>
	internal static unsafe void ConstructObjectPtrCopy3(eka.ObjectPtr* @out, eka.ObjectPtr* @in) {
		CopyVariantObjectPointer(@out, @in);
	}

	/// <summary>
	/// Forwards to CopyByteVector.
	/// </summary>
	internal static unsafe void ConstructByteVectorCopy3(eka.types.ByteVector* @out, eka.types.ByteVector* @in) {
		CopyByteVector(@out, @in);
	}

	/// <summary>
	/// Reads the held object pointer; ownership stays with the slot.
	/// </summary>
	internal static unsafe eka.IObject* ObjectPtrGet(eka.ObjectPtr* self) {
		eka.IObject* t = null;
		t = *(eka.IObject**)self;
		return t;
	}

	/// <summary>
	/// Returns the object pointer unchanged; the tag and marker are unused.
	/// </summary>
	internal static unsafe eka.IObject* ObjectPassThrough(std.IdentityCastTag tag, eka.IObject* @object, eka.mpl_v2.ObjectTag marker) {
		return @object;
	}

	/// <summary>
	/// Empty body.
	/// </summary>
	internal static unsafe void NoOpIteratorBase(std._Iterator_base0* self, void* unused) {
	}

	/// <summary>
	/// Non-negative codes count as success: 0 and any positive value give true, and every negative
	/// code gives false. Example: -1 gives false.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool EKA_SUCCEEDED(int res) {
		return res >= 0 ? true : false;
	}


	/// <summary>
	/// Writes 3 and 1 into the first two ints and sets the flag at offset 8 to true.
	/// HttpConfigurationInit writes the same ints with the flag false.
	/// </summary>
	internal static unsafe anti_phishing_facade.Configuration* FacadeConfigurationInit(anti_phishing_facade.Configuration* self) {
		*(int*)self = 3;
		*(int*)((nint)self + 4) = 1;
		*(bool*)((nint)self + 8) = true;
		return self;
	}
	
	/// <summary>
	/// Default link (HTTP) configuration: the same numbers as FacadeConfigurationInit, except that the flag at offset 8
	/// is false.
	/// </summary>
	internal static unsafe anti_phishing_facade.HttpConfiguration* HttpConfigurationInit(anti_phishing_facade.HttpConfiguration* self) {
		*(int*)self = 3;
		*(int*)((nint)self + 4) = 1;
		*(bool*)((nint)self + 8) = false;
		return self;
	}

	/// <summary>
	/// Reads the analyzer pointer without moving ownership.
	/// </summary>
	internal static unsafe anti_phishing_facade.IPlainUrlAnalyzerLegacy* AccessPlainUrlAnalyzer(eka.FacadePlainUrlAnalyzerPtr* self) {
		anti_phishing_facade.IPlainUrlAnalyzerLegacy* t = null;
		t = *(anti_phishing_facade.IPlainUrlAnalyzerLegacy**)self;
		return t;
	}
	
	/// <summary>
	/// Exposes the analyzer slot for a callee to write into; the current value is not released.
	/// </summary>
	internal static unsafe anti_phishing_facade.IPlainUrlAnalyzerLegacy** GetPlainUrlAnalyzerAddress(eka.FacadePlainUrlAnalyzerPtr* self) {
		return (anti_phishing_facade.IPlainUrlAnalyzerLegacy**)self;
	}
	
	/// <summary>
	/// Writes a null pointer so the analyzer slot starts empty.
	/// </summary>
	internal static unsafe eka.FacadePlainUrlAnalyzerPtr* InitEmptyPlainUrlAnalyzerPtr(eka.FacadePlainUrlAnalyzerPtr* self) {
		*(int*)self = default(int);
		return self;
	}
	
	/// <summary>
	/// Stores value as the mode's only written field and returns self.
	/// </summary>
	internal static unsafe eka.KsnStatisticsMode* KsnStatisticsModeInit(eka.KsnStatisticsMode* self, anti_phishing_facade.Configuration.KsnStatisticsModeValue value) {
		*(anti_phishing_facade.Configuration.KsnStatisticsModeValue*)self = value;
		return self;
	}

}
