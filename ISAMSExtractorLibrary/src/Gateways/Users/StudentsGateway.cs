/*
 * Reads current pupils from the PupilManager section of a school's iSAMS document and maps each
 * Pupil element to a Student. Only the active list is reported as available. ParseStudent wraps
 * each field in its own try block, so a missing or unreadable element leaves that one field at its
 * default instead of dropping the pupil; only SchoolId is read unguarded, so it is required.
 */
using System;
using System.Collections.Generic;
using FrogExtractorLibrary.Data.Users;
using FrogExtractorLibrary.Settings;
using System.Xml;
using System.Globalization;

namespace ISAMSExtractorLibrary.Gateways.Users
{
    public class StudentsGateway : FrogExtractorLibrary.Gateways.Users.StudentsGateway
    {
        private static StudentsGateway instance;
        private Controller controller;

        private StudentsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static StudentsGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new StudentsGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Users.Photos.StudentsGateway Photos()
        {
            return ISAMSExtractorLibrary.Gateways.Users.Photos.StudentsGateway.Instance(controller);
        }

        protected override bool _HasActive()
        {
            return true;
        }

        protected override bool _HasDualReg()
        {
            return false;
        }

        protected override bool _HasGuest()
        {
            return false;
        }

        protected override bool _HasLeavers()
        {
            return false;
        }

        protected override bool _HasPre()
        {
            return false;
        }

        protected override List<Student> _ExtractActive(School school)
        {
            // A missing CurrentPupils section leaves node null and makes ParseStudents throw.
            XmlNode node = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/PupilManager/CurrentPupils");

            return this.ParseStudents(node);

        }

        private List<Student> ParseStudents(XmlNode data)
        {
            List<Student> students = new List<Student>();

            // Each Pupil child becomes a Student in document order; duplicates are not merged.
            foreach (XmlNode node in data.SelectNodes("Pupil"))
            {
                students.Add(this.ParseStudent(node));
            }

            return students;
        }

        private Student ParseStudent(XmlNode data)
        {

            Student student = new Student();
            // Preset so that a pupil with no readable EnrolmentDate ends with DateTime.MinValue as
            // the admission date.
            student.DateOfAdmission = DateTime.MinValue;
            // SchoolId sits outside any try block, so a pupil without it throws out of the whole
            // extract.
            student.Id = data.SelectSingleNode("SchoolId").InnerText;

            // Element names are matched case-sensitively as written, for example Preferredname and
            // Middlename.
            try
            {
                student.ChosenForename = data.SelectSingleNode("Preferredname").InnerText;
            }
            catch(Exception) { }
            try
            {
                student.LegalForename = data.SelectSingleNode("Forename").InnerText;
            }
            catch (Exception) { }
            try
            {
                student.MiddleName = data.SelectSingleNode("Middlename").InnerText;
            }
            catch (Exception) { }
            try
            {
                student.LegalSurname = data.SelectSingleNode("Surname").InnerText;
            }
            catch (Exception) { }
            try
            {
                // ChosenSurname copies LegalSurname, which stays at its default when Surname was
                // missing.
                student.ChosenSurname = student.LegalSurname;
            }
            catch (Exception) { }
            try
            {
                student.Username = data.SelectSingleNode("UserName").InnerText;
            }
            catch (Exception) { }
            try
            {
                // The year text is kept as given, while its number comes from TryParse: "11" gives
                // 11, and a non-numeric value such as "R" gives 0.
                student.CurrentYear = data.SelectSingleNode("NCYear").InnerText;
                int temp = 0;
                int.TryParse(student.CurrentYear, out temp);
                student.CurrentYearNumber = temp;
            }
            catch(Exception) { }
            try
            {
                student.ClassRegistrationId = data.SelectSingleNode("Form").InnerText;
            }
            catch (Exception) { }
            try
            {
                student.EmailPrimary = data.SelectSingleNode("EmailAddress").InnerText;
            }
            catch (Exception) { }
            try
            {
                DateTime temp = DateTime.MinValue;
                // Only the exact pattern yyyy-MM-ddTHH:mm:ss parses, as in "2010-09-01T00:00:00";
                // a date without the time part fails, TryParseExact leaves temp at MinValue, and
                // DateOfBirth is left unset.
                DateTime.TryParseExact(data.SelectSingleNode("DOB").InnerText, "yyyy-MM-ddTHH:mm:ss", CultureInfo.CreateSpecificCulture("en-GB"), DateTimeStyles.None, out temp);
                if (temp != DateTime.MinValue)
                {
                    student.DateOfBirth = temp;
                }
            }
            catch (Exception) { }
            try
            {
                DateTime temp = DateTime.MinValue;
                // Uses the same exact pattern as the birth date; a failure keeps the MinValue
                // preset.
                DateTime.TryParseExact(data.SelectSingleNode("EnrolmentDate").InnerText, "yyyy-MM-ddTHH:mm:ss", CultureInfo.CreateSpecificCulture("en-GB"), DateTimeStyles.None, out temp);
                if (temp != DateTime.MinValue)
                {
                    student.DateOfAdmission = temp;
                }
            }
            catch (Exception) { }
            try
            {
                // Gender maps "f" and "m", in either case, to F and M, and other values to N; a
                // missing element throws inside the try and leaves Gender at its default.
                switch (data.SelectSingleNode("Gender").InnerText.ToLower())
                {
                    case "f":
                        student.Gender = Gender.F;
                        break;
                    case "m":
                        student.Gender = Gender.M;
                        break;
                    default:
                        student.Gender = Gender.N;
                        break;
                }
            }
            catch (Exception) { }


            return student;
        }
    }
}
