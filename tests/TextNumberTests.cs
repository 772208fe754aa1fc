/*
 * Checks that NumerToText reads an amount as capitalised Vietnamese words, the main unit first and
 * the fractional unit after.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace GALRIVAN.Commons.Tests
{
    public class TextNumberTests : CultureFixed
    {
        [Fact]
        public void AmountInVietnameseWords()
        {
            Assert.Equal("Một triệu năm trăm nghìn đồng", TextNumber.NumerToText("1,500,000", "đồng", "xu"));
        }

        [Theory]
        [InlineData("1500.50", "Một nghìn năm trăm đồng năm mươi xu")]
        [InlineData("215", "Hai trăm mười lăm đồng")]
        [InlineData("10000", "Mười nghìn đồng")]
        [InlineData("21", "Hai mươi mốt đồng")]
        [InlineData("35", "Ba mươi lăm đồng")]
        [InlineData("1005", "Một nghìn lẻ năm đồng")]
        [InlineData("-2000000001", "Hai tỉ lẻ một đồng")]
        [InlineData("0", "")]
        public void DecimalsAndGroupRules(string amount, string words)
        {
            // The cases cover "lẻ" for an empty tens place, "mốt" and "lăm" as final digits, a
            // dropped minus sign and "" for zero.
            Assert.Equal(words, TextNumber.NumerToText(amount, "đồng", "xu"));
        }

        [Fact]
        public void AmountReadTheSameUnderACommaDecimalCulture()
        {
            // vi-VN uses a decimal comma, yet the dot in "1500.50" still reads as the decimal
            // point.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("vi-VN");
            Assert.Equal("Một nghìn năm trăm đồng năm mươi xu", TextNumber.NumerToText("1500.50", "đồng", "xu"));
        }
    }
}
