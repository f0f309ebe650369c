using System;

internal partial class Module1 {
	/// <summary>
	/// Rejects a null argument with ArgumentException, using the native message text. Unlike
	/// ArgumentNullException, this sets no parameter name.
	/// </summary>
	internal static unsafe void cub(Enterprise.Antiphishing.Interfaces.MailData condition, sbyte* message) {
		if((object)condition == null) throw new ArgumentException(new System.String(message));
	}


	internal static unsafe void cuc(Enterprise.Antiphishing.Interfaces.AntiphishingKsnSettings condition, sbyte* message) {
		if((object)condition == null) throw new ArgumentException(new System.String(message));
	}


	/// <summary>
	/// Move construction: the source slot is nulled before the pointer is stored into self, so
	/// exactly one holder owns the reference and it is released once.
	/// </summary>
	internal static unsafe eka.qc* cud(eka.qc* self, eka.qc* p) {
		anti_phishing_facade.IMailSessionLegacy* t = null;
		anti_phishing_facade.IMailSessionLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionLegacy**)p;
		*(anti_phishing_facade.IMailSessionLegacy**)p = (anti_phishing_facade.IMailSessionLegacy*)null;
		t = (anti_phishing_facade.IMailSessionLegacy*)old;
		*(anti_phishing_facade.IMailSessionLegacy**)self = (anti_phishing_facade.IMailSessionLegacy*)t;
		return self;
	}

	/// <summary>
	/// Zeroes the three pointer slots (first, last, end), which gives an empty vector with no
	/// allocation.
	/// </summary>
	internal static unsafe std.wv* cuh(std.wv* self, std._One_then_variadic_args_t tag, std.wi* _Val1) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	internal static unsafe eka.types.gj* cuo(eka.types.gj* _Arg) {
		return _Arg;
	}
	
	internal static unsafe void cup(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* p) {
		cre((eka.types.gb*)((nint)p + 16));
	}
	
	/// <summary>
	/// Destroys a range of 36-byte records by releasing the string at the start of each one. The
	/// range must span a whole number of records, or the loop will step past end.
	/// </summary>
	internal static unsafe void cuq(anti_phishing_facade.DetectedPhishingUrlInfo* begin, anti_phishing_facade.DetectedPhishingUrlInfo* end) {
		anti_phishing_facade.DetectedPhishingUrlInfo* current = default(anti_phishing_facade.DetectedPhishingUrlInfo*);
		current = begin;
		if((nint)begin != (nint)end) {
		do {
			cre((eka.types.gb*)current);
			current = (anti_phishing_facade.DetectedPhishingUrlInfo*)((nint)current + 36);
		} while((nint)current != (nint)end);
		}
	}

	internal static unsafe sbyte* cus(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}

	internal static unsafe void cuu(std.wy* self) {
		uint _Ptr;
		_Ptr = (uint)(*(int*)self);
		if (_Ptr != 0u) {
			crr(_Ptr);
		}
	}
	
	/// <summary>
	/// Bounds-checked index: a position at or past size (last - first) calls cvs, which is relied
	/// on not to return. On an empty vector every position fails.
	/// </summary>
	internal static unsafe sbyte* cuv(std.wz* self, uint _Pos) {
		sbyte* _Ptr = default(sbyte*);
		_Ptr = *(sbyte**)self;
		if ((uint)(*(int*)((nint)self + 4)-(nint)_Ptr) <= _Pos) {
			cvs();
		}
		return (sbyte*)_Ptr+_Pos;
	}
	
	internal static unsafe uint cuw(std.wz* self) {
		return (uint)((int)*(sbyte**)((nint)self + 4)-(nint)(*(sbyte**)self));
	}
	
	internal static unsafe std.qj* cux(std.wz* self, std.qj* result) {
		*(sbyte**)result = *(sbyte**)((nint)self + 4);
		return result;
	}
	
	internal static unsafe std.qj* cuy(std.wz* self, std.qj* result) {
		*(sbyte**)result = *(sbyte**)self;
		return result;
	}
	
	internal static unsafe void cuz(std.wz* self) {
		cvt((sbyte*)self);
	}

	internal static unsafe eka.IStructMetaInfoRegistry* cvb(eka.xa* self) {
		eka.IStructMetaInfoRegistry* t = null;
		t = *(eka.IStructMetaInfoRegistry**)self;
		return t;
	}

	internal static unsafe app_core.facade.IServiceManager* cvd(eka.xb* self) {
		app_core.facade.IServiceManager* t = null;
		t = *(app_core.facade.IServiceManager**)self;
		return t;
	}
	
	internal static unsafe std.xc* cvf(std.xc* self) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	/// <summary>
	/// Counts above cvy's 536870911 go to cvw before any allocation is tried.
	/// </summary>
	internal static unsafe void cvg(std.wg* self, uint _Newcapacity) {
		if (_Newcapacity > 536870911u) {
			cvw();
		}
		cvx(self, _Newcapacity);
	}
	
	internal static unsafe eka.wh* cvh(std.wg* self, eka.wh* _Dest, uint _Count, std._Value_init_tag tag) {
		return cyt(_Dest, _Count, (std.wi*)self);
	}

	/// <summary>
	/// Detaches the pointer without releasing it; the caller now owns that reference.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionLegacy* cvi(eka.qc* self) {
		anti_phishing_facade.IMailSessionLegacy* t = null;
		anti_phishing_facade.IMailSessionLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionLegacy**)self;
		*(anti_phishing_facade.IMailSessionLegacy**)self = (anti_phishing_facade.IMailSessionLegacy*)null;
		t = (anti_phishing_facade.IMailSessionLegacy*)old;
		return t;
	}
	
	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy** cvj(eka.qb* self) {
		return (anti_phishing_facade.IMailSessionFactoryLegacy**)self;
	}
	
	internal static unsafe eka.qb* cvk(eka.qb* self) {
		*(int*)self = default(int);
		return self;
	}

	internal static unsafe eka.ITracer* cvl(eka.ff* self) {
		eka.ITracer* t = null;
		eka.ITracer* old = null;
		old = *(eka.ITracer**)self;
		*(eka.ITracer**)self = (eka.ITracer*)null;
		t = (eka.ITracer*)old;
		return t;
	}

	internal static unsafe void* cvn(eka.fg* self) {
		void* t = null;
		t = *(void**)self;
		return t;
	}

	internal static unsafe eka.fe* cvo(eka.ev* self) {
		return (eka.fe*)((nint)self + 8);
	}

	internal static unsafe eka.SerObjDescriptor* cvp(eka.ev* self) {
		eka.SerObjDescriptor* t = null;
		t = *(eka.SerObjDescriptor**)((nint)self + 4);
		return t;
	}
	
	internal static unsafe std.qj* cvq(std.qj* self, sbyte* ptr, std._Container_base0* container) {
		*(sbyte**)self = ptr;
		return self;
	}
	
	internal static unsafe std.xd* cvr(std.xd* self, sbyte* _Parg, std._Container_base0* _Pvector) {
		*(sbyte**)self = _Parg;
		return self;
	}

	internal static unsafe eka.IStructMetaInfoRegistry* cvu(eka.xa* self) {
		eka.IStructMetaInfoRegistry* t = null;
		t = *(eka.IStructMetaInfoRegistry**)self;
		return t;
	}

	internal static unsafe app_core.facade.IServiceManager* cvv(eka.xb* self) {
		app_core.facade.IServiceManager* t = null;
		t = *(app_core.facade.IServiceManager**)self;
		return t;
	}
	
	/// <summary>
	/// Resets first, last and end on a fresh block, so the vector ends up empty with room for
	/// _Newcapacity elements. The old block is not freed here, so any earlier one has to be
	/// released first. Example: capacity 4 sets end to newVec + 32.
	/// </summary>
	internal static unsafe void cvx(std.wg* self, uint _Newcapacity) {
		eka.wh* newVec = default(eka.wh*);
		newVec = cwe((std.wi*)self, _Newcapacity);
		*(eka.wh**)self = newVec;
		*(eka.wh**)((nint)self + 4) = newVec;
		*(eka.wh**)((nint)self + 8) = (eka.wh*)((_Newcapacity*8)+(nint)newVec);
	}
	
	internal static unsafe uint cvy(std.wg* self) {
		return 536870911u;
	}

	/// <summary>
	/// Swaps in newVal and returns the previous pointer without releasing it, so the caller must
	/// dispose of what it gets back.
	/// </summary>
	internal static unsafe anti_phishing_facade.IMailSessionLegacy* cvz(anti_phishing_facade.IMailSessionLegacy** val, anti_phishing_facade.IMailSessionLegacy* newVal) {
		anti_phishing_facade.IMailSessionLegacy* t = null;
		anti_phishing_facade.IMailSessionLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionLegacy**)val;
		*(anti_phishing_facade.IMailSessionLegacy**)val = (anti_phishing_facade.IMailSessionLegacy*)newVal;
		t = (anti_phishing_facade.IMailSessionLegacy*)old;
		return t;
	}

	internal static unsafe eka.ITracer* cwa(eka.ITracer** val, eka.ITracer* newVal) {
		eka.ITracer* t = null;
		eka.ITracer* old = null;
		old = *(eka.ITracer**)val;
		*(eka.ITracer**)val = (eka.ITracer*)newVal;
		t = (eka.ITracer*)old;
		return t;
	}
	
	internal static unsafe std.iq* cwb(std.wz* self) {
		return (std.iq*)self;
	}
	
	internal static unsafe void cwc(std.wz* self, sbyte* _First, sbyte* _Last) {
	}
	
	internal static unsafe std.wi* fcl(std.wg* self) {
		return (std.wi*)self;
	}
	
	internal static unsafe uint cwd(std.wi* allocator) {
		return 536870911u;
	}
	
	/// <summary>
	/// Element size is 8 bytes, so 536870911 (0x1FFFFFFF) is the largest count whose byte size
	/// still fits in 32 bits: 536870911 * 8 = 4294967288.
	/// </summary>
	internal static unsafe eka.wh* cwe(std.wi* self, uint _Count) {
		if (_Count > 536870911u) {
			ckx();
		}
		uint _Size;
		_Size = _Count*8u;
		void* _Ptr;
		// Blocks of 4096 bytes or more go through ckq and smaller ones through @new; a zero count
		// allocates nothing and yields null. Whatever frees the buffer has to follow the same size
		// split.
		if (_Size >= 4096u) {
			_Ptr = ckq(_Size);
		}
		else if (_Size != 0u) {
			_Ptr = @new(_Size);
		}
		else {
			_Ptr = null;
		}
		return (eka.wh*)_Ptr;
	}
	
	internal static unsafe std.iq* cwf(std.xf* self) {
		return (std.iq*)self;
	}
	
	internal static unsafe std.wi* fcm(std.wv* self) {
		return (std.wi*)self;
	}

	/// <summary>
	/// The attach overload takes p as given, with no extra reference added, so the caller hands
	/// over the reference it already holds.
	/// </summary>
	internal static unsafe eka.qc* cud(eka.qc* self, eka.attach_ref_t attach, anti_phishing_facade.IMailSessionLegacy* p) {
		*(anti_phishing_facade.IMailSessionLegacy**)self = (anti_phishing_facade.IMailSessionLegacy*)((anti_phishing_facade.IMailSessionLegacy*)p);
		return self;
	}

	internal static unsafe eka.ff* ctu(eka.ff* self, eka.attach_ref_t attach, eka.ITracer* p) {
		*(eka.ITracer**)self = (eka.ITracer*)((eka.ITracer*)p);
		return self;
	}

	internal static unsafe void cxj(eka.types.variant_t.init_variant_visitor* self, eka.types.gb* t) {
		dco(*(bool**)self, t);
	}

	internal static unsafe void cxl(eka.types.variant_t.init_variant_visitor* self, eka.types.ej* t) {
		dcq(*(double**)self, t);
	}

	internal static unsafe void cxn(eka.types.variant_t.init_variant_visitor* self, eka.ix* t) {
		dcs(*(datetime_t**)self, t);
	}

	internal static unsafe void cxp(eka.types.variant_t.init_variant_visitor* self, eka.types.fp* t) {
		dcu(*(eka.types.gb**)self, t);
	}

	internal static unsafe void cxt(eka.types.variant_t.init_variant_visitor* self, eka.fg* t) {
		dcy(*(void***)self, t);
	}

	/// <summary>
	/// Every variant accessor below points at offset 8, where the payload lives; offsets 0 to 7
	/// presumably hold the type tag. Reading through the wrong accessor reinterprets the bytes
	/// without any check.
	/// </summary>
	internal static unsafe datetime_t* cxv(eka.types.variant_t* self) {
		return (datetime_t*)((nint)self + 8);
	}

	internal static unsafe eka.xb* cxx(eka.xb* self, eka.xb* p) {
		app_core.facade.IServiceManager* t = null;
		app_core.facade.IServiceManager* old = null;
		old = *(app_core.facade.IServiceManager**)p;
		*(app_core.facade.IServiceManager**)p = (app_core.facade.IServiceManager*)null;
		t = (app_core.facade.IServiceManager*)old;
		*(app_core.facade.IServiceManager**)self = (app_core.facade.IServiceManager*)t;
		return self;
	}

	internal static unsafe eka.xa* cxz(eka.xa* self, eka.xa* p) {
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
	/// part at offset 8 that cvo and ddo return.
	/// </summary>
	internal static unsafe eka.wx* cya(eka.wx* self, anti_phishing_facade.Settings* objectPtr, eka.SerObjDescriptor* descr, eka.IAllocator* allocator) {
		*(eka.Serializable**)self = (eka.Serializable*)objectPtr;
		*(eka.SerObjDescriptor**)((nint)self + 4) = (eka.SerObjDescriptor*)descr;
		dkw((eka.fe*)((nint)self + 8), allocator);
		return self;
	}

	internal static unsafe eka.qb* cyd(eka.qb* self, eka.qb* p) {
		anti_phishing_facade.IMailSessionFactoryLegacy* t = null;
		anti_phishing_facade.IMailSessionFactoryLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionFactoryLegacy**)p;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)p = (anti_phishing_facade.IMailSessionFactoryLegacy*)null;
		t = (anti_phishing_facade.IMailSessionFactoryLegacy*)old;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)self = (anti_phishing_facade.IMailSessionFactoryLegacy*)t;
		return self;
	}

	internal static unsafe void cue(System.String @string, eka.types.gb* outputString) {
		System.String __string = default(System.String);
		// A null managed string is sent to native code as an empty string, never as a null
		// pointer.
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
		czw(outputString, _ptr_string, _ptr_stringLength);
		// czw must copy the bytes before this point, because the HGlobal buffer is freed right
		// after the call and outputString must not keep a pointer into it.
		System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)(void*)_ptr_string);
	}

	internal static unsafe void cye(System.String condition, sbyte* message) {
		if(condition == null) throw new System.ArgumentException(new System.String(message));
	}
	
	internal static unsafe std.wi* cyg(std.wi* _Arg) {
		return _Arg;
	}

	internal static unsafe anti_phishing_facade.IMailSessionLegacy* cyh(anti_phishing_facade.IMailSessionLegacy* @object) {
		return @object;
	}
	
	internal static unsafe void cyj(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* p) {
		cre((eka.types.gb*)((nint)p + 16));
	}
	
	internal static unsafe void cyk(anti_phishing_facade.DetectedPhishingUrlInfo* begin, anti_phishing_facade.DetectedPhishingUrlInfo* end) {
		anti_phishing_facade.DetectedPhishingUrlInfo* current = default(anti_phishing_facade.DetectedPhishingUrlInfo*);
		current = begin;
		if((nint)begin != (nint)end) {
		do {
			cre((eka.types.gb*)current);
			current = (anti_phishing_facade.DetectedPhishingUrlInfo*)((nint)current + 36);
		} while((nint)current != (nint)end);
		}
	}
	
	internal static unsafe eka.wh* cyl(eka.wh* _Ptr) {
		return _Ptr;
	}

	internal static unsafe sbyte* cyn(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}
	
	internal static unsafe std.xg* cyo(std.xg* _Val) {
		return _Val;
	}
	
	internal static unsafe std.xf* cyp(std.xf* self, std._One_then_variadic_args_t tag, std.iq* _Val1) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	internal static unsafe void cyv(sbyte* _First, sbyte* _Last, std.iq* _Al) {
	}
	
	/// <summary>
	/// Turns an element count into a byte count for 8-byte elements, with the same overflow guard
	/// as cwe, e.g. 3 -&gt; 24.
	/// </summary>
	internal static uint cyw(uint _Count) {
		if (_Count > 536870911u) {
			ckx();
		}
		return _Count << 3;
	}

	internal static unsafe eka.wh* cyy(std.xh* self) {
		eka.wh* _Dest = null;
		_Dest = *(eka.wh**)((nint)self + 4);
		*(eka.wh**)self = (eka.wh*)_Dest;
		return _Dest;
	}
	
	internal static unsafe std.xh* cza(std.xh* self, eka.wh* _Dest, std.wi* _Al_) {
		*(eka.wh**)self = (eka.wh*)_Dest;
		*(eka.wh**)((nint)self + 4) = (eka.wh*)_Dest;
		*(std.wi**)((nint)self + 8) = (std.wi*)_Al_;
		return self;
	}
	
	internal static unsafe void czb(std.xi* self) {
		uint _Ptr;
		_Ptr = (uint)(*(int*)self);
		if (_Ptr != 0u) {
			cvt((void*)_Ptr);
		}
	}
	
	internal static unsafe std.xg* czc(std.xg* self) {
		*(int*)self = default(int);
		*(int*)((nint)self + 4) = default(int);
		*(int*)((nint)self + 8) = default(int);
		return self;
	}
	
	/// <summary>
	/// Byte vector: the capacity is capped at int.MaxValue, so that differences between pointers
	/// still fit in the int casts used elsewhere.
	/// </summary>
	internal static unsafe void czd(std.wz* self, uint _Newcapacity) {
		if (_Newcapacity > 2147483647u) {
			czo();
		}
		czp(self, _Newcapacity);
	}
	
	internal static unsafe eka.IStructMetaInfoRegistry* czf(eka.xa* self) {
		eka.IStructMetaInfoRegistry* t = null;
		eka.IStructMetaInfoRegistry* old = null;
		old = *(eka.IStructMetaInfoRegistry**)self;
		*(eka.IStructMetaInfoRegistry**)self = (eka.IStructMetaInfoRegistry*)null;
		t = (eka.IStructMetaInfoRegistry*)old;
		return t;
	}
	
	internal static unsafe eka.IStructMetaInfoRegistry** czg(eka.xa* self) {
		return (eka.IStructMetaInfoRegistry**)self;
	}
	
	internal static unsafe eka.xa* czh(eka.xa* self) {
		*(int*)self = default(int);
		return self;
	}

	internal static unsafe app_core.facade.IServiceManager* czi(eka.xb* self) {
		app_core.facade.IServiceManager* t = null;
		app_core.facade.IServiceManager* old = null;
		old = *(app_core.facade.IServiceManager**)self;
		*(app_core.facade.IServiceManager**)self = (app_core.facade.IServiceManager*)null;
		t = (app_core.facade.IServiceManager*)old;
		return t;
	}
	
	internal static unsafe app_core.facade.IServiceManager** czj(eka.xb* self) {
		return (app_core.facade.IServiceManager**)self;
	}
	
	internal static unsafe eka.xb* czk(eka.xb* self) {
		*(int*)self = default(int);
		return self;
	}

	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* czm(eka.qb* self) {
		anti_phishing_facade.IMailSessionFactoryLegacy* t = null;
		anti_phishing_facade.IMailSessionFactoryLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionFactoryLegacy**)self;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)self = (anti_phishing_facade.IMailSessionFactoryLegacy*)null;
		t = (anti_phishing_facade.IMailSessionFactoryLegacy*)old;
		return t;
	}
	
	internal static unsafe eka.types.gb* czn(eka.types.gb* self, sbyte* s, uint n) {
		czw(self, s, n);
		return self;
	}
	
	/// <summary>
	/// Same size split as cwe, but with 1-byte elements the capacity equals the byte count.
	/// </summary>
	internal static unsafe void czp(std.wz* self, uint _Newcapacity) {
		void* newVec;
		sbyte** last = (sbyte**)((nint)self + 4);
		nint end = (nint)self + 8;
		if (_Newcapacity >= 4096u) {
			newVec = ckq(_Newcapacity);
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
	
	internal static unsafe uint czq(std.wz* self) {
		return 2147483647u;
	}

	internal static unsafe eka.IStructMetaInfoRegistry* czr(eka.IStructMetaInfoRegistry** val, eka.IStructMetaInfoRegistry* newVal) {
		eka.IStructMetaInfoRegistry* t = null;
		eka.IStructMetaInfoRegistry* old = null;
		old = *(eka.IStructMetaInfoRegistry**)val;
		*(eka.IStructMetaInfoRegistry**)val = (eka.IStructMetaInfoRegistry*)newVal;
		t = (eka.IStructMetaInfoRegistry*)old;
		return t;
	}

	internal static unsafe app_core.facade.IServiceManager* czs(app_core.facade.IServiceManager** val, app_core.facade.IServiceManager* newVal) {
		app_core.facade.IServiceManager* t = null;
		app_core.facade.IServiceManager* old = null;
		old = *(app_core.facade.IServiceManager**)val;
		*(app_core.facade.IServiceManager**)val = (app_core.facade.IServiceManager*)newVal;
		t = (app_core.facade.IServiceManager*)old;
		return t;
	}

	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* czu(anti_phishing_facade.IMailSessionFactoryLegacy** val, anti_phishing_facade.IMailSessionFactoryLegacy* newVal) {
		anti_phishing_facade.IMailSessionFactoryLegacy* t = null;
		anti_phishing_facade.IMailSessionFactoryLegacy* old = null;
		old = *(anti_phishing_facade.IMailSessionFactoryLegacy**)val;
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)val = (anti_phishing_facade.IMailSessionFactoryLegacy*)newVal;
		t = (anti_phishing_facade.IMailSessionFactoryLegacy*)old;
		return t;
	}
	
	internal static unsafe void czv(eka.xj* self) {
	}
	
	internal static unsafe void czx(ReadableManagedStreamToNativeIioAdapter* self) {
		czy((msclr.xk*)((nint)self + 4));
	}
	
	internal static unsafe std.iq* fcn(std.wz* self) {
		return (std.iq*)self;
	}

	/// <summary>
	/// Converts the stored int back into a GCHandle and frees it, then zeroes the slot so that a
	/// second call cannot free the same handle again.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe void czy(msclr.xk* self) {
		System.IntPtr ptr = new System.IntPtr(*(int*)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
		handle.Free();
		*(int*)self = default(int);
	}
	
	internal static unsafe void czz(eka.types.gb* self, uint new_size) {
		uint size = (uint)(*(int*)((nint)self + 4));
		if (new_size > size) {
			daa(self, 0, new_size-size, 0u, size);
		}
		else {
			*(int*)((nint)self + 4) = (int)new_size;
		}
	}
	
	internal static unsafe std.iq* fco(std.xf* self) {
		return (std.iq*)self;
	}

	internal static unsafe eka.ITracer* dab(eka.ITracer* @object) {
		return @object;
	}

	internal static unsafe eka.types.null_t* dad(eka.types.variant_t* self) {
		return (eka.types.null_t*)((nint)self + 8);
	}

	internal static unsafe eka.types.null_t** dae(eka.types.variant_t* self) {
		return (eka.types.null_t**)((nint)self + 8);
	}

	internal static unsafe eka.types.empty_t* daf(eka.types.variant_t* self) {
		return (eka.types.empty_t*)((nint)self + 8);
	}

	internal static unsafe eka.types.empty_t** dag(eka.types.variant_t* self) {
		return (eka.types.empty_t**)((nint)self + 8);
	}

	internal static unsafe bool* dah(eka.types.variant_t* self) {
		return (bool*)((nint)self + 8);
	}

	internal static unsafe bool** dai(eka.types.variant_t* self) {
		return (bool**)((nint)self + 8);
	}

	internal static unsafe sbyte* daj(eka.types.variant_t* self) {
		return (sbyte*)((nint)self + 8);
	}

	internal static unsafe sbyte** dak(eka.types.variant_t* self) {
		return (sbyte**)((nint)self + 8);
	}

	internal static unsafe short* dal(eka.types.variant_t* self) {
		return (short*)((nint)self + 8);
	}

	internal static unsafe short** dam(eka.types.variant_t* self) {
		return (short**)((nint)self + 8);
	}

	internal static unsafe int* dan(eka.types.variant_t* self) {
		return (int*)((nint)self + 8);
	}

	internal static unsafe int** dao(eka.types.variant_t* self) {
		return (int**)((nint)self + 8);
	}

	internal static unsafe long* dap(eka.types.variant_t* self) {
		return (long*)((nint)self + 8);
	}

	internal static unsafe long** daq(eka.types.variant_t* self) {
		return (long**)((nint)self + 8);
	}

	internal static unsafe byte* dar(eka.types.variant_t* self) {
		return (byte*)((nint)self + 8);
	}

	internal static unsafe byte** das(eka.types.variant_t* self) {
		return (byte**)((nint)self + 8);
	}

	internal static unsafe ushort* dat(eka.types.variant_t* self) {
		return (ushort*)((nint)self + 8);
	}

	internal static unsafe ushort** dau(eka.types.variant_t* self) {
		return (ushort**)((nint)self + 8);
	}

	internal static unsafe uint* dav(eka.types.variant_t* self) {
		return (uint*)((nint)self + 8);
	}

	internal static unsafe uint** daw(eka.types.variant_t* self) {
		return (uint**)((nint)self + 8);
	}

	internal static unsafe ulong* dax(eka.types.variant_t* self) {
		return (ulong*)((nint)self + 8);
	}

	internal static unsafe ulong** day(eka.types.variant_t* self) {
		return (ulong**)((nint)self + 8);
	}

	internal static unsafe double* daz(eka.types.variant_t* self) {
		return (double*)((nint)self + 8);
	}

	internal static unsafe double** dba(eka.types.variant_t* self) {
		return (double**)((nint)self + 8);
	}

	internal static unsafe datetime_t** dbb(eka.types.variant_t* self) {
		return (datetime_t**)((nint)self + 8);
	}

	internal static unsafe eka.types.gb* dbc(eka.types.variant_t* self) {
		return (eka.types.gb*)((nint)self + 8);
	}

	internal static unsafe eka.types.gb** dbd(eka.types.variant_t* self) {
		return (eka.types.gb**)((nint)self + 8);
	}

	internal static unsafe eka.types.ej* dbe(eka.types.variant_t* self) {
		return (eka.types.ej*)((nint)self + 8);
	}

	internal static unsafe eka.types.ej** dbf(eka.types.variant_t* self) {
		return (eka.types.ej**)((nint)self + 8);
	}

	internal static unsafe eka.ix* dbg(eka.types.variant_t* self) {
		return (eka.ix*)((nint)self + 8);
	}

	internal static unsafe eka.ix** dbh(eka.types.variant_t* self) {
		return (eka.ix**)((nint)self + 8);
	}

	internal static unsafe eka.types.fp* dbi(eka.types.variant_t* self) {
		return (eka.types.fp*)((nint)self + 8);
	}

	internal static unsafe eka.types.fp** dbj(eka.types.variant_t* self) {
		return (eka.types.fp**)((nint)self + 8);
	}

	internal static unsafe eka.types.wa* dbk(eka.types.variant_t* self) {
		return (eka.types.wa*)((nint)self + 8);
	}

	internal static unsafe eka.types.wa** dbl(eka.types.variant_t* self) {
		return (eka.types.wa**)((nint)self + 8);
	}

	internal static unsafe eka.fg* dbm(eka.types.variant_t* self) {
		return (eka.fg*)((nint)self + 8);
	}

	internal static unsafe eka.fg** dbn(eka.types.variant_t* self) {
		return (eka.fg**)((nint)self + 8);
	}

	internal static unsafe eka.xb* cxx(eka.xb* self, eka.attach_ref_t attach, app_core.facade.IServiceManager* p) {
		*(app_core.facade.IServiceManager**)self = (app_core.facade.IServiceManager*)((app_core.facade.IServiceManager*)p);
		return self;
	}

	internal static unsafe eka.xa* cxz(eka.xa* self, eka.attach_ref_t attach, eka.IStructMetaInfoRegistry* p) {
		*(eka.IStructMetaInfoRegistry**)self = (eka.IStructMetaInfoRegistry*)((eka.IStructMetaInfoRegistry*)p);
		return self;
	}

	internal static unsafe eka.qb* cyd(eka.qb* self, eka.attach_ref_t attach, anti_phishing_facade.IMailSessionFactoryLegacy* p) {
		*(anti_phishing_facade.IMailSessionFactoryLegacy**)self = (anti_phishing_facade.IMailSessionFactoryLegacy*)((anti_phishing_facade.IMailSessionFactoryLegacy*)p);
		return self;
	}

	internal static unsafe eka.types.gb* ddd(eka.types.gb* self, std.qj first, std.qj last) {
		std.forward_iterator_tag iteratorCategory = default(std.forward_iterator_tag);
		dfi(self, first, last, iteratorCategory);
		return self;
	}

	internal static unsafe anti_phishing_facade.IMailSessionLegacy* dde(std.ax tag, anti_phishing_facade.IMailSessionLegacy* @object, eka.mpl_v2.qk marker) {
		return @object;
	}
	
	internal static unsafe void ddf(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* p) {
		cre((eka.types.gb*)((nint)p + 16));
	}
	
	internal static unsafe void ddg(anti_phishing_facade.DetectedPhishingUrlInfo* begin, anti_phishing_facade.DetectedPhishingUrlInfo* end) {
		anti_phishing_facade.DetectedPhishingUrlInfo* current = default(anti_phishing_facade.DetectedPhishingUrlInfo*);
		current = begin;
		if((nint)begin != (nint)end) {
		do {
			cre((eka.types.gb*)current);
			current = (anti_phishing_facade.DetectedPhishingUrlInfo*)((nint)current + 36);
		} while((nint)current != (nint)end);
		}
	}

	internal static unsafe sbyte* ddh(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}

	/// <summary>
	/// Leaves the reference count untouched and returns it as given.
	/// </summary>
	internal static unsafe uint ddk(ReadableManagedStreamToNativeIioAdapter* obj, uint refs, void* context) {
		return refs;
	}

	/// <summary>
	/// Destructor thunk: the string at offset 16 is always released, and the 56-byte block is freed
	/// only when bit 0 of flags is set, so in-place destruction leaves the storage alone.
	/// </summary>
	internal static unsafe void* ddl(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* self, uint flags) {
		cre((eka.types.gb*)((nint)self + 16));
		if((flags & 1u) != 0u) {
			delete(self, 56u);
		}
		return self;
	}
	
	internal static unsafe void ddm(cf.services.anti_phishing.heuristic.HeuristicVerdictInfo* self) {
		cre((eka.types.gb*)((nint)self + 16));
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ddn(eka.wx* self) {
		eka.Serializable* t = null;
		t = *(eka.Serializable**)self;
		return t != null ? true : false;
	}

	internal static unsafe eka.fe* ddo(eka.wx* self) {
		return (eka.fe*)((nint)self + 8);
	}

	internal static unsafe eka.SerObjDescriptor* ddp(eka.wx* self) {
		eka.SerObjDescriptor* t = null;
		t = *(eka.SerObjDescriptor**)((nint)self + 4);
		return t;
	}

	internal static unsafe anti_phishing_facade.Settings* ddq(eka.wx* self) {
		anti_phishing_facade.Settings* t = null;
		t = *(anti_phishing_facade.Settings**)self;
		return t;
	}

	internal static unsafe eka.ITracer* ddr(std.ax tag, eka.ITracer* @object, eka.mpl_v2.dz marker) {
		return @object;
	}

	internal static unsafe void det(eka.types.gb* @out, eka.types.gb* @in) {
		crd(@out, @in);
	}

	internal static unsafe void dev(eka.types.ej* @out, eka.types.ej* @in) {
		bwx(@out, @in);
	}

	internal static unsafe void dex(eka.ix* @out, eka.ix* @in) {
		dkp(@out, @in);
	}

	internal static unsafe void dez(eka.types.fp* @out, eka.types.fp* @in) {
		bvs(@out, @in);
	}

	internal static unsafe app_core.facade.IServiceManager* dff(app_core.facade.IServiceManager* @object) {
		return @object;
	}

	internal static unsafe eka.IStructMetaInfoRegistry* dfg(eka.IStructMetaInfoRegistry* @object) {
		return @object;
	}

	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* dfh(anti_phishing_facade.IMailSessionFactoryLegacy* @object) {
		return @object;
	}
	
	internal static unsafe void dfj(anti_phishing_facade.DetectedPhishingUrlInfo* p) {
		cre((eka.types.gb*)p);
	}
	
	internal static unsafe sbyte* dfk(sbyte* begin, sbyte* end,
		sbyte* @out) {
		uint size;
		size = (uint)(int)((nint)end - (nint)begin);
		if (size != 0u) {
			memmove((void*)@out, (void*)begin, size);
		}
		return (sbyte*)((int)size+(nint)@out);
	}
	
	/// <summary>
	/// Same scheme for a 36-byte record whose string sits at offset 0.
	/// </summary>
	internal static unsafe void* dfo(anti_phishing_facade.DetectedPhishingUrlInfo* self, uint flags) {
		cre((eka.types.gb*)self);
		if((flags & 1u) != 0u) {
			delete(self, 36u);
		}
		return self;
	}
	
	internal static unsafe std.qj* dfp(std.qj* self) {
		*(sbyte**)self = *(sbyte**)self+1;
		return self;
	}

	internal static unsafe sbyte* dfq(std.qj* self) {
		sbyte* t = null;
		t = *(sbyte**)self;
		return t;
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool dfr(std.xd* self, std.xd* _Right) {
		return (byte)(*(sbyte**)self != *(sbyte**)_Right ? 1 : 0) != 0;
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool dfu(std.xd* self, std.xd* _Right) {
		return (byte)(*(sbyte**)self == *(sbyte**)_Right ? 1 : 0) != 0;
	}
	
	internal static unsafe std.xd* dfv(std.xd* self) {
		*(sbyte**)self = *(sbyte**)self+1;
		return self;
	}

	internal static unsafe sbyte* dfw(std.xd* self) {
		sbyte* t = null;
		t = *(sbyte**)self;
		return t;
	}
	
	internal static unsafe void dfx(eka.wh* self) {
	}
	
	internal static unsafe void dfz(std.xd* self, std.xd* _Right) {
	}

	internal static unsafe int dga(eka.xj* self) {
		return 0;
	}

	internal static unsafe void dhc(eka.types.gb* @out, eka.types.gb* @in) {
		crd(@out, @in);
	}

	internal static unsafe void dhe(eka.types.ej* @out, eka.types.ej* @in) {
		bwx(@out, @in);
	}

	internal static unsafe void dhg(eka.ix* @out, eka.ix* @in) {
		dkp(@out, @in);
	}

	internal static unsafe void dhi(eka.types.fp* @out, eka.types.fp* @in) {
		bvs(@out, @in);
	}

	internal static unsafe app_core.facade.IServiceManager* dho(std.ax tag, app_core.facade.IServiceManager* @object, eka.mpl_v2.ql marker) {
		return @object;
	}

	internal static unsafe eka.IStructMetaInfoRegistry* dhp(std.ax tag, eka.IStructMetaInfoRegistry* @object, eka.mpl_v2.qm marker) {
		return @object;
	}

	internal static unsafe anti_phishing_facade.IMailSessionFactoryLegacy* dhq(std.ax tag, anti_phishing_facade.IMailSessionFactoryLegacy* @object, eka.mpl_v2.qn marker) {
		return @object;
	}
	
	internal static unsafe uint dhs(sbyte* begin, sbyte* end) {
		return (uint)(int)((nint)end - (nint)begin);
	}
	
	/// <summary>
	/// Distance in bytes between two byte iterators, truncated to int, which is enough for buffers
	/// capped at int.MaxValue.
	/// </summary>
	internal static unsafe int dhu(std.xd* self, std.xd* _Right) {
		return (int)((*(sbyte**)self) - (*(sbyte**)_Right));
	}

	internal static unsafe eka.IObject* dhv(eka.IObject* @object) {
		return @object;
	}

	internal static unsafe void diw(eka.types.gb* @out, eka.types.gb* @in) {
		crd(@out, @in);
	}

	internal static unsafe void diy(eka.types.ej* @out, eka.types.ej* @in) {
		bwx(@out, @in);
	}

	internal static unsafe void dja(eka.ix* @out, eka.ix* @in) {
		dkp(@out, @in);
	}

	internal static unsafe void djc(eka.types.fp* @out, eka.types.fp* @in) {
		bvs(@out, @in);
	}

	internal static unsafe eka.IObject* dkq(eka.ix* self) {
		eka.IObject* t = null;
		t = *(eka.IObject**)self;
		return t;
	}

	internal static unsafe eka.IObject* dks(std.ax tag, eka.IObject* @object, eka.mpl_v2.eg marker) {
		return @object;
	}

	internal static unsafe void dku(std._Iterator_base0* self, void* unused) {
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool EKA_SUCCEEDED(int res) {
		return res >= 0 ? true : false;
	}


	/// <summary>
	/// Default mail configuration: the fields at offsets 0 and 4 get 3 and 1, and the flag at
	/// offset 8 is true.
	/// </summary>
	internal static unsafe anti_phishing_facade.Configuration* cnq(anti_phishing_facade.Configuration* self) {
		*(int*)self = 3;
		*(int*)((nint)self + 4) = 1;
		*(bool*)((nint)self + 8) = true;
		return self;
	}
	
	/// <summary>
	/// Default link (HTTP) configuration: the same numbers as cnq, except that the flag at offset 8
	/// is false.
	/// </summary>
	internal static unsafe anti_phishing_facade.HttpConfiguration* dkx(anti_phishing_facade.HttpConfiguration* self) {
		*(int*)self = 3;
		*(int*)((nint)self + 4) = 1;
		*(bool*)((nint)self + 8) = false;
		return self;
	}

	internal static unsafe anti_phishing_facade.IPlainUrlAnalyzerLegacy* dla(eka.yc* self) {
		anti_phishing_facade.IPlainUrlAnalyzerLegacy* t = null;
		t = *(anti_phishing_facade.IPlainUrlAnalyzerLegacy**)self;
		return t;
	}
	
	internal static unsafe anti_phishing_facade.IPlainUrlAnalyzerLegacy** dlb(eka.yc* self) {
		return (anti_phishing_facade.IPlainUrlAnalyzerLegacy**)self;
	}
	
	internal static unsafe eka.yc* dld(eka.yc* self) {
		*(int*)self = default(int);
		return self;
	}
	
	internal static unsafe eka.wj* dlf(eka.wj* self, anti_phishing_facade.Configuration.KsnStatisticsModeValue value) {
		*(anti_phishing_facade.Configuration.KsnStatisticsModeValue*)self = value;
		return self;
	}

}
