/*
 * Reads each Schedule under the published timetable's Schedules into a Lesson. Each Lesson takes
 * the Id attribute, one teacher id from Teacher, PeriodId and an optional RoomId. Its group id
 * comes from passing the Code text to iSAMSClient's SetIdFromSetCode. The gateway is one lazily
 * created shared instance, and _Has reports false.
 */
using System.Collections.Generic;
using System.Xml;
using FrogExtractorLibrary.Data.Timetables;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Timetables
{
	public class LessonsGateway : FrogExtractorLibrary.Gateways.Timetables.LessonsGateway
	{
        // singleton - start
        private static LessonsGateway instance;
        private Controller controller;

        private LessonsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static LessonsGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new LessonsGateway(controller);
            }

            return instance;
        }
        // singleton - end
		
		
		protected override bool _Has()
		{
			return false;
			
		}


		protected override List<Lesson> _Extract(School school)
		{
			var results = new List<Lesson>();
			
			// SelectSingleNode takes the first match, so only the first Timetable's Schedules are
			// read.
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/TimetableManager/PublishedTimetables/Timetable/Schedules");
            var lesson = new Lesson();
			
			// Schedule
            if (root != null)
            {
                // When the Schedules path is absent, root is null and an empty list comes back.
                foreach (XmlNode xmlLesson in root.SelectNodes("Schedule"))
                {
                    lesson = new Lesson();

                    lesson.Id = xmlLesson.Attributes["Id"].InnerText;
                    lesson.TeacherIds.Add(xmlLesson["Teacher"].InnerText);
                    // GroupId holds whatever SetIdFromSetCode returns for the Code text, not the
                    // raw code.
                    lesson.GroupId = iSAMSClient.Instance(school).SetIdFromSetCode(xmlLesson["Code"].InnerText);
                    lesson.PeriodId = xmlLesson["PeriodId"].InnerText;

                    // RoomId is optional. When it is absent, the lesson's RoomId is left unset
                    // here.
                    if (xmlLesson["RoomId"] != null)
                    {
                        lesson.RoomId = xmlLesson["RoomId"].InnerText;
                    }
                
                    results.Add(lesson);
                }
            }
			
			return results;
		}
	}
}
