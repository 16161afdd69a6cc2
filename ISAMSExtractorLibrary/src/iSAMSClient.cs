/*
 * Fetches a school's iSAMS batch XML export over HTTPS into one shared client and answers lookups
 * from that cached document. Instance creates the client and calls Populate, which posts a fixed
 * filter set and stores the parsed reply in doc and the request address in uri. The teacher-id and
 * set-id lookups build their dictionaries from the export on first use, and RewardTypes reads
 * reward types from it. LoadBehaviour reuses uri for a date-ranged request without caching the
 * result, while OldExtract caches one document per school from a separate handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using FrogExtractorLibrary.Settings;
using System.Net;
using System.IO;
using System.Web;

namespace ISAMSExtractorLibrary
{
    public class iSAMSClient
    {
        /// <summary>
        /// Holds OldExtract results keyed by school Guid; entries are never removed.
        /// </summary>
        private Dictionary<Guid,XmlDocument> old_extracts = new Dictionary<Guid,XmlDocument>();
        /// <summary>
        /// The shared client; Instance replaces it for a different school Guid, and that drops
        /// every cache of the previous client.
        /// </summary>
        private static iSAMSClient instance;

        /// <summary>
        /// Maps a staff UserCode to the staff id attribute; filled on first lookup.
        /// </summary>
        private Dictionary<string, string> teacherUserCodeToTeacherIdDictionary;
        /// <summary>
        /// Maps SetCode element text to the Set's Id attribute; stays null until SetIdFromSetCode
        /// first runs.
        /// </summary>
        private Dictionary<string, string> setCodeToSetIdDictionary;

        /// <summary>
        /// Set only by Populate; LoadBehaviour posts here, so it relies on Populate having run.
        /// </summary>
        Uri uri;
        School school;
        XmlDocument doc;

        private iSAMSClient()
        {
            teacherUserCodeToTeacherIdDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// No client yet builds and populates one; a client with no school adopts this one without
        /// fetching; a different Guid replaces the client. Asking twice for the same school fetches
        /// once.
        /// </summary>
        public static iSAMSClient Instance(School school)
        {
            if (instance == null)
            {
                iSAMSClient client = new iSAMSClient();
                client.school = school;
                // Fetches the document straight away, so a first call can throw any web or XML
                // error raised by Populate; the client is kept only once its document is loaded.
                client.Populate(school);
                instance = client;
            }
            else if (instance.school == null)
            {
                instance.school = school;
            }
            else if (instance.school.Guid != school.Guid)
            {
                iSAMSClient client = new iSAMSClient();
                client.school = school;
                client.Populate(school);
                instance = client;
            }

            return instance;
        }

        #region "Properties"

        public XmlDocument Doc
        {
            get
            {
                return doc;
            }
        }

        #endregion

        /// <summary>
        /// Returns the cached document for the Guid if there is one. Otherwise it sends a GET built
        /// from the Url, Username and Password settings and caches the parsed reply. A failed
        /// request or parse caches nothing, so the next call tries again.
        /// </summary>
        public XmlDocument OldExtract(School school)
        {
            if (!old_extracts.ContainsKey(school.Guid)){
  
                XmlDocument oldDoc = new XmlDocument();
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri("https://" + school.CustomSettings["Url"] + "/modules/iSAMSManager/configuration/integration/handler.ashx?product=frog&username=" + school.CustomSettings["Username"] + "&password=" + HttpUtility.UrlEncode(school.CustomSettings["Password"]) + "&start=1384940356&end=1384940357"));
                webRequest.ContentType = "application/x-www-form-urlencoded";
                // Allows 300 seconds, against the 5000 ms Populate uses.
                webRequest.Timeout = 300 * 1000;

                string xml;
                using (StreamReader reader = new StreamReader(webRequest.GetResponse().GetResponseStream()))
                {
                    xml = reader.ReadToEnd();
                }

                oldDoc.LoadXml(xml);

                old_extracts.Add(school.Guid, oldDoc);
            }

            return old_extracts[school.Guid];


        }

        /// <summary>
        /// Fetches only for a different Guid or when no document is loaded; both paths return true,
        /// so failure shows only as an exception.
        /// </summary>
        public bool Populate(School school)
        {

            // Adopting the school first keeps the Guid comparison below from reading a null
            // school.
            if (this.school == null)
            {
                this.school = school;
            }

            if ((this.school.Guid != school.Guid) || doc == null)
            {
                this.school = school;

                uri = new Uri("https://" + school.CustomSettings["Url"] + "/api/batch/1.0/xml.ashx?apiKey=" + school.CustomSettings["BaseKey"]);

                // Sent as the raw body, the same for every school; each dated filter has equal
                // StartDate and EndDate.
                string dataString = @"<?xml version=""1.0"" encoding=""utf-8"" ?><Filters><Calendar><Events StartDate=""2012-01-01"" EndDate=""2012-01-01"" /></Calendar><DailyBulletin><DailyBulletins StartDate=""2012-01-01"" EndDate=""2012-01-01"" /></DailyBulletin><Discipline><Detentions StartDate=""2012-01-01"" EndDate=""2012-01-01"" /></Discipline><StudentManager><Contacts ContactTypes=""Mother,Father"" ContactOnly=""true"" ContactLocations=""Work,Company"" StudentHome=""false"" /><Passports SystemStatusesToInclude=""0,1""/></StudentManager><PupilRegisters><FreeSchoolMeals StartDate=""2012-01-01"" EndDate=""2012-01-01"" /></PupilRegisters><Registration><DatesAndTimes StartDate=""2012-01-01"" EndDate=""2012-01-01"" /><OutOfSchoolPupils StartDate=""2012-01-01"" EndDate=""2012-01-01"" /><RegistrationStatus StartDate=""2012-01-01"" EndDate=""2012-01-01"" /></Registration><RewardsAndConduct><Records StartDate=""2012-01-01"" EndDate=""2012-01-01"" /></RewardsAndConduct><SchoolReports><Records IDsToInclude=""0"" /></SchoolReports><TrackingManager><ExternalData IDsToInclude=""0"" /></TrackingManager></Filters>";

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(dataString);

                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
                webRequest.ContentType = "text/plain;charset=UTF-8";
                webRequest.ContentLength = bytes.Length;
                webRequest.Timeout = 5000;
                webRequest.Method = "POST";

                using (Stream requestStream = webRequest.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }

                using (Stream responseStream = webRequest.GetResponse().GetResponseStream())
                {
                    using (StreamReader stream = new StreamReader(responseStream))
                    {
                        XmlDocument fetched = new XmlDocument();
                        // doc is replaced only once the response has been read and parsed; if
                        // reading or LoadXml throws, doc keeps what it held before.
                        fetched.LoadXml(stream.ReadToEnd());
                        doc = fetched;

                        return true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Posts detention and rewards-and-conduct filters for the given range to uri and returns
        /// the parsed reply; doc is not changed.
        /// </summary>
        public XmlDocument LoadBehaviour(DateTime from, DateTime to)
        {

            // No zero padding and no time: year Y, month 3, day 5 becomes Y-3-5.
            string strFrom = from.Year + "-" + from.Month + "-" + from.Day;
            string strTo = to.Year + "-" + to.Month + "-" + to.Day;

            string dataString = @"<?xml version=""1.0"" encoding=""utf-8"" ?><Filters><Discipline><Detentions StartDate=""" + strFrom + @""" EndDate=""" + strTo + @""" /></Discipline><RewardsAndConduct><Records StartDate=""" + strFrom + @""" EndDate=""" + strTo + @""" /></RewardsAndConduct></Filters>";
            // Unlike Populate, the filter XML goes URL-encoded in a form field named filters.
            string postData = "filters=" + HttpUtility.UrlEncode(dataString);

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(postData);

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
            webRequest.ContentType = "application/x-www-form-urlencoded";
            webRequest.ContentLength = bytes.Length;
            webRequest.Method = "POST";

            using (Stream requestStream = webRequest.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
            }

            string xml;
            using (StreamReader reader = new StreamReader(webRequest.GetResponse().GetResponseStream()))
            {
                xml = reader.ReadToEnd();
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            return doc;
        }

        /// <summary>
        /// Returns the staff id, or an empty string for an unknown code; an export with no staff
        /// leaves the dictionary empty, so every call rescans doc.
        /// </summary>
        public string TeacherIdFromTeacherUserCode(string teacherUserCode)
        {
            if (teacherUserCodeToTeacherIdDictionary.Count == 0)
            {
                BuildTeacherUserCodeToTeacherIdDictionary();
            }

            if (!teacherUserCodeToTeacherIdDictionary.ContainsKey(teacherUserCode))
            {
                return "";
            }

            return teacherUserCodeToTeacherIdDictionary[teacherUserCode];
        }

        /// <summary>
        /// Reads doc directly, so Populate must have loaded it.
        /// </summary>
        private void BuildTeacherUserCodeToTeacherIdDictionary()
        {
            XmlNodeList teacherMembers = doc.SelectNodes("/iSAMS/HRManager/CurrentStaff/StaffMember");

            foreach (XmlNode teacherMember in teacherMembers)
            {
                // A repeated UserCode keeps its first staff id; a StaffMember without UserCode or
                // id fails with a null reference.
                teacherUserCodeToTeacherIdDictionary.TryAdd(teacherMember["UserCode"].InnerText, teacherMember.Attributes["id"].InnerText);
            }
        }

        /// <summary>
        /// Builds the dictionary on first use and returns an empty string for an unknown code; with
        /// no sets in the export, every call rebuilds.
        /// </summary>
        public string SetIdFromSetCode(string setCode)
        {
            if (setCodeToSetIdDictionary == null)
            {
                setCodeToSetIdDictionary = new Dictionary<string, string>();
            }

            if (setCodeToSetIdDictionary.Count == 0)
            {
                BuildSetCodeToSetIdDictionary();
            }

            if (!setCodeToSetIdDictionary.ContainsKey(setCode))
            {
                return "";
            }

            return setCodeToSetIdDictionary[setCode];
        }

        private void BuildSetCodeToSetIdDictionary()
        {
            // Goes through Instance(school), so a shared client holding another school is replaced
            // by a newly populated one; a missing Sets node makes setsNode null and the next line
            // throws.
            XmlNode setsNode = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/TeachingManager/Sets");
            XmlNodeList sets = setsNode.SelectNodes("Set");

            foreach (XmlNode set in sets)
            {
                try
                {
                    // A repeated SetCode, or a Set lacking SetCode or Id, throws here and the
                    // empty catch skips it, so the first id for a code is kept.
                    setCodeToSetIdDictionary.Add(set["SetCode"].InnerText, set.Attributes["Id"].InnerText);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Any failure, from a missing Types node to a Type without Name or Category, becomes an
        /// Exception with the message No Session Types.
        /// </summary>
        public Dictionary<int, Mappers.Behaviour.RewardType> RewardTypes()
        {
            Dictionary<int, Mappers.Behaviour.RewardType> typeList = new Dictionary<int, Mappers.Behaviour.RewardType>();
            try
            {
                XmlNode types = Instance(school).Doc.SelectSingleNode("//iSAMS//RewardsAndConduct//Types");
                foreach (XmlNode type in types.SelectNodes("Type"))
                {
                    Mappers.Behaviour.RewardType currType = new Mappers.Behaviour.RewardType();
                    int typeid = 0;
                    // A missing id attribute throws here; a non-numeric id leaves typeid at 0,
                    // which is skipped: 12 is kept, abc dropped.
                    int.TryParse(type.Attributes["id"].InnerText, out typeid);
                    if (typeid != 0)
                    {
                        // Only the exact text 1 marks a type positive; 0 or true give false.
                        if (type["Positive"].InnerText == "1")
                        {
                            currType.Positive = true;
                        }
                        else
                        {
                            currType.Positive = false;
                        }
                        currType.Id = typeid;
                        currType.Name = type["Name"].InnerText;
                        currType.Category = type["Category"].InnerText;
                        // A repeated id keeps the first Type read.
                        if (!typeList.ContainsKey(currType.Id))
                        {
                            typeList.Add(currType.Id, currType);
                        }
                    }
                }
            }
            catch
            {
                throw new Exception("No Session Types");
            }

            return typeList;
        }

    }
}
