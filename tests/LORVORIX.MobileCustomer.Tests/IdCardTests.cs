/*
 * Checks Utils.CheckIdCardDigit on 13-digit numbers: two that pass, one with its last digit
 * changed, one with its last two digits swapped, and one containing a letter.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class IdCardTests
    {
        [Theory]
        [InlineData("1101700203140", true)]
        [InlineData("3550100012345", true)]
        [InlineData("1101700203141", false)]
        [InlineData("3550100012354", false)]
        [InlineData("11017002031a0", false)]
        public void OnlyTheRightCheckDigitPasses(string idCard, bool valid)
        {
            Assert.Equal(valid, Utils.CheckIdCardDigit(idCard));
        }
    }
}
