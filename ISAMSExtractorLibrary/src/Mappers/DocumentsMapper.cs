/*
 * Declares DocumentsMapper in the top-level mappers namespace as an empty public class with no
 * fields, constructors or methods, so it holds no state and maps nothing.
 */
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

namespace ISAMSExtractorLibrary.Mappers
{
    public class DocumentsMapper
    {
    }
}
