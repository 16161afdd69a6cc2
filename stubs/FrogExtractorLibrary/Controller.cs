// Stand-in for the extractor framework's controller (namespace FrogExtractorLibrary), written from this
// project's callers. RunExtract does the host's part: it reads the school, checks the plug-in's settings,
// tests the connection and prints each section the plug-in declares it supplies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace FrogExtractorLibrary
{
    public enum ReleaseStatus
    {
        Operational
    }

    public abstract class Controller
    {
        /// <summary>
        /// Why the last ConnectionTest answered false.
        /// </summary>
        public Exception connectionError;

        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };

        public abstract bool ConnectionTest(Settings.School school);

        public abstract string OAuthPublicKey();

        public abstract string OAuthSecretKey();

        public abstract string Name();

        public abstract ReleaseStatus ReleaseStatus();

        public abstract Data.School SchoolInfo(Settings.School school);

        public abstract Gateways.AddressGateway Addresses();

        public abstract Gateways.AdminGateway Admin();

        public abstract Gateways.AssessmentGateway Assessment();

        public abstract Gateways.AttendanceGateway Attendance();

        public abstract Gateways.BehaviourGateway Behaviour();

        public abstract Gateways.UsersGateway Users();

        public abstract Gateways.GroupsGateway Groups();

        public abstract Gateways.SubjectsGateway Subjects();

        public abstract Gateways.RoomsGateway Rooms();

        public abstract Gateways.TimetablesGateway Timetables();

        public abstract Gateways.GradesetsGateway Gradesets();

        public abstract Gateways.DocumentsGateway Documents();

        public abstract List<Settings.Custom> CustomSettings();

        public abstract int VersionMajor();

        public abstract int VersionMinor();

        public abstract int VersionBuild();

        /// <summary>
        /// Extracts every section that takes only the school, for the school in school.json in the
        /// working directory. A missing setting or a failed connection test stops the run with exit
        /// code 1.
        /// </summary>
        public void RunExtract()
        {
            Settings.School school = JsonSerializer.Deserialize<Settings.School>(File.ReadAllText("school.json"));
            Console.WriteLine(Name() + " " + VersionMajor() + "." + VersionMinor() + "." + VersionBuild() + " (" + ReleaseStatus() + ")");

            foreach (Settings.Custom setting in CustomSettings())
            {
                string value;
                if (!school.CustomSettings.TryGetValue(setting.Key, out value) || string.IsNullOrEmpty(value))
                {
                    Console.WriteLine("Missing setting " + setting.Name + ": " + setting.Description);
                    Environment.ExitCode = 1;
                    return;
                }
            }

            if (!ConnectionTest(school))
            {
                Console.WriteLine("Connection failed: " + connectionError.Message);
                Environment.ExitCode = 1;
                return;
            }

            Gateways.Users.ParentsGateway parents = Users().Parents();
            Gateways.Groups.MembersGateway members = Groups().Members();
            Gateways.TimetablesGateway timetables = Timetables();
            Gateways.Attendance.CodesGateway codes = Attendance().Codes();

            Print("Active pupils", Users().Students().HasActive(), () => Users().Students().ExtractActive(school));
            Print("Teaching staff", Users().Staff().HasTeaching(), () => Users().Staff().ExtractTeaching(school));
            Print("Parents", parents.Has(), () => parents.ExtractParents(school));
            Print("Parent links", parents.Relationships().Has(), () => parents.Relationships().Extract(school));
            Print("Registration groups", Groups().Registration().Has(), () => Groups().Registration().Extract(school));
            Print("Registration group members", members.Registration().Has(), () => members.Registration().Extract(school));
            Print("Teaching groups", Groups().Teaching().Has(), () => Groups().Teaching().Extract(school));
            Print("Teaching group members", members.Teaching().Has(), () => members.Teaching().Extract(school));
            Print("Year groups", Groups().Year().Has(), () => Groups().Year().Extract(school));
            Print("Year group members", members.Year().Has(), () => members.Year().Extract(school));
            Print("Active subjects", Subjects().HasActive(), () => Subjects().ExtractActive(school));
            Print("Rooms", Rooms().Has(), () => Rooms().Extract(school));
            Print("Timetable days", timetables.Days().Has(), () => timetables.Days().Extract(school));
            Print("Timetable periods", timetables.Periods().Has(), () => timetables.Periods().Extract(school));
            Print("Timetable instances", timetables.Instances().Has(), () => timetables.Instances().Extract(school));
            Print("Timetable lessons", timetables.Lessons().Has(), () => timetables.Lessons().Extract(school));
            Print("Attendance registration codes", codes.HasRegistration(), () => codes.ExtractRegistration(school));
            Print("Attendance lesson codes", codes.HasLesson(), () => codes.ExtractLesson(school));
        }

        private static void Print<T>(string section, bool has, Func<List<T>> extract)
        {
            if (!has)
            {
                Console.WriteLine(section + ": not supplied by this source");
                return;
            }

            List<T> items = extract();
            Console.WriteLine(section + " (" + items.Count + ")");
            foreach (T item in items)
            {
                Console.WriteLine("  " + JsonSerializer.Serialize(item, jsonOptions));
            }
        }
    }
}

namespace FrogExtractorLibrary.Extractor
{
    /// <summary>
    /// Gives this namespace a type, so that the plug-in's using line for it resolves.
    /// </summary>
    internal static class Placeholder
    {
    }
}

namespace FrogExtractorLibrary.Utility
{
    /// <summary>
    /// Gives this namespace a type, so that the plug-in's using line for it resolves.
    /// </summary>
    internal static class Placeholder
    {
    }
}
