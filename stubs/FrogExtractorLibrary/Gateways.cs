// Stand-in for the extractor framework's gateway base classes (namespaces FrogExtractorLibrary.Gateways.*),
// written from this project's callers. Each base holds the members the plug-in overrides and, where the
// plug-in extracts, public wrappers that call the protected extraction without consulting Has.
using System;
using System.Collections.Generic;
using FrogExtractorLibrary.Settings;

namespace FrogExtractorLibrary.Gateways
{
    /// <summary>
    /// A section that answers one Has, public through Has().
    /// </summary>
    public abstract class SectionGateway
    {
        protected abstract bool _Has();

        public bool Has()
        {
            return _Has();
        }
    }

    /// <summary>
    /// A section that answers one Has and extracts a list for the school.
    /// </summary>
    public abstract class SectionGateway<T> : SectionGateway
    {
        protected abstract List<T> _Extract(School school);

        public List<T> Extract(School school)
        {
            return _Extract(school);
        }
    }

    /// <summary>
    /// A section extracted by dates or as the latest records.
    /// </summary>
    public abstract class DatedGateway
    {
        protected abstract bool _HasByDates();

        protected abstract bool _HasLatest();
    }

    public abstract class DatedGateway<T> : DatedGateway
    {
        protected abstract List<T> _ExtractByDates(School school, DateTime from, DateTime to);

        public bool HasByDates()
        {
            return _HasByDates();
        }

        public List<T> ExtractByDates(School school, DateTime from, DateTime to)
        {
            return _ExtractByDates(school, from, to);
        }
    }

    public abstract class AddressGateway : SectionGateway
    {
    }

    public abstract class AdminGateway
    {
        public abstract Admin.AcademicYearsGateway AcademicYears();
    }

    public abstract class AssessmentGateway
    {
        public abstract Assessment.AspectsGateway Aspects();

        public abstract Assessment.GroupsGateway Groups();

        public abstract Assessment.ResultsGateway Results();

        public abstract Assessment.ResultsetsGateway Resultsets();

        public abstract Assessment.DocumentsGateway Documents();
    }

    public abstract class AttendanceGateway
    {
        public abstract Attendance.CodesGateway Codes();

        public abstract Attendance.LessonsGateway Lessons();

        public abstract Attendance.RegistrationsGateway Registrations();
    }

    public abstract class BehaviourGateway
    {
        public abstract Behaviour.DetentionsGateway Detentions();

        public abstract Behaviour.NegativeGateway Negative();

        public abstract Behaviour.PositiveGateway Positive();
    }

    public abstract class DocumentsGateway : SectionGateway
    {
        public abstract Documents.CategoriesGateway Categories();

        protected abstract bool _HasByStudents();
    }

    public abstract class GradesetsGateway : SectionGateway
    {
        public abstract Gradesets.GradesGateway Grades();

        public abstract Gradesets.HistoryGateway History();
    }

    public abstract class GroupsGateway
    {
        public abstract Groups.HouseGateway House();

        public abstract Groups.MembersGateway Members();

        public abstract Groups.OtherGateway Other();

        public abstract Groups.RegistrationGateway Registration();

        public abstract Groups.TeachingGateway Teaching();

        public abstract Groups.YearGateway Year();
    }

    public abstract class RoomsGateway : SectionGateway<Data.Room>
    {
    }

    public abstract class SubjectsGateway
    {
        protected abstract bool _HasActive();

        protected abstract bool _HasFull();

        protected abstract List<Data.Subject> _ExtractActive(School school);

        public bool HasActive()
        {
            return _HasActive();
        }

        public List<Data.Subject> ExtractActive(School school)
        {
            return _ExtractActive(school);
        }
    }

    public abstract class TimetablesGateway
    {
        public abstract Timetables.DaysGateway Days();

        public abstract Timetables.InstanceGateway Instances();

        public abstract Timetables.LessonsGateway Lessons();

        public abstract Timetables.PeriodsGateway Periods();
    }

    public abstract class UsersGateway
    {
        public abstract Users.ParentsGateway Parents();

        public abstract Users.StaffGateway Staff();

        public abstract Users.StudentsGateway Students();
    }
}

namespace FrogExtractorLibrary.Gateways.Admin
{
    public abstract class AcademicYearsGateway : SectionGateway
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Assessment
{
    public abstract class AspectsGateway : SectionGateway
    {
    }

    public abstract class DocumentsGateway : SectionGateway
    {
    }

    public abstract class GroupsGateway : SectionGateway
    {
    }

    public abstract class ResultsetsGateway : SectionGateway
    {
    }

    public abstract class ResultsGateway : DatedGateway
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Attendance
{
    using FrogExtractorLibrary.Data.Attendance;

    public abstract class CodesGateway
    {
        protected abstract bool _HasRegistration();

        protected abstract List<Code> _ExtractRegistration(School school);

        protected abstract bool _HasLesson();

        protected abstract List<Code> _ExtractLesson(School school);

        public bool HasRegistration()
        {
            return _HasRegistration();
        }

        public List<Code> ExtractRegistration(School school)
        {
            return _ExtractRegistration(school);
        }

        public bool HasLesson()
        {
            return _HasLesson();
        }

        public List<Code> ExtractLesson(School school)
        {
            return _ExtractLesson(school);
        }
    }

    public abstract class LessonsGateway : DatedGateway
    {
    }

    public abstract class RegistrationsGateway : DatedGateway
    {
        protected abstract bool _HasSummary();
    }
}

namespace FrogExtractorLibrary.Gateways.Behaviour
{
    using FrogExtractorLibrary.Data.Behaviours;

    public abstract class DetentionsGateway : SectionGateway
    {
    }

    public abstract class NegativeGateway : DatedGateway<Negative>
    {
    }

    public abstract class PositiveGateway : DatedGateway<Positive>
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Behaviours
{
    /// <summary>
    /// Gives this namespace a type, so that the plug-in's using line for it resolves.
    /// </summary>
    internal static class Placeholder
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Documents
{
    public abstract class CategoriesGateway : SectionGateway
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Gradesets
{
    public abstract class GradesGateway : SectionGateway
    {
    }

    public abstract class HistoryGateway : SectionGateway
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Groups
{
    public abstract class HouseGateway : SectionGateway
    {
    }

    public abstract class OtherGateway : SectionGateway
    {
    }

    public abstract class RegistrationGateway : SectionGateway<Data.Groups.Registration>
    {
    }

    public abstract class TeachingGateway : SectionGateway<Data.Groups.Teaching>
    {
    }

    public abstract class YearGateway : SectionGateway<Data.Groups.Year>
    {
    }

    public abstract class MembersGateway
    {
        public abstract Members.HouseGateway House();

        public abstract Members.OtherGateway Other();

        public abstract Members.RegistrationGateway Registration();

        public abstract Members.TeachingGateway Teaching();

        public abstract Members.YearGateway Year();
    }
}

namespace FrogExtractorLibrary.Gateways.Groups.Members
{
    public abstract class HouseGateway : SectionGateway
    {
    }

    public abstract class OtherGateway : SectionGateway
    {
    }

    public abstract class RegistrationGateway : SectionGateway<Data.Groups.Members.Registration>
    {
    }

    public abstract class TeachingGateway : SectionGateway<Data.Groups.Members.Teaching>
    {
    }

    public abstract class YearGateway : SectionGateway<Data.Groups.Members.Year>
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Timetables
{
    using FrogExtractorLibrary.Data.Timetables;

    public abstract class DaysGateway : SectionGateway<Day>
    {
    }

    public abstract class InstanceGateway : SectionGateway<Instance>
    {
    }

    public abstract class LessonsGateway : SectionGateway<Lesson>
    {
    }

    public abstract class PeriodsGateway : SectionGateway<Period>
    {
    }
}

namespace FrogExtractorLibrary.Gateways.Users
{
    using FrogExtractorLibrary.Data.Users;

    public abstract class ParentsGateway : SectionGateway
    {
        public abstract Relationships.ParentsGateway Relationships();

        protected abstract List<Parent> _ExtractParents(School school);

        protected abstract bool _HasPreAdmin();

        protected abstract bool _HasDualReg();

        protected abstract bool _HasGuest();

        public List<Parent> ExtractParents(School school)
        {
            return _ExtractParents(school);
        }
    }

    public abstract class StaffGateway
    {
        public abstract Photos.StaffGateway Photos();

        protected abstract bool _HasTeaching();

        protected abstract bool _HasNonTeaching();

        protected abstract bool _HasSupplyTeachers();

        protected abstract bool _HasPreAdminTeaching();

        protected abstract bool _HasPreAdminNonTeaching();

        protected abstract List<Staff> _ExtractTeaching(School school);

        public bool HasTeaching()
        {
            return _HasTeaching();
        }

        public List<Staff> ExtractTeaching(School school)
        {
            return _ExtractTeaching(school);
        }
    }

    public abstract class StudentsGateway
    {
        public abstract Photos.StudentsGateway Photos();

        protected abstract bool _HasActive();

        protected abstract bool _HasLeavers();

        protected abstract bool _HasPre();

        protected abstract bool _HasGuest();

        protected abstract bool _HasDualReg();

        protected abstract List<Student> _ExtractActive(School school);

        public bool HasActive()
        {
            return _HasActive();
        }

        public List<Student> ExtractActive(School school)
        {
            return _ExtractActive(school);
        }
    }
}

namespace FrogExtractorLibrary.Gateways.Users.Photos
{
    /// <summary>
    /// Photo sections are handed the controller they serve.
    /// </summary>
    public abstract class PhotosGateway : SectionGateway
    {
        protected Controller controller;

        protected PhotosGateway(Controller controller)
        {
            this.controller = controller;
        }
    }

    public abstract class StaffGateway : PhotosGateway
    {
        protected StaffGateway(Controller controller) : base(controller)
        {
        }
    }

    public abstract class StudentsGateway : PhotosGateway
    {
        protected StudentsGateway(Controller controller) : base(controller)
        {
        }
    }
}

namespace FrogExtractorLibrary.Gateways.Users.Relationships
{
    using FrogExtractorLibrary.Data.Users.Relationships;

    public abstract class ParentsGateway : SectionGateway<Parents>
    {
        protected abstract bool _HasPreAdmin();

        protected abstract bool _HasDualReg();

        protected abstract bool _HasGuest();
    }
}
