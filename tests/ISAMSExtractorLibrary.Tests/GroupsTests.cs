/*
 * Checks the registration, year and teaching group extracts and their membership lists against the
 * fixture's shared school. Each test reads the groups and then the members, and compares the
 * members as "group:user" strings. One assertion therefore checks both the pairing and the order
 * of the rows.
 */
using System.Linq;
using Xunit;

namespace ISAMSExtractorLibrary.Tests
{
    [Collection("server")]
    public class GroupsTests
    {
        private readonly ServerFixture fixture;

        public GroupsTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RegistrationGroups_AreThePupilsForms_WithTheirMembers()
        {
            var groups = Controller.Instance.Groups().Registration().Extract(fixture.School);
            var members = Controller.Instance.Groups().Members().Registration().Extract(fixture.School);

            // A form's text is used unchanged as its Id, Name and Code.
            Assert.Equal(new[] { "7A", "RA" }, groups.Select(g => g.Id));
            Assert.Equal(new[] { "7A", "RA" }, groups.Select(g => g.Name));
            Assert.Equal(new[] { "7A", "RA" }, groups.Select(g => g.Code));
            Assert.Equal(new[] { "7A:P001", "7A:P002", "RA:P003" }, members.Select(m => m.GroupId + ":" + m.UserId));
        }

        [Fact]
        public void YearGroups_AreThePupilsNCYears_WithTheirMembers()
        {
            var groups = Controller.Instance.Groups().Year().Extract(fixture.School);
            var members = Controller.Instance.Groups().Members().Year().Extract(fixture.School);

            // Year group ids are the year text, so "R" sits alongside the numeric "7".
            Assert.Equal(new[] { "7", "R" }, groups.Select(g => g.Id));
            Assert.Equal(new[] { "7", "R" }, groups.Select(g => g.Name));
            Assert.Equal(new[] { "7:P001", "7:P002", "R:P003" }, members.Select(m => m.GroupId + ":" + m.UserId));
        }

        [Fact]
        public void TeachingSets_WithAndWithoutTeacher_AndTheirSetLists()
        {
            var sets = Controller.Instance.Groups().Teaching().Extract(fixture.School);
            var members = Controller.Instance.Groups().Members().Teaching().Extract(fixture.School);

            // Teaching sets are identified by the set id, and Code and Name are kept as separate
            // values.
            Assert.Equal(new[] { "101", "102" }, sets.Select(s => s.Id));
            var physics = sets[0];
            Assert.Equal("7A/Ph", physics.Code);
            Assert.Equal("7A Physics", physics.Name);
            // Year is a number here, not the text that the year groups use.
            Assert.Equal(7, physics.Year);
            Assert.Equal("1", physics.SubjectId);
            Assert.Equal(new[] { "JSM" }, physics.TeacherIds);
            // A set with no teacher gives an empty TeacherIds list rather than null.
            Assert.Empty(sets[1].TeacherIds);
            // P002 belongs to both sets, so the members list has one row for each pupil in each
            // set, not one row per pupil.
            Assert.Equal(new[] { "101:P001", "101:P002", "102:P002" }, members.Select(m => m.GroupId + ":" + m.UserId));
        }
    }
}
