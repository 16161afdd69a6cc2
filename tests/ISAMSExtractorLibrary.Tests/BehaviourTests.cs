/*
 * Checks the behaviour extracts for March 2014 against the fixture's shared school. Each test
 * first asserts that HasByDates is true, then calls ExtractByDates with the same From and To. The
 * negative extract gives one entry for each detained pupil, followed by the negative conduct
 * records in the range. The positive extract gives only the positive records in the range.
 */
using System;
using System.Linq;
using Xunit;

namespace ISAMSExtractorLibrary.Tests
{
    [Collection("server")]
    public class BehaviourTests
    {
        /// <summary>
        /// To is midnight at the start of 31 March, because a DateTime built with no time part
        /// carries no time of day.
        /// </summary>
        private static readonly DateTime From = new DateTime(2014, 3, 1);
        private static readonly DateTime To = new DateTime(2014, 3, 31);

        private readonly ServerFixture fixture;

        public BehaviourTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void Negative_IsEachDetainedPupil_ThenNegativeConductRecordsInTheRange()
        {
            Assert.True(Controller.Instance.Behaviour().Negative().HasByDates());
            var negative = Controller.Instance.Behaviour().Negative().ExtractByDates(fixture.School, From, To);

            // "601#P002" and "601#P003" join one detention id to each of its two pupils with '#',
            // so one detention yields two entries; conduct records such as 502 keep their own id.
            Assert.Equal(new[] { "601#P002", "601#P003", "502", "503" }, negative.Select(n => n.Id));
            // The first entry is the detention for P002, whose Activity and BehaviourTypes come
            // from the detention rather than from a conduct record.
            var detention = negative[0];
            Assert.Equal("Talking in class", detention.Description);
            Assert.Equal("Friday detention", detention.Activity);
            Assert.Equal(new[] { "P002" }, detention.StudentIds);
            Assert.Equal(new[] { "Detention" }, detention.BehaviourTypes);
            Assert.Equal(new DateTime(2014, 3, 7, 15, 30, 0), detention.Date);
            // AuthorisedOn without milliseconds leaves the date unset.
            Assert.Null(negative[1].Date);

            // Index 2 is the first plain conduct record, which follows every detention entry.
            var record = negative[2];
            Assert.Equal("No maths homework", record.Description);
            Assert.Equal(new[] { "TBR" }, record.TeacherIds);
            Assert.Equal(new[] { "P002" }, record.StudentIds);
            Assert.Equal(new[] { "Homework" }, record.BehaviourTypes);
            Assert.Equal(new DateTime(2014, 3, 6, 11, 30, 0), record.Date);
            // A conduct record that has no description gives null, not an empty string.
            Assert.Null(negative[3].Description);
        }

        [Fact]
        public void Positive_IsPositiveConductRecordsInTheRangeOnly()
        {
            Assert.True(Controller.Instance.Behaviour().Positive().HasByDates());
            var positive = Controller.Instance.Behaviour().Positive().ExtractByDates(fixture.School, From, To);

            // Record 504 is positive but dated 2014-05-01.
            var merit = Assert.Single(positive);
            // Only 501 remains, because 504 lies outside the range even though it is positive.
            Assert.Equal("501", merit.Id);
            Assert.Equal("Excellent experiment write-up", merit.Description);
            Assert.Equal(new[] { "JSM" }, merit.TeacherIds);
            Assert.Equal(new[] { "P001" }, merit.StudentIds);
            Assert.Equal(new[] { "Merit" }, merit.BehaviourTypes);
            Assert.Equal(new DateTime(2014, 3, 5, 10, 0, 0), merit.Date);
        }
    }
}
