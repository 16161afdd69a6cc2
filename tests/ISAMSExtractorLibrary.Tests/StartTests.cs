/*
 * Runs the console program end to end and checks the controller's settings and its connection
 * handling. RunProgram writes a school.json file into a fresh temporary folder, makes that folder
 * current, captures the console output and reads back the process exit code. It then restores all
 * three. The other tests call Controller.Instance directly, using schools from the fixture whose
 * keys or URLs are set to succeed or fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using Xunit;

namespace ISAMSExtractorLibrary.Tests
{
    [Collection("server")]
    public class StartTests
    {
        private readonly ServerFixture fixture;

        public StartTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Runs Program.Main from a folder whose school.json holds the given school; returns what it
        /// printed and its exit code.
        /// </summary>
        private static (string Output, int ExitCode) RunProgram(FrogExtractorLibrary.Settings.School school)
        {
            // Each run has its own folder, so it never reads a school.json left behind by another
            // run.
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "school.json"), JsonSerializer.Serialize(school));
            // The current folder, Console.Out and ExitCode are shared by the whole process, so
            // each one is saved or reset here and restored in finally.
            string previousFolder = Directory.GetCurrentDirectory();
            TextWriter previousOut = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Directory.SetCurrentDirectory(folder);
                Console.SetOut(output);
                // ExitCode is cleared first, so a value left by an earlier run is not mistaken for
                // the result of this run.
                Environment.ExitCode = 0;
                Extractor.Program.Main(new string[0]);
                // The output is read before finally puts the old writer back.
                return (output.ToString(), Environment.ExitCode);
            }
            finally
            {
                Console.SetOut(previousOut);
                Directory.SetCurrentDirectory(previousFolder);
                // ExitCode is reset on the way out as well, so the value from this run does not
                // stay on the test process.
                Environment.ExitCode = 0;
            }
        }

        [Fact]
        public void Start_PrintsEverySectionThePluginSupplies()
        {
            var (output, exitCode) = RunProgram(fixture.School);

            Assert.Equal(0, exitCode);
            // The output starts with a line naming the source and its state.
            Assert.StartsWith("iSAMS 1.2.0 (Operational)", output);
            Assert.Contains("Active pupils (3)", output);
            Assert.Contains("\"Id\":\"P001\"", output);
            Assert.Contains("Teaching staff (3)", output);
            Assert.Contains("Teaching groups (2)", output);
            Assert.Contains("Rooms (3)", output);
            // A section that the source does not provide is printed as "not supplied" rather than
            // left out.
            Assert.Contains("Parents: not supplied by this source", output);
            Assert.Contains("Timetable lessons: not supplied by this source", output);
            Assert.Contains("Attendance registration codes (2)", output);
            Assert.Contains("Attendance lesson codes (0)", output);
        }

        [Fact]
        public void Start_StopsNamingAnEmptySetting()
        {
            // An empty BaseKey makes Main stop early with exit code 1.
            var school = fixture.NewSchool("");

            var (output, exitCode) = RunProgram(school);

            Assert.Equal(1, exitCode);
            Assert.Contains("Missing setting Base Key: The Base Key to access your iSAMS API", output);
            // No data section is printed once a setting is missing.
            Assert.DoesNotContain("Active pupils", output);
        }

        [Fact]
        public void CustomSettings_AskForTheKeysTheClientReads()
        {
            var settings = Controller.Instance.CustomSettings();

            Assert.Equal(new[] { "Url", "BaseKey", "Username", "Password" }, settings.Select(s => s.Key));
            // Password is the only setting stored encrypted.
            Assert.Equal(new[] { "Password" }, settings.Where(s => s.StoreEncrypted).Select(s => s.Key));
        }

        [Fact]
        public void ConnectionTest_AnswersTrueAgainstTheServer()
        {
            Assert.True(Controller.Instance.ConnectionTest(fixture.NewSchool(ServerFixture.ApiKey)));
        }

        [Fact]
        public void Extract_AfterAFailedFirstFetch_FetchesAgain()
        {
            var school = fixture.NewSchool("wrong-key");
            // The first fetch fails because the key is wrong.
            Assert.False(Controller.Instance.ConnectionTest(school));

            // The key is changed on the same school object, which keeps the same Guid.
            school.CustomSettings["BaseKey"] = ServerFixture.ApiKey;

            // Three rooms come back, so the failed fetch was not reused and the data was fetched
            // again.
            Assert.Equal(3, Controller.Instance.Rooms().Extract(school).Count);
        }

        [Theory]
        [InlineData("wrong-key", null, "(401) Unauthorized")]
        [InlineData(ServerFixture.ApiKey, "localhost:1", "refused")]
        public void ConnectionTest_AnswersFalseAndKeepsTheError(string baseKey, string url, string error)
        {
            // connectionError is cleared first, so the assertions below see the error from this
            // call and not from an earlier test.
            Controller.Instance.connectionError = null;

            bool connected = Controller.Instance.ConnectionTest(fixture.NewSchool(baseKey, url));

            Assert.False(connected);
            Assert.IsType<WebException>(Controller.Instance.connectionError);
            Assert.Contains(error, Controller.Instance.connectionError.Message);
        }
    }
}
