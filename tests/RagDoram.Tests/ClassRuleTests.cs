using Xunit;
using static GlobalRagInfo;

namespace RagDoram.Tests
{
    public class ClassRuleTests
    {
        [Fact]
        public void ThirdClassesStartHigherAndReachLevel200()
        {
            RagClassInformation info = new RagClassInformation(CLASS_INFO.CLASS_RUNE_KNIGHT);

            Assert.Equal(CLASS_DIMENTION_INFO.DIMENTION_3, info.ClassDimention);
            Assert.Equal(100u, info.InitialStatusPoint);
            Assert.Equal(130u, info.MaxStatusBoundary);
            Assert.Equal(99u, info.MinLevelBoundary);
            Assert.Equal(200u, info.MaxLevelBoundary);
            Assert.True(info.isMan);
        }
    }
}
