/*
 * Builds a payment API wrapper from four native holders, and provides low-level helpers that read
 * and write raw vector, string and linked-node tree layouts at fixed byte offsets. BuildApiWrapper
 * reads the pointer stored in each holder, skips any that is null and passes the rest to a
 * factory, then calls CreateApiWrapper. Vector helpers treat the container as three pointers
 * (first, last, end of storage) at offsets 0, 4 and 8, over elements 8 bytes wide whose handle
 * sits at offset 4. Tree helpers treat each node as left, parent and right links at 0, 4 and 8, a
 * color byte at 12, a nil flag byte at 13 and the stored value at 16. Allocation and release must
 * use the same width: 8 for vector elements and 64 for tree nodes.
 */
using System;
internal unsafe partial class Module1
{
    /// <summary>
    /// Each of the four inputs is optional. When a holder's stored pointer is null, its factory
    /// setter is skipped and the factory keeps whatever it holds without that call. All settings
    /// are applied before CreateApiWrapper on the final line, which produces the returned wrapper.
    /// </summary>
    internal static Sage.CloudServices.Client.PaymentCloud.BusinessLogic.ApiWrapper BuildApiWrapper(std.bz* tokenProvider, std.ca* serviceDetails, std.cb* storage, std.cc* logger)
    {
        Sage.CloudServices.Client.PaymentCloud.BusinessLogic.ApiWrapperFactory apiWrapperFactory = new Sage.CloudServices.Client.PaymentCloud.BusinessLogic.ApiWrapperFactory();
        SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails* details = GetServiceDetails(serviceDetails);
        if (details != null)
        {
            // The auth base address, the payments-in base address and the product header are read
            // as native strings at byte offsets 144, 168 and 240 of the service details record.
            // These offsets must match that record's native layout.
            apiWrapperFactory.SetCloudServiceAPIAuthBaseAddress(
                ToManagedString((std.bv*)((nint)details + 144))
            );
            apiWrapperFactory.SetCloudServiceAPIPaymentsInBaseAddress(
                ToManagedString((std.bv*)((nint)details + 168))
            );
            apiWrapperFactory.SetProductHeader(
                ToManagedString((std.bv*)((nint)details + 240))
            );
        }
        SageInvoiceIntegrationClientWrapper.Interfaces.IAccessTokenProvider* accessTokenProvider = GetTokenProvider(tokenProvider);
        if (accessTokenProvider != null)
        {
            apiWrapperFactory.SetAccessTokenProvider(
                new SageInvoiceIntegrationClientWrapper.AccessTokenProviderWrapper(
                    accessTokenProvider
                )
            );
        }
        SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage* keyStorage = GetKeyStorage(storage);
        if (keyStorage != null)
        {
            apiWrapperFactory.SetKeyStorage(
                new SageInvoiceIntegrationClientWrapper.KeyStorage(
                    keyStorage
                )
            );
        }
        SageInvoiceIntegrationClientWrapper.Interfaces.ILogger* nativeLogger = GetLogger(logger);
        if (nativeLogger != null)
        {
            // One wrapper instance is passed to both SetLogger and SetRequestAuditor, so logging
            // and request auditing go to the same native logger.
            SageInvoiceIntegrationClientWrapper.LoggerWrapper loggerWrapper = new SageInvoiceIntegrationClientWrapper.LoggerWrapper(
                nativeLogger
            );
            apiWrapperFactory.SetLogger(
                loggerWrapper
            );
            apiWrapperFactory.SetRequestAuditor(
                loggerWrapper
            );
        }
        return apiWrapperFactory.CreateApiWrapper();
    }

    /// <summary>
    /// Delegates all teardown to TidyVector, which releases each element's handle, frees the
    /// storage and then nulls the three pointers.
    /// </summary>
    internal static void DestroyVector(std.bx* self)
    {
        TidyVector(self);
    }

    /// <summary>
    /// The Get readers treat each holder as a single pointer at offset 0 and return it without
    /// checking. BuildApiWrapper is the caller that tests the result for null.
    /// </summary>
    internal static SageInvoiceIntegrationClientWrapper.Interfaces.ILogger* GetLogger(std.cc* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Interfaces.ILogger**)self;
    }

    internal static SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage* GetKeyStorage(std.cb* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage**)self;
    }

    internal static SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails* GetServiceDetails(std.ca* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails**)self;
    }

    internal static SageInvoiceIntegrationClientWrapper.Interfaces.IAccessTokenProvider* GetTokenProvider(std.bz* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Interfaces.IAccessTokenProvider**)self;
    }

    /// <summary>
    /// Both string destroy overloads have empty bodies, so they release nothing.
    /// </summary>
    internal static void DestroyString(std.ce* self)
    {
    }

    internal static void DestroyString(std.cf* self)
    {
    }

    internal static SageInvoiceIntegrationClientWrapper.Interfaces.ILogger* GetLogger(std.cg* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Interfaces.ILogger**)self;
    }

    internal static SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage* GetKeyStorage(std.ch* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage**)self;
    }

    internal static SageInvoiceIntegrationClientWrapper.Interfaces.IAccessTokenProvider* GetTokenProvider(std.ci* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Interfaces.IAccessTokenProvider**)self;
    }

    internal static SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails* GetServiceDetails(std.cj* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails**)self;
    }

    /// <summary>
    /// The string, its allocator and its buffer all start at offset 0, so these accessors just
    /// return self cast to a different view.
    /// </summary>
    internal static std.ck* GetStringAllocator(
        std.ce* self
    ) 
    => (std.ck*)self;

    /// <summary>
    /// Returns other, so on copy the result takes the other side's allocator rather than keeping
    /// self.
    /// </summary>
    internal static std.cm* SelectOnCopy(std.cm* self, std.cm* other, std._Nil nil)
    {
        return other;
    }

    /// <summary>
    /// Vector pointer slots are first at offset 0, last at offset 4 and end of storage at offset 8,
    /// each 4 bytes wide.
    /// </summary>
    internal static std.cp** GetLastRef(
        std.co* self
    ) 
    => (std.cp**)((nint)self + 4);

    internal static std.cp** GetFirstRef(
        std.co* self
    ) 
    => (std.cp**)self;

    internal static std.cm* GetAllocator(
        std.co* self
    ) 
    => (std.cm*)self;

    internal static std.cq* SelectOnCopy(std.cq* self, std.cq* other, std._Nil nil)
    {
        return other;
    }

    internal static std.cq* GetTreeAllocator(
        std.cr* self
    ) 
    => (std.cq*)self;

    /// <summary>
    /// Releases the head node with count 1 and width 64, the same arguments FreeNode and
    /// ReleaseNode use for ordinary nodes.
    /// </summary>
    internal static void FreeHead(std.cr* self)
    {
        DeallocateBytes(*(void**)self, 1u, 64u);
    }

    /// <summary>
    /// First destroys the elements in [first, last), stepping 8 bytes, then frees the whole
    /// capacity [first, end). Example: with last 16 bytes past first and end 32 bytes past first,
    /// two handles are released and (32 &gt;&gt; 3) = 4 slots are freed.
    /// </summary>
    internal static void TidyVector(std.bx* self)
    {
        std.cp* _Ptr = *(std.cp**)self;
        // A null first pointer means no storage exists, so nothing is walked or freed. Because the
        // pointers are nulled at the end, a second call also does nothing.
        if (_Ptr != null)
        {
            std.cp* _Last = *(std.cp**)((nint)self + 4);
            for (
                std.cp* p = _Ptr;
                p != _Last;
                p = (std.cp*)((nint)p + 8)
            )
                if (*(uint*)((nint)p + 4) != 0)
                {
                    bgv(*(uint*)((nint)p + 4));
                }
            std.cp* end = *(std.cp**)((nint)self + 8);
            // After freeing, all three pointers are reset to null, so later size queries report 0
            // and a repeated tidy skips the body.
            DeallocateBytes(_Ptr, (uint)(((nint)end - (nint)_Ptr) >> 3), 8u);
            *(void**)self = null;
            *(void**)((nint)self + 4) = null;
            *(void**)((nint)self + 8) = null;
        }
    }

    /// <summary>
    /// Size is the byte distance from first to last divided by 8. For example, last 40 bytes past
    /// first gives 40 &gt;&gt; 3 = 5. When both pointers are null the result is 0.
    /// </summary>
    internal static uint GetVectorSize(
        std.bx* self
    ) 
    => (uint)(((nint)(*(std.cp**)((nint)self + 4)) - (nint)(*(std.cp**)self)) >> 3);

    /// <summary>
    /// Begin and end copy the raw last or first pointer into the caller's iterator storage and
    /// return that same storage.
    /// </summary>
    internal static std.bq* GetEnd(std.bx* self, std.bq* result)
    {
        *(std.cp**)result = *(std.cp**)((nint)self + 4);
        return result;
    }

    internal static std.bq* GetBegin(std.bx* self, std.bq* result)
    {
        *(std.cp**)result = *(std.cp**)self;
        return result;
    }

    /// <summary>
    /// Moves string state from _Right into self. When the capacity at offset 20 is below 16, the
    /// characters are inline, so size plus one bytes are copied. Otherwise only the heap pointer at
    /// offset 0 is taken, and _Right's pointer is nulled so the buffer has a single owner.
    /// </summary>
    internal static void MoveString(std.cd* self, std.cd* _Right)
    {
        if (*(uint*)((nint)_Right + 20) < 16)
        {
            // The extra byte covers the terminator after the text. For example, a size of 5 copies
            // 6 bytes.
            uint count = *(uint*)((nint)_Right + 16) + 1;
            if (count != 0)
            {
                memmove(
                    self,
                    _Right,
                    count
                );
            }
        }
        else
        {
            if (self != null)
                *(void**)self = *(void**)_Right;
            *(void**)_Right = null;
        }
        *(uint*)((nint)self + 16) = *(uint*)((nint)_Right + 16);
        *(uint*)((nint)self + 20) = *(uint*)((nint)_Right + 20);
        // azy runs on _Right only after its size and capacity have been copied into self, so self
        // receives the values _Right held before this call.
        azy(_Right, false, 0u);
    }

    internal static std.ck* GetStringAllocator(std.cf* self)
    {
        return (std.ck*)self;
    }

    /// <summary>
    /// The string's reserved capacity is stored at offset 20 and its size at offset 16; the buffer
    /// itself begins at offset 0.
    /// </summary>
    internal static uint* GetReservedSize(std.ce* self)
    {
        return (uint*)((nint)self + 20);
    }

    internal static uint* GetStringSize(std.ce* self)
    {
        return (uint*)((nint)self + 16);
    }

    internal static std.cs._Bxty* GetStringBuffer(std.ce* self)
    {
        return (std.cs._Bxty*)self;
    }

    internal static std.cm* GetAllocator(std.ct* self)
    {
        return (std.cm*)self;
    }

    /// <summary>
    /// The container argument is ignored; the iterator holds only the raw element pointer.
    /// </summary>
    internal static std.bq* ConstructIterator(std.bq* self, std.cp* _Parg, std._Container_base0* _Pvector)
    {
        *(std.cp**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Allocator copy and assign helpers return self without reading the other argument, so they
    /// carry no state between allocators.
    /// </summary>
    internal static std.cv* CopyAllocator(std.cv* self, std.cv* _Al)
    {
        return self;
    }

    /// <summary>
    /// Vector element storage is released with width 8, matching Allocate, which passes 8 and true
    /// to AllocateBytes.
    /// </summary>
    internal static void Deallocate(std.cm* self, std.cp* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count, 8u);
    }

    internal static std.cp* Allocate(std.cm* self, uint _Count)
    
    {
        return (std.cp*)AllocateBytes(_Count, 8u, true);
    }

    /// <summary>
    /// End of storage sits at offset 8, after first at 0 and last at 4.
    /// </summary>
    internal static std.cp** GetEndRef(
        std.co* self
    ) 
    => (std.cp**)((nint)self + 8);

    internal static std.cp** GetMylast(
        std.co* self
    ) 
    => (std.cp**)((nint)self + 4);

    internal static std.cp** GetMyfirst(
        std.co* self
    ) 
    => (std.cp**)self;

    internal static std.cw* GetVectorValues(
        std.co* self
    ) 
    => (std.cw*)self;

    internal static std.cw* GetVectorValuesRef(
        std.co* self
    ) 
    => (std.cw*)self;

    internal static std.cm* GetAllocatorRef(
        std.co* self
    ) 
    => (std.cm*)self;

    /// <summary>
    /// Empty body: element and storage release for vectors happens in TidyVector instead.
    /// </summary>
    internal static void DestroyVectorValues(std.co* self)
    {
    }

    internal static std.cy* GetTreeValues(std.cx* self)
    {
        return (std.cy*)self;
    }

    internal static std.cq* GetTreeAllocator(
        std.cy* self
    ) 
    => (std.cq*)self;

    internal static std.da* CopyAllocator(std.da* self, std.da* _Al)
    {
        return self;
    }

    /// <summary>
    /// The tree's head pointer sits at offset 0 and its element count at offset 4.
    /// </summary>
    internal static std.db** GetHeadRef(std.cr* self)
    {
        return (std.db**)self;
    }

    internal static void FreeNode(std.cr* self, std.db* _Pnode)
    {
        DeallocateBytes(_Pnode, 1u, 64u);
    }

    internal static std.dc* GetHeadIterator(std.bt* self, std.dc* result)
    {
        *(void**)result = *(void**)self;
        return result;
    }

    /// <summary>
    /// Destroys the elements in the half-open range [_First, _Last) in 8-byte steps without freeing
    /// storage. An equal pair does nothing, and self is not read.
    /// </summary>
    internal static void DestroyRange(std.bx* self, std.cp* _First, std.cp* _Last)
    {
        if (_First != _Last)
            do
            {
                uint handle = *(uint*)((nint)_First + 4);
                if (handle != 0)
                {
                    bgv(handle);
                }
                _First = (std.cp*)((nint)_First + 8);
            }
            while (_First != _Last);
    }

    /// <summary>
    /// Each MaxSize overload returns the same constant, 536870911, whatever its argument.
    /// </summary>
    internal static uint MaxSize(
        std.bx* self
    ) 
    => 536870911;

    internal static std.cs* GetStringValue(
        std.ce* self
    ) 
    => (std.cs*)self;

    internal static std.cw* GetVectorValues(
        std.ct* self
    ) 
    => (std.cw*)self;

    internal static std.cw* GetVectorValuesRef(
        std.ct* self
    ) 
    => (std.cw*)self;

    internal static std.cm* GetAllocatorRef(
        std.ct* self
    ) 
    => (std.cm*)self;

    internal static uint MaxSize(std.cm* self, std._Nil nil)
    {
        return 536870911;
    }

    internal static std.dc* ConstructIterator(std.dc* self, std.db* _Pnode, std.dd* _Plist)
    {
        *(std.db**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Iterators compare only by the single pointer they hold at offset 0.
    /// </summary>
    internal static bool NotEqual(
        std.br* self, std.br* _Right
    ) 
    => *(void**)self != *(void**)_Right;

    internal static bool AreEqual(
        std.br* self, std.br* _Right
    ) 
    => *(void**)self == *(void**)_Right;

    internal static void Deallocate(std.cq* self, std.db* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count, 64u);
    }

    internal static std.da* AssignAllocator(std.da* self, std.da* other)
    {
        return self;
    }

    internal static std.dd* GetContainer(
        std.cr* self
    )
    { 
        return (std.dd*)self;
    }

    internal static std.cq* GetTreeAllocatorRef(
        std.cr* self
    ) 
    => (std.cq*)self;

    /// <summary>
    /// Node links are laid out with left at offset 0, parent at 4 and right at 8.
    /// </summary>
    internal static std.db** GetRight(
        std.db* _Pnode
    ) 
    => (std.db**)((nint)_Pnode + 8);

    internal static std.db** GetParent(
        std.db* _Pnode
    ) 
    => (std.db**)((nint)_Pnode + 4);

    internal static std.db** GetLeft(
        std.db* _Pnode
    ) 
    => (std.db**)_Pnode;

    /// <summary>
    /// Returns the head address itself as a link slot, so dereferencing it reads the head's left
    /// link at offset 0.
    /// </summary>
    internal static std.db** GetLeftmost(
        std.bt* self
    ) 
    => *(std.db***)self;

    internal static std.cp* Allocate(std.cv* self, uint _Count)
    
    {
        return (std.cp*)AllocateBytes(_Count, 8u, true);
    }

    internal static void Deallocate(std.cv* self, std.cp* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count, 8u);
    }

    internal static std.cv* AssignAllocator(std.cv* self, std.cv* other)
    {
        return self;
    }

    internal static std.db* GetNode(
        std.dg* self
    ) 
    => *(std.db**)self;

    internal static std.cs* GetStringValue(
        std.cf* self
    ) 
    => (std.cs*)self;

    internal static uint MaxSize(std.cv* _Al)
    {
        return 536870911;
    }

    internal static std.cy* GetTreeValuesRef(
        std.cx* self
    ) 
    => (std.cy*)self;

    internal static std.dd* GetContainer(
        std.cy* self
    ) 
    {
        
        return (std.dd*)self;
    }

    internal static std.cq* GetTreeAllocatorRef(
        std.cy* self
    ) 
    => (std.cq*)self;

    /// <summary>
    /// Advances the iterator in place through bcm and returns the same iterator so calls can be
    /// chained.
    /// </summary>
    internal static std.br* Increment(std.br* self)
    {
        bcm((std.dg*)self);
        return self;
    }

    internal static std.br* ConstructIterator(std.br* self, std.db* _Pnode, std.dd* _Plist)
    {
        *(std.db**)self = _Pnode;
        return self;
    }

    internal static std.db** GetRightRef(
        std.db* _Pnode
    ) 
    => (std.db**)((nint)_Pnode + 8);

    internal static std.db** GetParentRef(
        std.db* _Pnode
    ) 
    => (std.db**)((nint)_Pnode + 4);

    internal static std.db** GetLeftRef(
        std.db* _Pnode
    ) 
    => (std.db**)_Pnode;

    internal static void Deallocate(std.da* self, std.db* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count, 64u);
    }

    internal static uint* GetTreeSize(
        std.cr* self
    ) 
    => (uint*)((nint)self + 4);

    internal static std.db** GetMyhead(
        std.cr* self
    ) 
    => (std.db**)self;

    /// <summary>
    /// The node value begins at offset 16, after the links, the color byte at 12 and the nil flag
    /// byte at 13.
    /// </summary>
    internal static std.dh* GetNodeValue(
        std.db* _Pnode
    ) 
    => (std.dh*)((nint)_Pnode + 16);

    internal static sbyte* GetIsNil(
        std.db* _Pnode
    ) 
    => (sbyte*)((nint)_Pnode + 13);

    internal static sbyte* GetColor(
        std.db* _Pnode
    ) 
    => (sbyte*)((nint)_Pnode + 12);

    /// <summary>
    /// The root is read through the head node's offset-4 slot, and the rightmost node through its
    /// offset-8 slot.
    /// </summary>
    internal static std.db** GetRoot(std.bt* self)
    {
        return (std.db**)((nint)(*(std.db**)self) + 4);
    }

    internal static std.db** GetRightmost(std.bt* self)
    {
        return (std.db**)((nint)(*(std.db**)self) + 8);
    }

    /// <summary>
    /// Destroys a subtree by recursing into each right child while the loop walks down the left
    /// links, so recursion depth grows only with right links. A node whose byte at offset 13 is
    /// nonzero stops the walk, and passing such a node frees nothing.
    /// </summary>
    internal static void EraseSubtree(std.bt* self, std.db* _Rootnode)
    {
        std.db* next = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 13) == 0)
            do
            {
                EraseSubtree(self, *(std.db**)((nint)next + 8));
                // The left link is read before the node is released, since the node's memory is
                // handed back by DeallocateBytes two lines later.
                next = *(std.db**)next;
                // The stored value at offset 16 goes to bfh before the 64-width node block is
                // freed.
                bfh((std.dh*)((nint)_Rootnode + 16), 0u);
                DeallocateBytes(_Rootnode, 1u, 64u);
                _Rootnode = next;
            }
            while (*(sbyte*)((nint)next + 13) == 0);
    }

    internal static std.dg* ConstructIterator(std.dg* self, std.db* _Pnode, std.dd* _Plist)
    {
        *(std.db**)self = _Pnode;
        return self;
    }

    internal static std.dh* GetNodeValueRef(
        std.db* _Pnode
    ) 
    => (std.dh*)((nint)_Pnode + 16);

    internal static sbyte* GetIsNilRef(
        std.db* _Pnode
    ) 
    => (sbyte*)((nint)_Pnode + 13);

    internal static sbyte* GetColorRef(
        std.db* _Pnode
    ) 
    => (sbyte*)((nint)_Pnode + 12);

    internal static std.dd* GetContainerRef(
        std.cr* self
    ) 
    => (std.dd*)self;

    internal static uint GetMaxSize(std.cv* self)
    {
        return 536870911;
    }

    internal static std.dd* GetContainerRef(
        std.cy* self
    ) 
    => (std.dd*)self;

    /// <summary>
    /// NotNull and IsNull ignore their second argument and test only the pointer stored at offset 0
    /// of the holder.
    /// </summary>
    internal static bool NotNull(
        std.ca* _Left, void* _Right
    ) 
    => *(void**)_Left != null;

    internal static bool NotNull(
        std.bz* _Left, void* _Right
    ) 
    => *(void**)_Left != null;

    internal static bool NotNull(
        std.cb* _Left, void* _Right
    ) 
    => *(void**)_Left != null;

    internal static bool NotNull(
        std.cc* _Left, void* _Right
    ) 
    => *(void**)_Left != null;

    /// <summary>
    /// Starts an empty vector by nulling first, last and end. GetVectorSize then gives 0, and
    /// TidyVector skips the vector.
    /// </summary>
    internal static std.co* ConstructVectorValues(std.co* self, std.cm* _Al)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        *(void**)((nint)self + 8) = null;
        return self;
    }

    internal static std.cp* MoveRange(std.bx* self, std.bq _First, std.bq _Last, std.cp* _Ptr)
    {
        return bdz(_First, _Last, _Ptr, (std.cm*)self);
    }

    internal static std.ck* Forward(std.ck* _Arg)
    {
        return _Arg;
    }

    internal static std.cd* Forward(std.cd* _Arg)
    {
        return _Arg;
    }

    internal static std.cm* ConvertAllocator(std.cm* self, std.cv* _Right)
    {
        return self;
    }

    internal static std.cq* ConvertAllocator(std.cq* self, std.da* _Right)
    {
        return self;
    }

    /// <summary>
    /// Destroy overloads for plain pointer slots have empty bodies, so pointers need no teardown
    /// here.
    /// </summary>
    internal static void Destroy(std.ck* self, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Writes the value only when the target slot pointer is non-null; a null slot is skipped with
    /// no error.
    /// </summary>
    internal static void Construct(std.ck* self, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
            *_Ptr = *value;
    }

    internal static std.db** Forward(std.db** _Val)
    {
        return _Val;
    }

    internal static void Destroy(std.cq* self, std.db** _Ptr)
    {
    }

    internal static void DestroyRange(std.cp* _First, std.cp* _Last, std.cm* _Al)
    {
        if (_First != _Last)
            do
            {
                uint handle = *(uint*)((nint)_First + 4);
                if (handle != 0)
                {
                    bgv(handle);
                }
                _First = (std.cp*)((nint)_First + 8);
            }
            while (_First != _Last);
    }

    internal static std.dh* Forward(std.dh* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Value destruction goes through bfh with 0, the same call EraseSubtree makes for each node.
    /// </summary>
    internal static void Destroy(std.cq* self, std.dh* _Ptr)
    {
        bfh(_Ptr, 0u);
    }

    /// <summary>
    /// Returns result unchanged without reading self.
    /// </summary>
    internal static std.di* GetKeyCompare(std.bt* self, std.di* result)
    {
        return result;
    }

    internal static std.di* GetKeyCompare(
        std.cr* self
    ) 
    => (std.di*)self;

    internal static std.di* GetKeyCompare(
        std.cx* self
    ) 
    => (std.di*)self;

    internal static bool IsNull(std.ca* _Left, void* right)
    {
        return *(void**)_Left == null;
    }

    internal static bool IsNull(std.bz* _Left, void* right) =>
       *(void**)_Left == null;

    internal static bool IsNull(std.cb* _Left, void* right) =>
       *(void**)_Left == null;

    internal static bool IsNull(std.cc* _Left, void* right) =>
       *(void**)_Left == null;

    internal static std.cq* Forward(
        std.cq* _Arg
    ) 
    => _Arg;

    /// <summary>
    /// Nulls the head and zeroes the count, then stores beq's result as the head, so the tree
    /// starts with a count of 0.
    /// </summary>
    internal static std.cr* ConstructTreeValues(std.cr* self, std.di* _Parg, std.cq* _Al)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        *(std.db**)self = beq(self);
        return self;
    }

    internal static std.cm* Forward(
        std.cm* _Arg
    ) 
    => _Arg;

    /// <summary>
    /// Only nulls the three pointer words; the tag and allocator arguments are not read.
    /// </summary>
    internal static std.ct* ConstructVectorPair(std.ct* self, std._One_then_variadic_args_t tag, std.cm* _Val1)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        *(void**)((nint)self + 8) = null;
        return self;
    }

    internal static std.ck* Move(std.ck* _Arg)
    {
        return _Arg;
    }

    internal static std.cv* Forward(std.cv* _Arg)
    
    {
        return _Arg;
    }

    internal static std.da* Forward(std.da* _Arg)
    {
        return _Arg;
    }

    internal static void Destroy(SecurityLib.de* _Al, sbyte** _Ptr)
    {
    }

    internal static void Construct(SecurityLib.de* _Al, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
            *_Ptr = *value;
    }

    internal static void Destroy(std.da* _Al, std.db** _Ptr)
    {
    }

    internal static void DestroyRange(std.cp* _First, std.cp* _Last, std.cm* _Al, std.ab tag)
    {
        if (_First != _Last)
            do
            {
                uint handle = *(uint*)((nint)_First + 4);
                if (handle != 0)
                {
                    bgv(handle);
                }
                _First = (std.cp*)((nint)_First + 8);
            }
            while (_First != _Last);
    }

    internal static void Destroy(std.da* _Al, std.dh* _Ptr)
    {
        bfh(_Ptr, 0u);
    }

    internal static std.ck* CopyAllocator(std.ck* self, std.ck* _Right)
    {
        return self;
    }

    internal static std.cw* ConstructVectorValues(std.cw* self)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        *(void**)((nint)self + 8) = null;
        return self;
    }

    internal static std.cm* CopyAllocator(std.cm* self, std.cm* _Right)
    {
        return self;
    }

    internal static void InitHead(std.cr* self)
    {
        *(std.db**)self = beq(self);
    }

    /// <summary>
    /// Reads the count at offset 4, the same field GetTreeSize exposes.
    /// </summary>
    internal static uint Size(std.bt* self)
    {
        return *(uint*)((nint)self + 4);
    }

    internal static SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails* ReadServiceDetails(std.ca* self)
    {
        return *(SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails**)self;
    }

    internal static SecurityLib.de* CopyAllocator(SecurityLib.de* self, SecurityLib.de* other)
    {
        return self;
    }

    internal static uint* GetTreeSizeRef(
        std.cr* self
    ) 
    => (uint*)((nint)self + 4);

    internal static std.db* Allocate(std.cq* self, uint _Count)
    
    {
        return (std.db*)AllocateBytes(_Count, 64u, true);
    }

    internal static std.db* Allocate(std.da* self, uint _Count)
    
    {
        return (std.db*)AllocateBytes(_Count, 64u, true);
    }

    /// <summary>
    /// Only the two leading words are nulled; the comparator, args and allocator arguments are not
    /// read.
    /// </summary>
    internal static std.cx* ConstructTreePair(std.cx* self, std._One_then_variadic_args_t tag, std.di* _Val1, std._One_then_variadic_args_t* args, std.cq* allocator)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        return self;
    }

    internal static std.cp* Forward(std.cp* _Src)
    {
        return _Src;
    }

    internal static std.cp** StorePointer(std.cp** _Dest, std.cp* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    internal static void Destroy(SecurityLib.de* _Al, sbyte** _Ptr, std.ab tag)
    {
    }

    internal static void Construct(std.ab tag, SecurityLib.de* _Al, sbyte** _Ptr, sbyte** value)
    {
        if (_Ptr != null)
            *_Ptr = *value;
    }

    internal static void DestroyPointer(std.da* self, std.db** _Ptr)
    {
    }

    internal static std.cp* Unfancy(
        std.cp* _Ptr
    ) 
    => _Ptr;

    /// <summary>
    /// Destroys one element by releasing its nonzero handle at offset 4, but leaves the 8-byte slot
    /// allocated.
    /// </summary>
    internal static void Destroy(std.cm* self, std.cp* _Ptr)
    {
        uint handle = *(uint*)((nint)_Ptr + 4);
        if (handle != 0)
        {
            bgv(handle);
        }
    }

    internal static void DestroyValue(std.da* self, std.dh* _Ptr)
    {
        bfh(_Ptr, 0u);
    }

    internal static std.cm* Move(
        std.cm* _Arg
    ) 
    => _Arg;

    internal static void Construct(std.cq* self, std.db** _Ptr, std.db** value)
    {
        if (_Ptr != null)
            *_Ptr = *value;
    }

    internal static std.cp* GetPointer(
        std.bq* self
    ) 
    => *(std.cp**)self;

    internal static std.di* Forward(
        std.di* _Arg
    ) 
    => _Arg;

    internal static std._One_then_variadic_args_t* Forward(
        std._One_then_variadic_args_t* _Arg
    ) 
    => _Arg;

    internal static std.cy* ConstructTreePair(std.cy* self, std._One_then_variadic_args_t tag, std.cq* _Val1)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        return self;
    }

    /// <summary>
    /// Delegates to bfw with self cast to the tree values view; both tags are ignored.
    /// </summary>
    internal static std.db* CopyNode(std.bt* self, std.dh* _Val, std.bt._Copy_tag copyTag, std.ab tag)
    {
        return bfw((std.cr*)self, _Val);
    }

    internal static std._Any_tag* ConstructAnyTag(std._Any_tag* self, std.dk* other)
    {
        return self;
    }

    internal static void Destroy(std.cv* _Al, std.cp* _Ptr)
    {
        uint handle = *(uint*)((nint)_Ptr + 4);
        if (handle != 0)
        {
            bgv(handle);
        }
    }

    internal static std.db** Move(
        std.db** _Arg
    ) 
    => _Arg;

    internal static void Construct(std.da* _Al, std.db** _Ptr, std.db** value)
    {
        if (_Ptr != null)
            *_Ptr = *value;
    }

    internal static std.dd* ConstructContainer(std.dd* self)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        return self;
    }

    internal static std.cq* CopyAllocator(std.cq* self, std.cq* _Right)
    {
        return self;
    }

    /// <summary>
    /// A null _Ptr skips everything. Otherwise the element's two words are zeroed before bgp runs
    /// on it with value, so bgp always starts from a zeroed element.
    /// </summary>
    internal static void Construct(std.cm* self, std.cp* _Ptr, std.cp* value)
    {
        if (_Ptr != null)
        {
            *(void**)_Ptr = null;
            *(void**)((nint)_Ptr + 4) = null;
            bgp((std.dl*)_Ptr, (std.dl*)value);
        }
    }

    internal static void DestroyElement(std.cv* self, std.cp* _Ptr)
    {
        uint handle = *(uint*)((nint)_Ptr + 4);
        if (handle != 0)
        {
            bgv(handle);
        }
    }

    internal static void ConstructPointer(std.da* self, std.db** _Ptr, std.db** value)
    {
        if (_Ptr != null)
            *_Ptr = *value;
    }

    internal static std.cq* Move(
        std.cq* _Arg
    ) 
    => _Arg;

    /// <summary>
    /// Releases the handle, then frees the element's own 8 bytes through delete only when bit 0 of
    /// flags is set. For example, flags 1 or 3 free it, while flags 0 or 2 do not. The pointer is
    /// returned in every case.
    /// </summary>
    internal static void* DeleteElement(std.cp* self, uint flags)
    {
        uint handle = *(uint*)((nint)self + 4);
        if (handle != 0)
        {
            bgv(handle);
        }
        if ((flags & 1) != 0)
            delete(self, 8u);
        return self;
    }

    internal static void ReleaseNode(std.cr* self, std.db* _Pnode)
    {
        DeallocateBytes(_Pnode, 1u, 64u);
    }

    internal static void DestroyHandle(std.cp* self)
    {
        uint handle = *(uint*)((nint)self + 4);
        if (handle != 0)
        {
            bgv(handle);
        }
    }

    internal static void DestroyHandle(std.dl* self)
    {
        uint handle = *(uint*)((nint)self + 4);
        if (handle != 0)
        {
            bgv(handle);
        }
    }

    internal static std.dh* Move(
        std.dh* _Arg
    ) 
    => _Arg;

    /// <summary>
    /// A null _Ptr returns early with done set, so nothing is built. If bgq exits by exception,
    /// done stays false and the finally block calls delete on the slot before the exception
    /// continues outward.
    /// </summary>
    internal static void ConstructValue(std.cq* self, std.dh* _Ptr, std.dh* value)
    {
        std.dh* _DtorPos = _Ptr;
        bool done = false;
        try
        {
            if (_Ptr == null)
            {
                done = true;
                return;
            }
            bgq(_Ptr, value);
            done = true;
        }
        finally
        {
            if (!done)
            {
                // _DtorPos and _Ptr hold the same address here, since _Ptr is never reassigned.
                delete((void*)_DtorPos, (void*)_Ptr);
            }
        }
    }

    internal static std.cp* AddressOf(
        std.cp* _Arg
    ) 
    => _Arg;

    internal static void Construct(std.cv* _Al, std.cp* _Ptr, std.cp* value)
    {
        if (_Ptr != null)
        {
            *(void**)_Ptr = null;
            *(void**)((nint)_Ptr + 4) = null;
            bgp((std.dl*)_Ptr, (std.dl*)value);
        }
    }

    /// <summary>
    /// Same guarded construction as the std.cq overload: a null target does nothing, and an
    /// exception from bgq triggers delete on the slot.
    /// </summary>
    internal static void ConstructValue(std.da* _Al, std.dh* _Ptr, std.dh* value)
    {
        std.dh* _DtorPos = _Ptr;
        bool done = false;
        try
        {
            if (_Ptr == null)
            {
                done = true;
                return;
            }
            bgq(_Ptr, value);
            done = true;
        }
        finally
        {
            if (!done)
            {
                delete((void*)_DtorPos, (void*)_Ptr);
            }
        }
    }

    internal static void ConstructElement(std.cv* self, std.cp* _Ptr, std.cp* value)
    {
        if (_Ptr != null)
        {
            *(void**)_Ptr = null;
            *(void**)((nint)_Ptr + 4) = null;
            bgp((std.dl*)_Ptr, (std.dl*)value);
        }
    }

    /// <summary>
    /// Copies an element by zeroing both words, letting bgp fill them from _Other, and returning
    /// self for chaining.
    /// </summary>
    internal static std.cp* CopyHandle(std.cp* self, std.cp* _Other)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        bgp((std.dl*)self, (std.dl*)_Other);
        return self;
    }

    /// <summary>
    /// An element with both words zero has handle 0, which the destroy helpers skip, so such an
    /// element needs no release.
    /// </summary>
    internal static std.dl* ConstructHandle(std.dl* self)
    {
        *(void**)self = null;
        *(void**)((nint)self + 4) = null;
        return self;
    }

    /// <summary>
    /// Repeats the guarded pattern: done is set only after bgq returns or when _Ptr is null, so the
    /// finally block deletes the slot only when bgq throws.
    /// </summary>
    internal static void ConstructNodeValue(std.da* self, std.dh* _Ptr, std.dh* value)
    {
        std.dh* _DtorPos = _Ptr;
        bool done = false;
        try
        {
            if (_Ptr == null)
            {
                done = true;
                return;
            }
            bgq(_Ptr, value);
            done = true;
        }
        finally
        {
            if (!done)
            {
                delete((void*)_DtorPos, (void*)_Ptr);
            }
        }
    }
}
