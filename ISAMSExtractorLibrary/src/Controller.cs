/*
 * The iSAMS plug-in's controller: one shared instance, made on first use, reports a fixed name,
 * version and release status. It also lists the custom settings the host must fill in, checks the
 * connection by calling Populate on the iSAMSClient for the school, and hands out the section
 * gateways. ConnectionTest catches every exception, stores it in the inherited connectionError
 * field and returns false, so a caller checks the bool first and only then reads connectionError.
 * Each gateway accessor passes this controller to that gateway's own Instance method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FrogExtractorLibrary;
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
using FrogExtractorLibrary.Gateways.Groups.Members;
using FrogExtractorLibrary.Gateways.Attendance;
using FrogExtractorLibrary.Gateways.Behaviours;
using FrogExtractorLibrary.Gateways.Assessment;
using FrogExtractorLibrary.Gateways.Timetables;
using FrogExtractorLibrary.Gateways.Gradesets;
using FrogExtractorLibrary.Gateways.Users.Relationships;

namespace ISAMSExtractorLibrary
{
    /// <summary>
    /// The iSAMS implementation of the extractor controller; a single shared instance hands out the
    /// section gateways.
    /// </summary>
    public class Controller : FrogExtractorLibrary.Controller
    {
        /// <summary>
        /// Null until the first read of Instance, then holds the one object for the life of the
        /// process.
        /// </summary>
        static Controller instance;

        /// <summary>
        /// Private, so no code outside this class can make a second controller; only Instance calls
        /// it.
        /// </summary>
        private Controller()
        {

        }

        #region "Instantiation"
        public static Controller Instance
        {
            get
            {
                // The object is made on the first read only; every later read returns that same
                // object.
                if (instance == null)
                {
                    instance = new Controller();
                }
                return instance;
            }
        }

        #endregion

        #region Connection Test
        /// <summary>
        /// Returns Populate's result. Any exception is stored in connectionError and yields false,
        /// so callers must read connectionError to learn why.
        /// </summary>
        public override bool ConnectionTest(FrogExtractorLibrary.Settings.School school)
        {
            // Stays false if Populate throws, so each catch below only has to record the
            // exception.
            bool Ret = false;
            try
            {
                // If Populate returns false without throwing, this call leaves connectionError
                // unset, and any value from an earlier failure stays there. A success also leaves
                // connectionError as it was.
                Ret = iSAMSClient.Instance(school).Populate(school);
            }
            catch (System.Net.WebException We)
            {
                connectionError = We;
                // Response is null when no HTTP reply arrived at all, for example when the name
                // did not resolve or the request timed out. There is then no body to read.
                if (We.Response != null)
                {
                    // The error body is read but not kept; only the exception is recorded.
                    using (StreamReader streamReader = new StreamReader(We.Response.GetResponseStream()))
                    {
                        // Disposing the reader at the end of the using block also closes the
                        // response stream it wraps.
                        streamReader.ReadToEnd();
                    }
                }
            }
            catch (NotSupportedException ns)
            {
                connectionError = ns;
            }
            catch (System.Net.ProtocolViolationException pve)
            {
                // ProtocolViolationException derives from InvalidOperationException, and so does
                // WebException. Both must be caught before InvalidOperationException, or C#
                // rejects the later catch as unreachable.
                connectionError = pve;
            }
            catch (System.InvalidOperationException ioe)
            {
                connectionError = ioe;
            }
            catch (Exception ex)
            {
                // Takes anything the handlers above did not, so ConnectionTest never throws.
                connectionError = ex;
            }

            return Ret;
        }
        #endregion

        #region "Properties"

        /// <summary>
        /// These keys are returned as fixed strings.
        /// </summary>
        public override string OAuthPublicKey()
        {
            return "YOUR_OAUTH_PUBLIC_KEY";
        }

        public override string OAuthSecretKey()
        {
            return "YOUR_OAUTH_SECRET_KEY";
        }

        public override string Name()
        {
            return "iSAMS";
        }

        public override ReleaseStatus ReleaseStatus()
        {
            return FrogExtractorLibrary.ReleaseStatus.Operational;
        }

        #endregion

        #region School

        /// <summary>
        /// Returns a new School with no fields set from the API.
        /// </summary>
        public override FrogExtractorLibrary.Data.School SchoolInfo(FrogExtractorLibrary.Settings.School school)
        {
            FrogExtractorLibrary.Data.School schoolinfo = new FrogExtractorLibrary.Data.School();

            return schoolinfo;
        }

        #endregion

        #region "Gateways"


        /// <summary>
        /// Each gateway is a singleton bound to whichever controller first requested it.
        /// </summary>
        public override FrogExtractorLibrary.Gateways.AddressGateway Addresses()
        {
            // Inside namespace ISAMSExtractorLibrary, Gateways binds to
            // ISAMSExtractorLibrary.Gateways, so this is the plug-in's own gateway, returned as
            // the framework's base type. Only one Controller can exist, so the controller a
            // gateway keeps from its first Instance call is always this same object.
            return Gateways.AddressGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.AdminGateway Admin()
        {
            return Gateways.AdminGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.AssessmentGateway Assessment()
        {
            return Gateways.AssessmentGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.AttendanceGateway Attendance()
        {
            return Gateways.AttendanceGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.BehaviourGateway Behaviour()
        {
            return Gateways.BehaviourGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.UsersGateway Users()
        {
            return Gateways.UsersGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.GroupsGateway Groups()
        {
            return Gateways.GroupsGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.SubjectsGateway Subjects()
        {
            return Gateways.SubjectsGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.RoomsGateway Rooms()
        {
            return Gateways.RoomsGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.TimetablesGateway Timetables()
        {
            return Gateways.TimetablesGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.GradesetsGateway Gradesets()
        {
            return Gateways.GradesetsGateway.Instance(this);
        }

        public override FrogExtractorLibrary.Gateways.DocumentsGateway Documents()
        {
            return Gateways.DocumentsGateway.Instance(this);
        }

        #endregion

        /// <summary>
        /// The setting keys "Url", "BaseKey", "Username" and "Password" must match the
        /// CustomSettings lookups in iSAMSClient.
        /// </summary>
        public override List<FrogExtractorLibrary.Settings.Custom> CustomSettings()
        {
            // A new list is built on each call, so a caller that changes it does not affect later
            // calls.
            List<FrogExtractorLibrary.Settings.Custom> ret = new List<FrogExtractorLibrary.Settings.Custom>();

            FrogExtractorLibrary.Settings.Custom Url = new FrogExtractorLibrary.Settings.Custom("Url");
            Url.Name = "Url";
            Url.Description = "The url to your iSAMS";
            ret.Add(Url);

            // BaseKey is sent as the apiKey query value for the web API endpoint.
            FrogExtractorLibrary.Settings.Custom BaseKey = new FrogExtractorLibrary.Settings.Custom("BaseKey");
            // The key given to the constructor and the Name differ only here: "BaseKey" against
            // "Base Key".
            BaseKey.Name = "Base Key";
            BaseKey.Description = "The Base Key to access your iSAMS API";
            ret.Add(BaseKey);

            // Username and Password are used only for the older-format extract.
            FrogExtractorLibrary.Settings.Custom Username = new FrogExtractorLibrary.Settings.Custom("Username");
            Username.Name = "Username";
            Username.Description = "The username to connect to the old iSAMS Frog extract";
            ret.Add(Username);

            FrogExtractorLibrary.Settings.Custom Password = new FrogExtractorLibrary.Settings.Custom("Password");
            Password.Name = "Password";
            Password.Description = "The password to connect to the old iSAMS Frog extract";
            // Only the password is marked to be stored encrypted.
            Password.StoreEncrypted = true;
            ret.Add(Password);

            // The order of the list is Url, BaseKey, Username, Password.
            return ret;
        }

        /// <summary>
        /// The version is reported as 1.2.0.
        /// </summary>
        public override int VersionMajor()
        {
            return 1;
        }

        public override int VersionMinor()
        {
            return 2;
        }

        public override int VersionBuild()
        {
            return 0;
        }

    }
}
