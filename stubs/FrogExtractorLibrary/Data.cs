// Stand-in for the extractor framework's data types (namespaces FrogExtractorLibrary.Data.*),
// written from this project's callers: each class holds the members the plug-in's gateways set.
using System;
using System.Collections.Generic;

namespace FrogExtractorLibrary.Data
{
    public class School
    {
    }

    public class Room
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class Subject
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}

namespace FrogExtractorLibrary.Data.Admin
{
    /// <summary>
    /// Gives this namespace a type, so that the plug-in's using line for it resolves.
    /// </summary>
    internal static class Placeholder
    {
    }
}

namespace FrogExtractorLibrary.Data.Assessment
{
    /// <summary>
    /// Gives this namespace a type, so that the plug-in's using line for it resolves.
    /// </summary>
    internal static class Placeholder
    {
    }
}

namespace FrogExtractorLibrary.Data.Documents
{
    /// <summary>
    /// Gives this namespace a type, so that the plug-in's using line for it resolves.
    /// </summary>
    internal static class Placeholder
    {
    }
}

namespace FrogExtractorLibrary.Data.Gradesets
{
    /// <summary>
    /// Gives this namespace a type, so that the plug-in's using line for it resolves.
    /// </summary>
    internal static class Placeholder
    {
    }
}

namespace FrogExtractorLibrary.Data.Attendance
{
    public class Code
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public char Mark { get; set; }
    }
}

namespace FrogExtractorLibrary.Data.Behaviours
{
    /// <summary>
    /// What negative and positive behaviour records share.
    /// </summary>
    public abstract class BehaviourRecord
    {
        public string Id { get; set; }
        public List<string> TeacherIds { get; } = new List<string>();
        public List<string> StudentIds { get; } = new List<string>();
        public string Description { get; set; }
        public List<string> BehaviourTypes { get; } = new List<string>();
        public DateTime? Date { get; set; }
    }

    public class Negative : BehaviourRecord
    {
        public string Activity { get; set; }
    }

    public class Positive : BehaviourRecord
    {
    }
}

namespace FrogExtractorLibrary.Data.Groups
{
    /// <summary>
    /// What registration, teaching and year groups share.
    /// </summary>
    public abstract class Group
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class Registration : Group
    {
    }

    public class Year : Group
    {
    }

    public class Teaching : Group
    {
        public int Year { get; set; }
        public string SubjectId { get; set; }
        public List<string> TeacherIds { get; } = new List<string>();
    }
}

namespace FrogExtractorLibrary.Data.Groups.Members
{
    /// <summary>
    /// One user's membership of one group.
    /// </summary>
    public abstract class Member
    {
        public string GroupId { get; set; }
        public string UserId { get; set; }
    }

    public class Registration : Member
    {
    }

    public class Teaching : Member
    {
    }

    public class Year : Member
    {
    }
}

namespace FrogExtractorLibrary.Data.Timetables
{
    public class Day
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
    }

    public class Period
    {
        public string Id { get; set; }
        public string DayId { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
    }

    public class Instance
    {
        public string Id { get; set; }
        public string PeriodId { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
    }

    public class Lesson
    {
        public string Id { get; set; }
        public List<string> TeacherIds { get; } = new List<string>();
        public string GroupId { get; set; }
        public string PeriodId { get; set; }
        public string RoomId { get; set; }
    }
}

namespace FrogExtractorLibrary.Data.Users
{
    public enum Gender
    {
        N,
        F,
        M
    }

    /// <summary>
    /// The names every kind of user carries.
    /// </summary>
    public abstract class User
    {
        public string Id { get; set; }
        public string LegalForename { get; set; }
        public string ChosenForename { get; set; }
        public string LegalSurname { get; set; }
        public string ChosenSurname { get; set; }
    }

    /// <summary>
    /// What pupils and staff share beyond their names.
    /// </summary>
    public abstract class Person : User
    {
        public string MiddleName { get; set; }
        public Gender Gender { get; set; }
        public DateTime? DateOfBirth { get; set; }
    }

    public class Student : Person
    {
        public string Username { get; set; }
        public string CurrentYear { get; set; }
        public int CurrentYearNumber { get; set; }
        public string ClassRegistrationId { get; set; }
        public string EmailPrimary { get; set; }
        public DateTime DateOfAdmission { get; set; }
    }

    public class Staff : Person
    {
        public string StaffCode { get; set; }
    }

    public class Parent : User
    {
        public string Title { get; set; }
        public string WorkEmail { get; set; }
        public string HomeEmail { get; set; }
    }
}

namespace FrogExtractorLibrary.Data.Users.Relationships
{
    public enum RelationshipType
    {
        FATHER,
        MOTHER,
        STEP_PARENT,
        PARENTS,
        UNKNOWN
    }

    public class Parents
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string ChildId { get; set; }
        public bool ParentalResponsibililty { get; set; }
        public RelationshipType RelationshipType { get; set; }
    }
}
