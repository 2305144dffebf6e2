extern alias InvoiceWrapperDll;
using System;
using Xunit;

namespace Enterprise.Tests.InvoicePaymentsWrapper
{
    // 029: the managed jobs called directly (their callers are the DLL's absent native classes), handed native
    // memory as those callers lay it out. Only the paths that convert no string can run here (see the README).
    public unsafe class InvoicePaymentsWrapperTests
    {
        // ToDateTime: a 24-byte std::string, characters inline, size at +16, reserved size at +20.
        [Fact]
        public void AnEmptyNativeStringGivesMinValue()
        {
            byte* native = stackalloc byte[24];
            for (int i = 0; i < 24; i++)
                native[i] = (byte)'1';
            *(int*)(native + 16) = 0;
            *(int*)(native + 20) = 15;
            Assert.Equal(DateTime.MinValue, InvoiceWrapperDll::Module1.ToDateTime((InvoiceWrapperDll::std.bv*)native));
        }

        // BuildApiWrapper: a null native slot skips its setter; one logger wrapper serves as logger and auditor.
        [Fact]
        public void BuildApiWrapperSetsOnlyWhatTheNativeSlotsHold()
        {
            long* slots = stackalloc long[8];
            long* natives = stackalloc long[3];
            for (int i = 0; i < 8; i++)
                slots[i] = 0;
            slots[0] = (long)&natives[0];   // token provider
            slots[4] = (long)&natives[1];   // key storage
            slots[6] = (long)&natives[2];   // logger; service details (slot 2) left null
            var settings = InvoiceWrapperDll::Module1.BuildApiWrapper((InvoiceWrapperDll::std.bz*)slots, (InvoiceWrapperDll::std.ca*)(slots + 2), (InvoiceWrapperDll::std.cb*)(slots + 4), (InvoiceWrapperDll::std.cc*)(slots + 6)).Settings;
            Assert.Null(settings.AuthBaseAddress);
            Assert.Null(settings.PaymentsInBaseAddress);
            Assert.IsType<InvoiceWrapperDll::SageInvoiceIntegrationClientWrapper.AccessTokenProviderWrapper>(settings.AccessTokenProvider);
            Assert.IsType<InvoiceWrapperDll::SageInvoiceIntegrationClientWrapper.KeyStorage>(settings.KeyStorage);
            Assert.IsType<InvoiceWrapperDll::SageInvoiceIntegrationClientWrapper.LoggerWrapper>(settings.Logger);
            Assert.Same(settings.Logger, settings.RequestAuditor);
        }

        [Fact]
        public void NullNativeDetailsGiveNull()
        {
            long* slots = stackalloc long[2];
            slots[0] = slots[1] = 0;
            Assert.Null(InvoiceWrapperDll::Module1.ToCloudServiceDetails((InvoiceWrapperDll::std.fu*)slots, (InvoiceWrapperDll::std.cb*)slots));
            Assert.Null(InvoiceWrapperDll::Module1.ToAccountContact((InvoiceWrapperDll::std.et*)slots));
        }
    }
}
