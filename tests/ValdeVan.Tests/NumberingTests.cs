using ValdeVan.FluidTools.FlexList.Base.ListSupport;
using Xunit;

namespace ValdeVan.Tests
{
    public class NumberingTests
    {
        [Fact]
        public void AlphabeticNumbersRunAToZThenAA()
        {
            var n = new AlphabeticNumberer();
            Assert.Equal("A", n.GetNumeral(1));
            Assert.Equal("Z", n.GetNumeral(26));
            Assert.Equal("AA", n.GetNumeral(27));
            Assert.Equal("AZ", n.GetNumeral(52));
            Assert.Equal(28, n.GetInteger("ab"));
            for (int i = 1; i < 1000; i++)
                Assert.Equal(i, n.GetInteger(n.GetNumeral(i)));
        }

        [Fact]
        public void AlphabeticNumbersRejectWhatIsNoNumeral()
        {
            var n = new AlphabeticNumberer();
            Assert.Equal(0, n.GetInteger(""));
            Assert.Equal(-1, n.GetInteger("A1"));
            Assert.Null(n.GetNumeral(-3));
        }
    }
}
