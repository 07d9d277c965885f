using LORVORIX.MobileCustomer.Models;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class ConsentStatusTests
    {
        // The consent pages name a policyholder UserLogin (or HasPolicyUser), a user without a policy LoginNonMember (or RegisterOnly).
        [Theory]
        [InlineData(UserStatus.UserLogin, "member")]
        [InlineData(UserStatus.LoginNonMember, "prospect")]
        [InlineData(default(UserStatus), "anonymous")]
        public void TheServerGetsTheStatusThePageMeant(UserStatus status, string sent)
        {
            Assert.Equal(sent, new ConsentRequestModel { UserStatusType = status }.UserStatus);
        }
    }
}
