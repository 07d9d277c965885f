/*
 * Checks that ApiResult counts a code as successful only from 200 to 299; 199 and 300 are the
 * bounds just outside that range.
 */
using LORVORIX.MobileCustomer.Models;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class ApiResultTests
    {
        [Theory]
        [InlineData(200, true)]
        [InlineData(204, true)]
        [InlineData(199, false)]
        [InlineData(300, false)]
        [InlineData(500, false)]
        public void OnlyA2xxCodeIsSuccessful(int code, bool successful)
        {
            Assert.Equal(successful, new ApiResult<string>("{}", code, "{}").IsSuccessful);
        }
    }
}
