using System;
using Xunit;

namespace Enterprise.Tests.P26
{
    // 019/020: interop declarations only; the native components are absent, so creating one throws here.
    public class NativeComponentTests
    {
        [Fact]
        public void CreatingADashboardOrImportComponentThrows()
        {
            Assert.ThrowsAny<Exception>(() => new NordeLor.CGraph());
            Assert.ThrowsAny<Exception>(() => new GalvoMex.CImportEngine());
        }
    }
}
