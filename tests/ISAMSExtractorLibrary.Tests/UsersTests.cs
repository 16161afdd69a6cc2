/*
 * Checks the pupil, teaching staff, parent and parent-link extracts against the fixture's shared
 * school. The pupil and staff tests read the same lists more than once: one test covers a full
 * record, and another covers records with missing or unusual values. The parent tests cover the
 * removal of repeated contacts and the filter on responsibility.
 */
using System;
using System.Linq;
using FrogExtractorLibrary.Data.Users;
using FrogExtractorLibrary.Data.Users.Relationships;
using Xunit;

namespace ISAMSExtractorLibrary.Tests
{
    [Collection("server")]
    public class UsersTests
    {
        private readonly ServerFixture fixture;

        public UsersTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void Pupils_AreReadFromCurrentPupils()
        {
            var pupils = Controller.Instance.Users().Students().ExtractActive(fixture.School);

            Assert.Equal(new[] { "P001", "P002", "P003" }, pupils.Select(p => p.Id));
            var amy = pupils[0];
            Assert.Equal("Amy", amy.ChosenForename);
            Assert.Equal("Amelia", amy.LegalForename);
            Assert.Equal("Jane", amy.MiddleName);
            Assert.Equal("Able", amy.LegalSurname);
            Assert.Equal("Able", amy.ChosenSurname);
            Assert.Equal("aable", amy.Username);
            Assert.Equal("7", amy.CurrentYear);
            // The year is kept both as text ("7") and as a number (7); "R" later gives the number
            // 0.
            Assert.Equal(7, amy.CurrentYearNumber);
            Assert.Equal("7A", amy.ClassRegistrationId);
            Assert.Equal("aable@school.test", amy.EmailPrimary);
            // The date of birth is compared as a bare date with no time of day.
            Assert.Equal(new DateTime(2012, 5, 1), amy.DateOfBirth);
            Assert.Equal(new DateTime(2023, 9, 4), amy.DateOfAdmission);
            Assert.Equal(Gender.F, amy.Gender);
        }

        [Fact]
        public void Pupils_ToleratesMissingElementsOtherFormatsAndOtherLetters()
        {
            var pupils = Controller.Instance.Users().Students().ExtractActive(fixture.School);

            // A DOB not in the exact format is left unset; gender letters are matched in any case.
            var ben = pupils[1];
            // Ben's date of birth is not in the expected format, so it is left null rather than
            // failing the extract.
            Assert.Null(ben.DateOfBirth);
            Assert.Equal(Gender.M, ben.Gender);

            // Missing optional elements stay unset, "R" keeps its text with number 0, any other letter is N.
            var cara = pupils[2];
            Assert.Null(cara.ChosenForename);
            Assert.Null(cara.MiddleName);
            Assert.Null(cara.Username);
            Assert.Null(cara.EmailPrimary);
            Assert.Equal("Cole", cara.ChosenSurname);
            Assert.Equal("R", cara.CurrentYear);
            Assert.Equal(0, cara.CurrentYearNumber);
            // A missing admission date gives DateTime.MinValue, whereas a date of birth that
            // cannot be read gives null.
            Assert.Equal(DateTime.MinValue, cara.DateOfAdmission);
            Assert.Equal(Gender.N, cara.Gender);
        }

        [Fact]
        public void TeachingStaff_AreReadFromCurrentStaff()
        {
            var staff = Controller.Instance.Users().Staff().ExtractTeaching(fixture.School);

            // A staff Id is the staff code, so the two staff who share JSM both have the Id "JSM";
            // the user-code lookup in SchoolTests instead keeps the first of them.
            Assert.Equal(new[] { "JSM", "TBR", "JSM" }, staff.Select(s => s.Id));
            var jo = staff[0];
            Assert.Equal("JSM", jo.StaffCode);
            Assert.Equal("Jo", jo.ChosenForename);
            Assert.Equal("Joanna", jo.LegalForename);
            Assert.Equal("Mary", jo.MiddleName);
            Assert.Equal("Smith", jo.LegalSurname);
            Assert.Equal("Smith", jo.ChosenSurname);
            Assert.Equal(Gender.F, jo.Gender);
            Assert.Equal(new DateTime(1980, 2, 3), jo.DateOfBirth);
        }

        [Fact]
        public void TeachingStaff_WithoutSexOrOptionalNames_AreKept()
        {
            // Index 1 is TBR, whose record has no sex, chosen forename, middle name or date of
            // birth.
            var tom = Controller.Instance.Users().Staff().ExtractTeaching(fixture.School)[1];

            // A missing sex maps to Gender.N.
            Assert.Equal(Gender.N, tom.Gender);
            Assert.Null(tom.ChosenForename);
            Assert.Null(tom.MiddleName);
            Assert.Null(tom.DateOfBirth);
        }

        [Fact]
        public void Parents_ComeFromTheOlderExtract_OncePerContactWithResponsibility()
        {
            var parents = Controller.Instance.Users().Parents().ExtractParents(fixture.School);

            // C1 has two rows, C2 carries the zeroed prefix, C3 has Responsibility "f".
            Assert.Equal(new[] { "C1", "C2" }, parents.Select(p => p.Id));
            var anna = parents[0];
            Assert.Equal("Mrs", anna.Title);
            Assert.Equal("Anna", anna.LegalForename);
            // Anna is both the legal and the chosen forename.
            Assert.Equal("Anna", anna.ChosenForename);
            Assert.Equal("Able", anna.LegalSurname);
            Assert.Equal("Able", anna.ChosenSurname);
            Assert.Equal("anna.able@work.test", anna.WorkEmail);
            Assert.Equal("anna@home.test", anna.HomeEmail);
        }

        [Fact]
        public void ParentLinks_LinkEachChildWithTheRowsRelationship()
        {
            var links = Controller.Instance.Users().Parents().Relationships().Extract(fixture.School);

            // Links are made one per contact row, so C1 appears twice, once for each child.
            Assert.Equal(new[] { "9001", "9002", "9003" }, links.Select(l => l.Id));
            Assert.Equal(new[] { "C1", "C1", "C2" }, links.Select(l => l.ParentId));
            Assert.Equal(new[] { "P001", "P003", "P002" }, links.Select(l => l.ChildId));
            // The relationship text in each row is mapped to a RelationshipType value.
            Assert.Equal(new[] { RelationshipType.MOTHER, RelationshipType.STEP_PARENT, RelationshipType.FATHER }, links.Select(l => l.RelationshipType));
            // Every link has responsibility set, because C3's row with "f" is left out.
            Assert.All(links, l => Assert.True(l.ParentalResponsibililty));
        }
    }
}
