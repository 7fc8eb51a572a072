using BELTETRA.Core;
using Xunit;

namespace BELTETRA.Tests.Core
{
    public class CheckTests
    {
        [Fact]
        public void RequireThrowsPreConditionExceptionWithMessage()
        {
            var e = Assert.Throws<PreConditionException>(() => Check.Require.IsNotNull(null, "path"));
            Assert.Equal("path can't be null.", e.Message);
        }
    }
}
