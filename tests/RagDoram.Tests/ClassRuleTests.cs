/*
 * Checks the class rules of RagClassInformation: the tier, starting status points, and status and
 * level limits each class group gets, and that setting the tier directly keeps the chosen class.
 * It also checks that the button Tags on every class-select page map one-to-one onto CLASS_INFO
 * labels of the right tier. The page test reads the .xaml sources by walking up from the test
 * output folder, so it needs the source tree beside the build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GlobalRagInfo;

namespace RagDoram.Tests
{
    public class ClassRuleTests
    {
        [Theory]
        [InlineData("CLASS_0_NOVICE", "DIMENTION_0", 48u, 99u, 1u, 99u)]
        [InlineData("CLASS_1_GUNSLINGER", "DIMENTION_1", 48u, 99u, 1u, 99u)]
        [InlineData("CLASS_2_DANCER", "DIMENTION_2", 48u, 99u, 1u, 99u)]
        [InlineData("CLASS_T2_GYPSY", "DIMENTION_T2", 100u, 99u, 1u, 99u)]
        [InlineData("CLASS_RUNE_KNIGHT", "DIMENTION_3", 100u, 130u, 99u, 200u)]
        [InlineData("CLASS_STAR_GLADIATOR", "DIMENTION_EX", 48u, 130u, 99u, 200u)]
        [InlineData("CLASS_SUMMONER", "DIMENTION_EX", 48u, 130u, 1u, 200u)]
        public void EachClassGroupHasItsPointsAndLimits(string classInfo, string tier, uint startPoints, uint maxStatus, uint minLevel, uint maxLevel)
        {
            // Enum values of the program's assembly in InlineData stop xunit from finding the
            // test, so they are passed by name.
            RagClassInformation info = new RagClassInformation(Enum.Parse<CLASS_INFO>(classInfo));

            // Every group has a minimum status of 1, and a new RagClassInformation is male by
            // default. Only the start points and the status and level limits differ; for example,
            // a third-tier class gets 100 points, stats up to 130 and levels 99 to 200.
            Assert.Equal(Enum.Parse<CLASS_DIMENTION_INFO>(tier), info.ClassDimention);
            Assert.Equal(startPoints, info.InitialStatusPoint);
            Assert.Equal(1u, info.MinStatusBoundary);
            Assert.Equal(maxStatus, info.MaxStatusBoundary);
            Assert.Equal(minLevel, info.MinLevelBoundary);
            Assert.Equal(maxLevel, info.MaxLevelBoundary);
            Assert.True(info.isMan);
        }

        [Fact]
        public void ThirdTierSetByDimentionKeepsTheClass()
        {
            RagClassInformation info = new RagClassInformation(CLASS_INFO.CLASS_2_KNIGHT);
            // Setting DIMENTION_3 on a second-tier class switches its limits to the third-tier
            // ones, but the Class it reports stays Knight.
            info.SetClassDimentionInfo(CLASS_DIMENTION_INFO.DIMENTION_3);

            Assert.Equal(CLASS_INFO.CLASS_2_KNIGHT, info.Class);
            Assert.Equal(new uint[] { 100, 1, 130, 99, 200 }, new[] { info.InitialStatusPoint, info.MinStatusBoundary, info.MaxStatusBoundary, info.MinLevelBoundary, info.MaxLevelBoundary });
        }

        /// <summary>
        /// Each class button's Tag is matched with CLASS_INFO's labels the way the pages' click
        /// handlers do; every Tag must name exactly one class of the tier its tab stands for.
        /// </summary>
        [Theory]
        [InlineData("PageClassSelect0M.xaml", 1, "DIMENTION_0")]
        [InlineData("PageClassSelect0W.xaml", 1, "DIMENTION_0")]
        [InlineData("PageClassSelect1M.xaml", 10, "DIMENTION_1")]
        [InlineData("PageClassSelect1W.xaml", 10, "DIMENTION_1")]
        [InlineData("PageClassSelect2M.xaml", 14, "DIMENTION_2")]
        [InlineData("PageClassSelect2W.xaml", 14, "DIMENTION_2")]
        [InlineData("PageClassSelectT2M.xaml", 12, "DIMENTION_T2")]
        [InlineData("PageClassSelectT2W.xaml", 12, "DIMENTION_T2")]
        [InlineData("PageClassSelect3M.xaml", 20, "DIMENTION_3 DIMENTION_EX")]
        [InlineData("PageClassSelect3W.xaml", 20, "DIMENTION_3 DIMENTION_EX")]
        public void ClassPageTagsNameClassesOfTheirTier(string page, int buttons, string tiers)
        {
            string xaml = File.ReadAllText(Path.Combine(SourceFolder(), page));
            // Only Button elements that carry a Tag are captured. Because the distinct tag count
            // must equal the total Button count, a button without a Tag, or two buttons sharing
            // one, fails the test.
            List<string> tags = Regex.Matches(xaml, "<Button[^>]* Tag=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();

            Assert.Equal(buttons, Regex.Matches(xaml, "<Button ").Count);
            Assert.Equal(buttons, tags.Distinct().Count());
            foreach (string tag in tags)
            {
                CLASS_INFO[] named = Enum.GetValues(typeof(CLASS_INFO)).Cast<CLASS_INFO>().Where(c => tag.Equals(StringEnum.GetStringValue(c))).ToArray();
                Assert.True(named.Length == 1, page + ": " + tag);
                // Third-tier pages also hold extended classes such as Summoner, so their tiers
                // string names two tiers, split on the space.
                Assert.Contains(new RagClassInformation(named[0]).ClassDimention.ToString(), tiers.Split(' '));
            }
        }

        private static string SourceFolder()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs parent folders until one holds src/RagDoram.csproj. With no such folder,
            // Parent becomes null at the root and the loop throws.
            while (!File.Exists(Path.Combine(dir.FullName, "src", "RagDoram.csproj")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "src");
        }
    }
}
