using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Data.Users;
using FrogExtractorLibrary.Data.Users.Relationships;
using FrogExtractorLibrary.Data.Groups.Members;
using FrogExtractorLibrary.Data.Attendance;
using FrogExtractorLibrary.Data.Behaviours;
using FrogExtractorLibrary.Data.Assessment;
using FrogExtractorLibrary.Data.Timetables;
using FrogExtractorLibrary.Data.Gradesets;
using FrogExtractorLibrary.Settings;
using FrogExtractorLibrary.Utility;

namespace ISAMSExtractorLibrary.Mappers.Timetables
{
    /// <summary>
    /// This mapper has no members yet in this library.
    /// </summary>
    public class InstanceMapper
    {
    }
}
