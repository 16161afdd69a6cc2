/*
 * Checks the school-level extracts against the fixture's shared school: active subjects, rooms,
 * timetable days, periods, instances and lessons, attendance codes, and the lookup from a
 * teacher's user code to a staff id. Ordered lists are compared element by element, so every
 * assertion checks order as well as content. Several expected values rest on edge cases that the
 * test data holds, as the comments inside the tests note.
 */
using System;
using System.Linq;
using Xunit;

namespace ISAMSExtractorLibrary.Tests
{
    [Collection("server")]
    public class SchoolTests
    {
        private readonly ServerFixture fixture;

        public SchoolTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void Subjects_AreTheActiveOnes_OnceEach_FirstDepartmentFirst()
        {
            var subjects = Controller.Instance.Subjects().ExtractActive(fixture.School);

            // Subject 2 is "0" and subject 4 is "true": only "1" is active. Subject 3 is under both departments.
            Assert.Equal(new[] { "1", "3" }, subjects.Select(s => s.Id));
            // Subject 3 is listed once, even though it sits under two departments.
            Assert.Equal(new[] { "PHY", "MA" }, subjects.Select(s => s.Code));
            Assert.Equal(new[] { "Physics", "Mathematics" }, subjects.Select(s => s.Name));
            // A subject with no description gives null.
            Assert.Equal(new[] { "Physics (GCSE)", null }, subjects.Select(s => s.Description));
        }

        [Fact]
        public void Rooms_AreEveryBuildingsClassrooms_FirstOfARepeatedIdKept()
        {
            var rooms = Controller.Instance.Rooms().Extract(fixture.School);

            // Rooms from every building are merged; where an id repeats, the first room is kept,
            // so each of the three ids appears once.
            Assert.Equal(new[] { "201", "202", "203" }, rooms.Select(r => r.Id));
            Assert.Equal(new[] { "LAB1", "M1", "AX1" }, rooms.Select(r => r.Code));
            Assert.Equal(new[] { "Lab 1", "Maths 1", "Annex 1" }, rooms.Select(r => r.Name));
            Assert.Equal(new[] { "Physics laboratory", null, "Annex classroom" }, rooms.Select(r => r.Description));
        }

        [Fact]
        public void TimetableDaysAndPeriods_ComeFromTheStructure()
        {
            var days = Controller.Instance.Timetables().Days().Extract(fixture.School);
            var periods = Controller.Instance.Timetables().Periods().Extract(fixture.School);

            // Each day and period is joined into one string, so that its id, day link, name and
            // Order are checked together.
            Assert.Equal(new[] { "1:Monday:1", "2:Tuesday:2" }, days.Select(d => d.Id + ":" + d.Name + ":" + d.Order));
            Assert.Equal(new[] { "11:1:Period 1:1", "12:1:Period 2:2", "21:2:Period 1:1", "22:2:Period 2:2" },
                periods.Select(p => p.Id + ":" + p.DayId + ":" + p.Name + ":" + p.Order));
        }

        [Fact]
        public void TimetableInstances_AreEachPeriodWeeklyThroughTheYear()
        {
            var instances = Controller.Instance.Timetables().Instances().Extract(fixture.School);

            // Weeks starting 2013-09-01 up to 2014-07-20 inclusive: 47, in each of which both Weeks of the
            // structure give their two periods.
            Assert.Equal(47 * 4, instances.Count);
            var first = instances[0];
            // An instance id is the date in yyyy-MM-dd form, then '#', then the period id.
            Assert.Equal("2013-09-02#11", first.Id);
            Assert.Equal("11", first.PeriodId);
            Assert.Equal(new DateTime(2013, 9, 2, 9, 0, 0), first.Start);
            // Period 11 runs from 9:00 to 9:50 on the first Monday.
            Assert.Equal(new DateTime(2013, 9, 2, 9, 50, 0), first.End);
            // Index 3 is period 12 in the second week, so the instances for a day run week by
            // week, with each week's two periods in turn.
            Assert.Equal("2013-09-09#12", instances[3].Id);
            // Index 94, which is 47 × 2, is the first Tuesday instance, so all 94 Monday instances
            // come before any Tuesday instance.
            Assert.Equal("2013-09-03#21", instances[47 * 2].Id);
            // The last instance is Tuesday's second period in the week that starts on 2014-07-20,
            // beginning at 10:00.
            Assert.Equal(new DateTime(2014, 7, 22, 10, 0, 0), instances.Last().Start);
        }

        [Fact]
        public void TimetableLessons_CarryTheirSetsIdAndOptionalRoom()
        {
            var lessons = Controller.Instance.Timetables().Lessons().Extract(fixture.School);

            Assert.Equal(new[] { "301", "302" }, lessons.Select(l => l.Id));
            Assert.Equal(new[] { "101", "102" }, lessons.Select(l => l.GroupId));
            Assert.Equal(new[] { "11", "21" }, lessons.Select(l => l.PeriodId));
            // A lesson with no room gives a null RoomId rather than an empty string.
            Assert.Equal(new[] { "201", null }, lessons.Select(l => l.RoomId));
            Assert.Equal(new[] { "TBR" }, lessons[1].TeacherIds);
        }

        [Fact]
        public void AttendanceCodes_RegistrationMarkIsTheCodesFirstCharacter_LessonCodesEmpty()
        {
            var codes = Controller.Instance.Attendance().Codes();

            Assert.True(codes.HasRegistration());
            var registration = codes.ExtractRegistration(fixture.School);

            Assert.Equal(new[] { "1", "2" }, registration.Select(c => c.Id));
            Assert.Equal(new[] { "Present", "Authorised absence" }, registration.Select(c => c.Description));
            // The mark is a char: '/' for Present and 'A' for Authorised absence.
            Assert.Equal(new[] { '/', 'A' }, registration.Select(c => c.Mark));
            // The lesson code extract is empty, while the registration codes are not.
            Assert.Empty(codes.ExtractLesson(fixture.School));
        }

        [Fact]
        public void TeacherIdFromTeacherUserCode_GivesTheStaffId_OrEmptyForAnUnknownCode()
        {
            // The client is obtained for this school, so the lookups below use that school's data.
            var client = iSAMSClient.Instance(fixture.School);

            // Staff 13 repeats the UserCode JSM; the first staff member with a code keeps it.
            Assert.Equal("11", client.TeacherIdFromTeacherUserCode("JSM"));
            Assert.Equal("12", client.TeacherIdFromTeacherUserCode("TBR"));
            // An unknown user code gives an empty string, not null.
            Assert.Equal("", client.TeacherIdFromTeacherUserCode("XYZ"));
        }
    }
}
