/*
 * Provides low-level helpers over raw native memory in which every pointer is held as a 32-bit
 * word. They cover character and pointer moves, byte allocation that over-aligns large blocks,
 * checks on buffers whose characters sit either inline or behind a pointer, and fixed-offset
 * accessors into native model records. ToCloudServiceDetails and ToAccountContact read those same
 * offsets to copy native records into managed objects through ToManagedString and
 * ToManagedDictionary. The remaining helpers wrap Win32 and COM calls for critical sections,
 * BSTRs, VARIANTs, handles, registry keys, heaps and dates, and return HRESULT-style ints or pass
 * failures to blq. AllocateBytes and DeallocateBytes must receive the same count and element size
 * so the header written for a large block is found again on release.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// The word at offset 4 holds the previous count object and goes to bgv when non-zero. That
    /// release happens before the overwrite because the old value would be lost afterwards; offset
    /// 4 then takes the new rep and offset 0 the new pointer.
    /// </summary>
    internal static unsafe void SetPtrRep(std.dl* self, SageInvoiceIntegrationClientWrapper.Model.ErrorResponse* _Other_ptr, std._Ref_count_base* _Other_rep) {
        uint oldRep = (uint)(*(int*)((nint)self + 4));
        if (oldRep != 0u) {
            bgv(oldRep);
        }
        *(int*)((nint)self + 4) = (int)_Other_rep;
        *(int*)self = (int)_Other_ptr;
    }
    internal static unsafe void delete(void* pointer, void* place) {
    }
    internal static unsafe sbyte* ForwardChar(sbyte* _Arg) {
        return _Arg;
    }
    internal static unsafe void SwapChar(sbyte* _Left, sbyte* _Right) {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }
    /// <summary>
    /// Both iterator-tracking helpers have empty bodies, so calling them has no effect on the
    /// container or iterator.
    /// </summary>
    internal static unsafe void OrphanAll(std._Container_base0* self) {
    }
    internal static unsafe void AdoptIterator(std._Iterator_base0* self, void* parent) {
    }
    /// <summary>
    /// These allocator helpers return their argument or self unchanged and perform no copying or
    /// conversion of allocator state.
    /// </summary>
    internal static unsafe std.ea* MoveAllocator(std.ea* _Arg) {
        return _Arg;
    }
    internal static unsafe std.ea* InitAllocator(std.ea* self, std.ea* _Right) {
        return self;
    }
    internal static unsafe std.ea* ForwardAllocator(std.ea* _Arg) {
        return _Arg;
    }
    internal static unsafe std.dz* ForwardCharAllocator(std.dz* _Arg) {
        return _Arg;
    }
    internal static unsafe std.ea* ConvertAllocator(std.ea* self, std.dz* _Right) {
        return self;
    }
    [SpecialName]
    internal static unsafe std.dz* InitCharAllocator(std.dz* self, std.dz* other) {
        return self;
    }
    internal static unsafe std.dz* CopyCharAllocator(std.dz* self, std.dz* _Al) {
        return self;
    }
    /// <summary>
    /// Ignores self and nil and hands back the caller's result pointer as is.
    /// </summary>
    internal static unsafe std.ea* SelectOnCopy(std.ea* self, std.ea* result, std._Nil nil) {
        return result;
    }
    internal static unsafe std.dz* InitCharAllocator(std.dz* self) {
        return self;
    }
    internal static unsafe std.ea* InitAllocator(std.ea* self) {
        return self;
    }
    /// <summary>
    /// The string buffer setup returns self untouched, and the destroy helpers that follow have
    /// empty bodies, so none of them release a character buffer.
    /// </summary>
    internal static unsafe std.cs._Bxty* InitStringBuffer(std.cs._Bxty* self) {
        return self;
    }
    internal static unsafe void DestroyStringBuffer(std.cs._Bxty* self) {
    }
    internal static unsafe void DestroyStringVal(std.cs* self) {
    }
    internal static unsafe void DestroyStringPair(std.ed* self) {
    }
    internal static unsafe void DestroyStringStorage(std.ec* self) {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInside(std.bv* self, sbyte* _Ptr) {
        // A null pointer is never inside. Otherwise the word at offset 20 decides where the
        // characters start: at 16 or more, the first word is a pointer to them; below 16, they sit
        // inline starting at self.
        if (_Ptr != null) {
            sbyte* end, start;
            uint reserved = (uint)(*(int*)((nint)self + 20));
            if (16u <= reserved) {
                start = (sbyte*)*(int*)self;
            } else {
                start = (sbyte*)self;
            }
            if ((nuint)_Ptr >= (nuint)start) {
                if (16u <= reserved) {
                    end = (sbyte*)*(int*)self;
                } else {
                    end = (sbyte*)self;
                }
                // The end is exclusive: start plus the count at offset 16. With start 4096 and
                // count 5, pointers 4096 through 4100 are inside and 4101 is not.
                if ((nuint)(*(int*)((nint)self + 16) + (nint)end) > (nuint)_Ptr) {
                    return true;
                }
            }
        }
        return false;
    }
    internal static unsafe uint ClampSuffixSize(std.bv* self, uint _Off, uint _Size) {
        // Clamps _Size to the characters left after _Off, using the count at offset 16. With count
        // 10, _Off 7 and _Size 5 the result is 3. _Off must not exceed the count, or the unsigned
        // subtraction wraps to a huge value and _Size comes back unchanged.
        uint remaining = (uint)(*(int*)((nint)self + 16)) - _Off;
        uint result;
        if (_Size > remaining) {
            result = remaining;
        } else {
            result = _Size;
        }
        return result;
    }
    internal static unsafe uint* GetSizeField(std.ec* self) {
        // Offset 16 is the same count word that IsInside and ClampSuffixSize read.
        return (uint*)((nint)self + 16);
    }
    internal static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count) {
        sbyte* result;
        // A zero count skips memmove and returns the destination directly; otherwise memmove's
        // return value, the destination, is passed back, and overlapping ranges are allowed.
        if (_Count == 0u) {
            result = _First1;
        } else {
            result = (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
        }
        return result;
    }
    internal static unsafe std.cs* GetStringValFromPair(std.ed* self) {
        return (std.cs*)self;
    }
    internal static unsafe std.cs* GetStringVal(std.ec* self) {
        return (std.cs*)self;
    }
    internal static unsafe uint CharAllocatorMaxSize(std.dz* self) {
        return uint.MaxValue;
    }
    internal static unsafe uint AllocatorTraitsMaxSize(std.dz* _Al) {
        return uint.MaxValue;
    }
    internal static unsafe uint AllocatorMaxSize(std.ea* self, std._Nil nil) {
        return uint.MaxValue;
    }
    internal static unsafe std.ea* GetAllocatorFromPair(std.ed* self) {
        return (std.ea*)self;
    }
    internal static unsafe std.ea* GetAllocator(std.ec* self) {
        return (std.ea*)self;
    }
    internal static unsafe uint StringMaxSize(std.bv* self) {
        // One less than uint.MaxValue, the limit the allocator helpers above report.
        return 4294967294u;
    }
    internal static unsafe void* AllocateBytes(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation) {
        // A zero count returns null without allocating anything.
        if (_Count == 0u) {
            return null;
        }
        // The division test catches byte totals that would overflow 32 bits before the multiply
        // happens. With _Sz 8, counts up to 536870911 pass. _Sz must be non-zero or this divides
        // by zero.
        if (uint.MaxValue / _Sz < _Count) {
            ebg();
        }
        void* result;
        uint byteCount = _Count * _Sz;
        // Aligned requests of 4096 bytes or more are padded by 35 bytes. The padding leaves room
        // to round up to a 32-byte boundary with a 4-byte header below the result.
        if (_Try_aligned_allocation && 4096u <= byteCount) {
            uint rawBlock;
            uint paddedCount = byteCount + 35u;
            // If adding 35 wrapped past 32 bits, the padded size would be smaller than the
            // original, so that case goes to ebg.
            if (paddedCount <= byteCount) {
                ebg();
            }
            rawBlock = (uint)@new(paddedCount);
            // A zero block from @new is treated as failure and reported through
            // _invalid_parameter_noinfo_noreturn.
            if (rawBlock == 0u) {
                _invalid_parameter_noinfo_noreturn();
            }
            // Rounds up to a multiple of 32 and stores the raw block address in the word just
            // below. Raw 1000 gives 1035 & ~31 = 1024, with 1000 kept at 1020. The result always
            // lands between raw+4 and raw+35, so the header stays inside the block.
            result = (void*)(rawBlock + 35u & 4294967264u);
            *(int*)((nint)result - 4) = (int)rawBlock;
        } else {
            result = @new(byteCount);
            if (result == null) {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return result;
    }
    /// <summary>
    /// Both character allocators ask for one-byte elements with alignment enabled, so buffers of
    /// 4096 bytes or more take the padded path that DeallocateChars expects.
    /// </summary>
    internal static unsafe sbyte* AllocateChars(std.dz* self, uint _Count) {
        return (sbyte*)AllocateBytes(_Count, 1u, true);
    }
    internal static unsafe sbyte* AllocateCharsFrom(std.ea* self, uint _Count) {
        return (sbyte*)AllocateBytes(_Count, 1u, true);
    }
    /// <summary>
    /// Placement form that ignores _Size and returns the caller-supplied storage as the object
    /// address.
    /// </summary>
    internal static unsafe void* @new(uint _Size, void* _Where) {
        return _Where;
    }
    internal static unsafe void ConstructPointer(std.dz* self, sbyte** _Ptr, sbyte** value) {
        // Copies the 32-bit pointer value into the slot only when the slot is non-null. The two
        // variants below behave identically.
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)value;
        }
    }
    internal static unsafe void TraitsConstructPointer(std.dz* _Al, sbyte** _Ptr, sbyte** value) {
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)value;
        }
    }
    internal static unsafe sbyte** ForwardPointer(sbyte** _Arg) {
        return _Arg;
    }
    internal static unsafe void AllocatorConstructPointer(std.ea* self, sbyte** _Ptr, sbyte** value) {
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)value;
        }
    }
    /// <summary>
    /// Pointer destruction has no work to do, so all three variants have empty bodies.
    /// </summary>
    internal static unsafe void DestroyPointer(std.dz* self, sbyte** _Ptr) {
    }
    internal static unsafe void TraitsDestroyPointer(std.dz* _Al, sbyte** _Ptr) {
    }
    internal static unsafe void AllocatorDestroyPointer(std.ea* self, sbyte** _Ptr) {
    }
    internal static unsafe sbyte** MovePointer(sbyte** _Val) {
        return _Val;
    }
    internal static unsafe std.cs._Bxty* GetBuffer(std.ec* self) {
        return (std.cs._Bxty*)self;
    }
    internal static unsafe void DeallocateBytes(void* _Ptr, uint _Count, uint _Sz) {
        // Uses the same overflow test as AllocateBytes. The caller must pass the original count
        // and size because the 4096-byte threshold decides whether a header is read.
        if (_Count > uint.MaxValue / _Sz) {
            _invalid_parameter_noinfo_noreturn();
        }
        // A large block must be 32-byte aligned, and the word below it must hold a lower address
        // that is 4 to 35 bytes away, exactly the range AllocateBytes produces. Pointer 1024 with
        // header 1000 gives a gap of 24. Any other value goes to
        // _invalid_parameter_noinfo_noreturn.
        if (4096u <= _Count * _Sz) {
            if (((nint)_Ptr & 31) != 0) {
                _invalid_parameter_noinfo_noreturn();
            }
            uint rawBlock = (uint)(*(int*)((nint)_Ptr - 4));
            if (!(rawBlock < (nuint)_Ptr)) {
                _invalid_parameter_noinfo_noreturn();
            }
            uint padding = (uint)(int)((nint)_Ptr - (int)rawBlock);
            if (4u > padding) {
                _invalid_parameter_noinfo_noreturn();
            }
            if (padding > 35u) {
                _invalid_parameter_noinfo_noreturn();
            }
            // The raw block address replaces the aligned pointer so delete receives what @new
            // originally returned.
            _Ptr = (void*)rawBlock;
        }
        delete(_Ptr);
    }
    internal static unsafe void DeallocateChars(std.dz* self, sbyte* _Ptr, uint _Count) {
        DeallocateBytes((void*)_Ptr, _Count, 1u);
    }
    internal static unsafe void AllocatorDeallocateChars(std.ea* self, sbyte* _Ptr, uint _Count) {
        DeallocateBytes((void*)_Ptr, _Count, 1u);
    }
    internal static unsafe std.ea* GetAllocatorFromPairConst(std.ed* self) {
        return (std.ea*)self;
    }
    internal static unsafe std.ea* GetAllocatorConst(std.ec* self) {
        return (std.ea*)self;
    }
    internal static unsafe uint* GetReservedField(std.ec* self) {
        return (uint*)((nint)self + 20);
    }
    internal static unsafe uint* GetSizeFieldConst(std.ec* self) {
        return (uint*)((nint)self + 16);
    }
    internal static unsafe std.cs* GetStringValFromPairConst(std.ed* self) {
        return (std.cs*)self;
    }
    internal static unsafe std.cs* GetStringValConst(std.ec* self) {
        return (std.cs*)self;
    }
    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }
    internal static unsafe sbyte* Unfancy(sbyte* _Ptr) {
        return _Ptr;
    }
    internal static unsafe uint StringLength(sbyte* _First) {
        sbyte* cursor;
        uint length;
        // Counts bytes before the first zero: for "ab" followed by zero the cursor stops 2 bytes
        // in, giving 2. An empty string short-circuits to 0. _First must not be null because it is
        // read immediately.
        if (*_First == 0) {
            length = 0u;
        } else {
            cursor = _First;
            do {
                cursor = (sbyte*)((nint)cursor + 1);
            } while (*cursor != 0);
            length = (uint)(int)((nint)cursor - (nint)_First);
        }
        return length;
    }
    internal static unsafe std.bv* AssignCString(std.bv* self, sbyte* _Ptr) {
        sbyte* cursor;
        uint length;
        // Uses the same zero-terminated length scan as StringLength, then passes the pointer and
        // its byte count on to bif.
        if (*_Ptr == 0) {
            length = 0u;
        } else {
            cursor = _Ptr;
            do {
                cursor = (sbyte*)((nint)cursor + 1);
            } while (*cursor != 0);
            length = (uint)(int)((nint)cursor - (nint)_Ptr);
        }
        return bif(self, _Ptr, length);
    }
    /// <summary>
    /// Each accessor adds a fixed byte offset to the record's address. CompanyInfo fields sit 24
    /// bytes apart starting at 0.
    /// </summary>
    internal static unsafe std.bv* CompanyInfoField1(SageInvoiceIntegrationClientWrapper.Model.CompanyInfo* self) {
        return (std.bv*)self;
    }
    internal static unsafe std.bv* CompanyInfoField2(SageInvoiceIntegrationClientWrapper.Model.CompanyInfo* self) {
        return (std.bv*)((nint)self + 24);
    }
    internal static unsafe std.bv* CompanyInfoField3(SageInvoiceIntegrationClientWrapper.Model.CompanyInfo* self) {
        return (std.bv*)((nint)self + 48);
    }
    internal static unsafe std.bv* CompanyInfoField4(SageInvoiceIntegrationClientWrapper.Model.CompanyInfo* self) {
        return (std.bv*)((nint)self + 72);
    }
    internal static unsafe std.bv* CompanyInfoField5(SageInvoiceIntegrationClientWrapper.Model.CompanyInfo* self) {
        return (std.bv*)((nint)self + 96);
    }
    internal static unsafe std.bv* CompanyInfoField6(SageInvoiceIntegrationClientWrapper.Model.CompanyInfo* self) {
        return (std.bv*)((nint)self + 120);
    }
    internal static unsafe std.bv* CompanyInfoField7(SageInvoiceIntegrationClientWrapper.Model.CompanyInfo* self) {
        return (std.bv*)((nint)self + 144);
    }
    /// <summary>
    /// The int sits at offset 0, so the DefaultAppInfo fields start at 4 and step by 24.
    /// </summary>
    internal static unsafe int* DefaultAppInfoNumber(SageInvoiceIntegrationClientWrapper.Model.DefaultAppInfo* self) {
        return (int*)self;
    }
    internal static unsafe std.bv* DefaultAppInfoField1(SageInvoiceIntegrationClientWrapper.Model.DefaultAppInfo* self) {
        return (std.bv*)((nint)self + 4);
    }
    internal static unsafe std.bv* DefaultAppInfoField2(SageInvoiceIntegrationClientWrapper.Model.DefaultAppInfo* self) {
        return (std.bv*)((nint)self + 28);
    }
    internal static unsafe std.bv* DefaultAppInfoField3(SageInvoiceIntegrationClientWrapper.Model.DefaultAppInfo* self) {
        return (std.bv*)((nint)self + 52);
    }
    internal static unsafe std.bv* DefaultAppInfoField4(SageInvoiceIntegrationClientWrapper.Model.DefaultAppInfo* self) {
        return (std.bv*)((nint)self + 76);
    }
    internal static unsafe std.bv* DefaultAppInfoField5(SageInvoiceIntegrationClientWrapper.Model.DefaultAppInfo* self) {
        return (std.bv*)((nint)self + 100);
    }
    /// <summary>
    /// Offsets 192 and 216 are the same ones ToCloudServiceDetails reads for OrgID and CompanyID.
    /// </summary>
    internal static unsafe std.bv* PaymentServiceOrgId(SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails* self) {
        return (std.bv*)((nint)self + 192);
    }
    internal static unsafe std.bv* PaymentServiceCompanyId(SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails* self) {
        return (std.bv*)((nint)self + 216);
    }
    internal static unsafe std.bv* OnboardingProviderHeader(SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* self) {
        return (std.bv*)((nint)self + 480);
    }
    /// <summary>
    /// These two fields are 8 bytes apart, unlike the 24-byte spacing of the surrounding accessors,
    /// and ToCloudServiceDetails reads both through ToManagedDictionary.
    /// </summary>
    internal static unsafe std.bw* OnboardingClientData(SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* self) {
        return (std.bw*)((nint)self + 504);
    }
    internal static unsafe std.bw* OnboardingLicenseData(SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* self) {
        return (std.bw*)((nint)self + 512);
    }
    internal static unsafe std.bv* OnboardingTokenServiceEndpoint(SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* self) {
        return (std.bv*)((nint)self + 520);
    }
    internal static unsafe std.bv* OnboardingApiKey(SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* self) {
        return (std.bv*)((nint)self + 544);
    }
    internal static unsafe std.bv* OnboardingAdminUserId(SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* self) {
        return (std.bv*)((nint)self + 568);
    }
    internal static unsafe std.bv* AccountId(SageInvoiceIntegrationClientWrapper.Model.AccountDetails* self) {
        return (std.bv*)self;
    }
    internal static unsafe std.bv* AccountEmailAddress(SageInvoiceIntegrationClientWrapper.Model.AccountDetails* self) {
        return (std.bv*)((nint)self + 24);
    }
    internal static unsafe std.bv* AccountName(SageInvoiceIntegrationClientWrapper.Model.AccountDetails* self) {
        return (std.bv*)((nint)self + 48);
    }
    internal static unsafe std.bv* PaymentTransactionField1(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)self;
    }
    /// <summary>
    /// The int at 24 pushes the following fields to 28, 52 and 76. The later gaps of 28 bytes (76
    /// to 104) and 40 bytes (224 to 264) are not covered by any accessor.
    /// </summary>
    internal static unsafe int* PaymentTransactionNumber(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (int*)((nint)self + 24);
    }
    internal static unsafe std.bv* PaymentTransactionField2(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 28);
    }
    internal static unsafe std.bv* PaymentTransactionField3(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 52);
    }
    internal static unsafe std.bv* PaymentTransactionField4(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 76);
    }
    internal static unsafe std.bv* PaymentTransactionField5(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 104);
    }
    internal static unsafe std.bv* PaymentTransactionField6(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 128);
    }
    internal static unsafe std.bv* PaymentTransactionField7(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 152);
    }
    internal static unsafe std.bv* PaymentTransactionField8(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 176);
    }
    internal static unsafe std.bv* PaymentTransactionField9(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 200);
    }
    internal static unsafe std.bv* PaymentTransactionField10(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 224);
    }
    internal static unsafe std.bv* PaymentTransactionField11(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        return (std.bv*)((nint)self + 264);
    }
    internal static unsafe std.bv* PaymentTransactionField12(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* self) {
        // The last field at 288 plus 24 reaches 312, the step AdvancePaymentIterator uses between
        // consecutive records.
        return (std.bv*)((nint)self + 288);
    }
    /// <summary>
    /// Stores netAmount at offset 0 and fee at offset 4.
    /// </summary>
    internal static unsafe SageInvoiceIntegrationClientWrapper.Model.AmountPaid* InitAmountPaid(SageInvoiceIntegrationClientWrapper.Model.AmountPaid* self, int netAmount, int fee) {
        *(int*)self = netAmount;
        *(int*)((nint)self + 4) = fee;
        return self;
    }
    internal static unsafe std.bv* ErrorResponseField1(SageInvoiceIntegrationClientWrapper.Model.ErrorResponse* self) {
        return (std.bv*)self;
    }
    internal static unsafe std.bv* ErrorResponseField2(SageInvoiceIntegrationClientWrapper.Model.ErrorResponse* self) {
        return (std.bv*)((nint)self + 24);
    }
    internal static unsafe std.bv* ErrorResponseField3(SageInvoiceIntegrationClientWrapper.Model.ErrorResponse* self) {
        return (std.bv*)((nint)self + 48);
    }
    internal static unsafe SageInvoiceIntegrationClientWrapper.Model.ServiceParameters* InitServiceParameters(SageInvoiceIntegrationClientWrapper.Model.ServiceParameters* self, int batchSize) {
        *(int*)self = batchSize;
        return self;
    }
    internal static unsafe int MultiplySizeT(uint* piResult, uint iLeft, uint iRight) {
        // Multiplies in 64 bits so the product cannot wrap. 65536 times 65536 gives 4294967296,
        // which is over the limit, so the negative code is returned and *piResult is left
        // unwritten. MultiplyUInt below behaves identically.
        ulong product = (ulong)iLeft * (ulong)iRight;
        if (product > 4294967295ul) {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }
    internal static unsafe int MultiplyUInt(uint* piResult, uint iLeft, uint iRight) {
        ulong product = (ulong)iLeft * (ulong)iRight;
        if (product > 4294967295ul) {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }
    internal static unsafe void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags) {
        // Raises the exception with no argument array.
        RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }
    internal static unsafe ATL.CAtlException* InitAtlException(ATL.CAtlException* self, int hr) {
        *(int*)self = hr;
        return self;
    }
    internal static unsafe void ConstructCriticalSection(ATL.CComCriticalSection* self) {
    }
    internal static unsafe int InitCriticalSection(ATL.CComCriticalSection* self) {
        uint lastError;
        int hr = 0;
        // InitializeCriticalSectionEx returns zero on failure. A last error that is zero or
        // negative as an int passes through unchanged; a positive one keeps its low 16 bits ORed
        // into the fixed high part, so 5 becomes 2147942405, which is negative as an int.
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)self, 0u, 0u) == 0) {
            lastError = GetLastError();
            uint result;
            if ((int)lastError <= 0) {
                result = lastError;
            } else {
                result = lastError & 65535u | 2147942400u;
            }
            hr = (int)result;
        }
        return hr;
    }
    internal static unsafe int TermCriticalSection(ATL.CComCriticalSection* self) {
        // Always reports 0, because DeleteCriticalSection returns no status.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
    internal static unsafe HINSTANCE__* GetResourceInstance(ATL.CAtlBaseModule* self) {
        // The instance handle is read from offset 4.
        return (HINSTANCE__*)*(int*)((nint)self + 4);
    }
    [SpecialName]
    internal static unsafe ATL.CComBSTR* AssignBstr(ATL.CComBSTR* self, ATL.CComBSTR* src) {
        // The copy is made and stored first. A null source gives a null copy without error, but a
        // non-null source whose copy came back null calls blq with an error code.
        char* copy = CopyBstr(src);
        *(int*)self = (int)copy;
        if (*(int*)src != 0 && copy == null) {
            blq(-2147024882);
        }
        return self;
    }
    internal static unsafe char* CopyBstr(ATL.CComBSTR* self) {
        uint bstr = (uint)(*(int*)self);
        if (bstr == 0u) {
            return null;
        }
        // Copying by byte length through SysStringByteLen and SysAllocStringByteLen keeps the
        // exact length, including embedded zero characters.
        return SysAllocStringByteLen((sbyte*)*(int*)self, SysStringByteLen((char*)bstr));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBstrNull(ATL.CComBSTR* self) {
        return *(int*)self == 0;
    }
    [SpecialName]
    internal static unsafe ATL.CComVariant* CopyVariant(ATL.CComVariant* self, ATL.CComVariant* varSrc) {
        *(short*)self = 0;
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0) {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            blq(hr);
        }
        return self;
    }
    internal static unsafe int InternalCopyVariant(ATL.CComVariant* self, tagVARIANT* pSrc) {
        // Returns VariantCopy's HRESULT without inspecting it. The checked variant below applies
        // CopyVariant's failure handling but does not reset the tag beforehand.
        return VariantCopy((tagVARIANT*)self, pSrc);
    }
    internal static unsafe void InternalCopyVariantChecked(ATL.CComVariant* self, tagVARIANT* pSrc) {
        int hr = VariantCopy((tagVARIANT*)self, pSrc);
        if (hr < 0) {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            blq(hr);
        }
    }
    [SpecialName]
    internal static unsafe ATL.CHandle* MoveHandle(ATL.CHandle* target, ATL.CHandle* source) {
        // Reads the handle, zeros the source, then stores the handle in the target. Because of
        // that order, moving a handle onto itself keeps it.
        void* handle = (void*)*(int*)source;
        *(int*)source = 0;
        *(int*)target = (int)handle;
        return target;
    }
    internal static unsafe void AttachHandle(ATL.CHandle* self, void* handle) {
        *(int*)self = (int)handle;
    }
    internal static unsafe void* DetachHandle(ATL.CHandle* self) {
        // Returns the handle and zeros the word, so the object no longer holds it.
        int handle = *(int*)self;
        *(int*)self = 0;
        return (void*)handle;
    }
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* InitReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* self) {
        return self;
    }
    internal static unsafe void RegisterAtExit() {
        // Registers bob to run at exit through _atexit_m.
        _atexit_m((delegate*<void>)(&bob));
    }
    [SpecialName]
    internal static unsafe ATL.CRegKey* MoveRegKey(ATL.CRegKey* self, ATL.CRegKey* key) {
        HKEY__* keyHandle;
        ATL.CAtlTransactionManager* transactionManager;
        // All three words are read into locals before the source is zeroed, so a move onto itself
        // restores the same handle, value and manager.
        uint samWow64 = (uint)(*(int*)((nint)key + 4));
        transactionManager = (ATL.CAtlTransactionManager*)*(int*)((nint)key + 8);
        keyHandle = (HKEY__*)*(int*)key;
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        *(int*)self = (int)keyHandle;
        *(int*)((nint)self + 4) = (int)samWow64;
        *(int*)((nint)self + 8) = (int)transactionManager;
        return self;
    }
    internal static unsafe HKEY__* DetachRegKey(ATL.CRegKey* self) {
        // Zeros all three words and returns only the handle.
        int keyHandle = *(int*)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return (HKEY__*)keyHandle;
    }
    internal static unsafe void AttachRegKey(ATL.CRegKey* self, HKEY__* hKey) {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    internal static unsafe int InitWinModule(ATL._ATL_WIN_MODULE70* pWinModule) {
        // A null module or a first word other than 44 returns the same negative code. Otherwise
        // the word at 28 is zeroed and the critical section at offset 4 is initialized, with its
        // result returned.
        if (pWinModule == null) {
            return -2147024809;
        }
        if (*(int*)pWinModule != 44) {
            return -2147024809;
        }
        *(int*)((nint)pWinModule + 28) = 0;
        return InitCriticalSection((ATL.CComCriticalSection*)((nint)pWinModule + 4));
    }
    internal static unsafe void* HeapAllocate(ATL.CWin32Heap* self, uint nBytes) {
        // The heap handle comes from offset 4 and all three heap calls pass zero flags.
        // HeapRelease skips null pointers.
        return HeapAlloc((void*)*(int*)((nint)self + 4), 0u, nBytes);
    }
    internal static unsafe void HeapRelease(ATL.CWin32Heap* self, void* p) {
        if (p != null) {
            HeapFree((void*)*(int*)((nint)self + 4), 0u, p);
        }
    }
    internal static unsafe uint HeapGetSize(ATL.CWin32Heap* self, void* p) {
        return HeapSize((void*)*(int*)((nint)self + 4), 0u, p);
    }
    internal static unsafe void* StringDataBuffer(ATL.CStringData* self) {
        // Character data begins 16 bytes past the header, and CopyAtlString subtracts the same 16
        // to get back to it.
        return (void*)((nint)self + 16);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStringDataLocked(ATL.CStringData* self) {
        // The data counts as locked when the word at offset 12 is negative.
        return *(int*)((nint)self + 12) < 0;
    }
    internal static unsafe ATL.CNilStringData* InitNilStringData(ATL.CNilStringData* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 12) = 2;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(short*)((nint)self + 16) = 0;
        *(short*)((nint)self + 18) = 0;
        return self;
    }
    internal static unsafe void SetNilStringManager(ATL.CNilStringData* self, ATL.IAtlStringMgr* pMgr) {
        *(int*)self = (int)pMgr;
    }
    internal static unsafe ATL.IAtlStringMgr* GetStringManager(ATL.CAtlStringMgr* self) {
        return (ATL.IAtlStringMgr*)self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitializeModule() {
        // Calls bow and always reports true. InitializeModuleAndFlag also calls bow and then sets
        // ags.
        bow();
        return true;
    }
    internal static unsafe void InitializeModuleAndFlag() {
        bow();
        ags = true;
    }
    [SpecialName]
    internal static unsafe ATL.CFileTimeSpan* AssignFileTimeSpan(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span) {
        *(long*)self = *(long*)span;
        return self;
    }
    internal static unsafe int SetFromSystemTime(ATL.COleDateTime* self, _SYSTEMTIME* systimeSrc) {
        // Writes the converted date as a double at self and returns SystemTimeToVariantTime's
        // result, which is non-zero on success. GetDateValue reads that double back.
        return SystemTimeToVariantTime(systimeSrc, (double*)self);
    }
    internal static unsafe double GetDateValue(ATL.COleDateTime* self) {
        return *(double*)self;
    }
    internal static unsafe System.DateTime ToDateTime(std.bv* nativeString) {
        // Text with a zero count at offset 16, or text that DateTime.TryParse rejects under the
        // current culture, gives DateTime.MinValue, so callers cannot tell empty input from
        // invalid input.
        if (*(int*)((nint)nativeString + 16) != 0) {
            System.DateTime parsed;
            parsed = default(System.DateTime);
            if (System.DateTime.TryParse(ToManagedString(nativeString), out parsed)) {
                return parsed;
            }
        }
        return System.DateTime.MinValue;
    }
    internal static unsafe Sage.CloudServices.Client.Common.Defaults.DefaultCloudServiceDetails ToCloudServiceDetails(std.fu* svceDetails, std.cb* keyStorage) {
        // Returns null when the record pointer in the first word is zero. Each field re-reads that
        // pointer before adding its offset, and the offsets match the accessors above, such as 568
        // for the admin user and 520 for the token endpoint.
        if (*(int*)svceDetails == 0) {
            return null;
        }
        Sage.CloudServices.Client.Common.Defaults.DefaultCloudServiceDetails result = new Sage.CloudServices.Client.Common.Defaults.DefaultCloudServiceDetails();
        SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* details;
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.AdminUserID = ToManagedString((std.bv*)((nint)details + 568));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.APIAuthEndpoint = ToManagedString((std.bv*)((nint)details + 144));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.APIKey = ToManagedString((std.bv*)((nint)details + 544));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.APIPaymentsInEndpoint = ToManagedString((std.bv*)((nint)details + 168));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.APITokenServiceEndpoint = ToManagedString((std.bv*)((nint)details + 520));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.ClientData = ToManagedDictionary((std.bw*)((nint)details + 504));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.CompanyID = ToManagedString((std.bv*)((nint)details + 216));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.LicenseData = ToManagedDictionary((std.bw*)((nint)details + 512));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.ProductID = ToManagedString((std.bv*)((nint)details + 240));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.ProviderHeader = ToManagedString((std.bv*)((nint)details + 480));
        details = (SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails*)*(int*)svceDetails;
        result.OrgID = ToManagedString((std.bv*)((nint)details + 192));
        // SigningKey stays unset when the key-storage word is zero; otherwise the native pointer
        // is wrapped in a KeyStorage object.
        int keyStorageAddress = *(int*)keyStorage;
        if (keyStorageAddress != 0) {
            SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage* nativeKeyStorage = (SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage*)keyStorageAddress;
            result.SigningKey = (Sage.CloudServices.Client.Common.Interfaces.IKeyStorage)new SageInvoiceIntegrationClientWrapper.KeyStorage(nativeKeyStorage);
        }
        return result;
    }
    internal static unsafe Sage.CloudServices.Client.PaymentCloud.Models.AccountContact ToAccountContact(std.et* account) {
        // Returns null for a zero record pointer, then copies the fields at offsets 0, 24 and 48,
        // the same ones AccountId, AccountEmailAddress and AccountName expose.
        if (*(int*)account == 0) {
            return null;
        }
        Sage.CloudServices.Client.PaymentCloud.Models.AccountContact contact = new Sage.CloudServices.Client.PaymentCloud.Models.AccountContact();
        SageInvoiceIntegrationClientWrapper.Model.AccountDetails* details;
        details = (SageInvoiceIntegrationClientWrapper.Model.AccountDetails*)*(int*)account;
        contact.accountId = ToManagedString((std.bv*)details);
        details = (SageInvoiceIntegrationClientWrapper.Model.AccountDetails*)*(int*)account;
        contact.emailAddress = ToManagedString((std.bv*)((nint)details + 24));
        details = (SageInvoiceIntegrationClientWrapper.Model.AccountDetails*)*(int*)account;
        contact.name = ToManagedString((std.bv*)((nint)details + 48));
        return contact;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PaymentIteratorNotEqual(std.gd* self, std.gd* _Right) {
        // Iterators compare equal when their stored addresses match.
        return *(int*)self != *(int*)_Right;
    }
    internal static unsafe std.gd* AdvancePaymentIterator(std.gd* self) {
        *(int*)self = *(int*)self + 312;
        return self;
    }
    internal static unsafe SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* DerefPaymentIterator(std.gd* self) {
        return (SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction*)*(int*)self;
    }
    [SpecialName]
    internal static unsafe ATL.fs* CopyAtlString(ATL.fs* self, ATL.fs* strSrc) {
        // Steps back 16 bytes from the character pointer to the header, passes it to bvd, then
        // stores the returned header plus 16. This is the inverse of StringDataBuffer.
        ATL.CStringData* data = bvd((ATL.CStringData*)(*(int*)strSrc - 16));
        *(int*)self = (int)((nint)data + 16);
        return self;
    }
    internal static unsafe ushort* GetArrayElement(ATL.gy* self, int nIndex) {
        // Valid indexes run from 0 to the count at offset 4 minus one, with 2 bytes per element.
        // Data at 2000 with index 3 gives 2006. Out-of-range indexes raise an exception with flag
        // 1, and null is returned if execution continues.
        if (nIndex >= 0 && nIndex < *(int*)((nint)self + 4)) {
            return (ushort*)(nIndex * 2 + *(int*)self);
        }
        RaiseException(3221225612u, 1u, 0u, null);
        return null;
    }
    internal static unsafe void RemoveAllArray(ATL.gy* self) {
        // Frees the data only when it is non-null, but always zeros the words at 4 and 8.
        uint data = (uint)(*(int*)self);
        if (data != 0u) {
            free((void*)data);
            *(int*)self = 0;
        }
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    internal static unsafe int GetArrayCount(ATL.gy* self) {
        return *(int*)((nint)self + 4);
    }
    /// <summary>
    /// Zeros the data pointer and both count words.
    /// </summary>
    internal static unsafe ATL.gy* InitArray(ATL.gy* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe void ReleaseSharedPointer(std.ca* self) {
        // Passes the word at offset 4 to bgv when it is non-zero and leaves both words as they
        // are. The std.eu overload below behaves identically.
        uint rep = (uint)(*(int*)((nint)self + 4));
        if (rep != 0u) {
            bgv(rep);
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.bq* self, std.bq* _Right) {
        return *(int*)self != *(int*)_Right;
    }
    internal static unsafe std.hh* AdvanceIterator(std.hh* self) {
        *(int*)self = *(int*)self + 8;
        return self;
    }
    internal static unsafe std.cp* DerefIterator(std.hh* self) {
        // Returns the stored address as the element pointer.
        return (std.cp*)*(int*)self;
    }
    internal static unsafe void ReleaseSharedPointer(std.eu* self) {
        uint rep = (uint)(*(int*)((nint)self + 4));
        if (rep != 0u) {
            bgv(rep);
        }
    }
}
