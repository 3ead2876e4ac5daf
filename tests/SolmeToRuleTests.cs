using System;
using System.Collections;
using SolmeTo;
using Xunit;

namespace Tests
{
    /// <summary>The ordering and text rules that browsing rests on.</summary>
    [Collection("SolmeTo")]
    public class SolmeToRuleTests
    {
        private static Movie Recording(string title, string year = "", DateTime added = default(DateTime))
        {
            var movie = new RecordedTvMovie { Title = title, Year = year, DateAdded = added };
            return movie;
        }

        private static int Sign(IComparer comparer, Movie x, Movie y)
        {
            return Math.Sign(comparer.Compare(x, y));
        }

        [Fact]
        public void TitleComparer_IgnoresOneLeadingArticleAndCase_AndComparesNumbersByValue()
        {
            var comparer = new MovieTitleComparer();
            Assert.Equal(-1, Sign(comparer, Recording("Film 9"), Recording("film 10")));
            Assert.Equal(-1, Sign(comparer, Recording("The Birds"), Recording("Casablanca")));
            Assert.Equal(0, Sign(comparer, Recording("An Apple"), Recording("apple")));
            Assert.Equal(-1, Sign(comparer, Recording("Another"), Recording("Other")));
        }

        [Fact]
        public void YearAndDateComparers_PutTheNewestFirst_AndUndatedLast()
        {
            Assert.Equal(-1, Sign(new MovieYearComparer(), Recording("a", "2001"), Recording("b", "1999")));
            Assert.Equal(1, Sign(new MovieYearComparer(), Recording("a", ""), Recording("b", "1999")));
            Assert.Equal(-1, Sign(new MovieDateAddedComparer(), Recording("a", added: new DateTime(2020, 1, 2)), Recording("b", added: new DateTime(2020, 1, 1))));
        }

        [Fact]
        public void StripPrefixesAndPadNumbers()
        {
            Assert.Equal("A-Team", StringUtilities.StripPrefixes("The A-Team"));
            Assert.Equal("Another Day", StringUtilities.StripPrefixes("Another Day"));
            Assert.Equal("Part 0000000002 of 0000000010", AddInCommon.PadNumbersInString("Part 2 of 10", 10));
        }
    }
}
