/*
 * Lists timetable days by walking every Week under TimetableManager/Structure. Each Days/Day
 * becomes a Day holding the element's Id attribute, its Name text and its Ordinal parsed as an
 * integer. The gateway is one lazily created shared instance, and _Has reports false.
 */
using System.Collections.Generic;
using System.Xml;
using FrogExtractorLibrary.Data.Timetables;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Timetables
{
	public class DaysGateway : FrogExtractorLibrary.Gateways.Timetables.DaysGateway
	{
        // singleton - start
        private static DaysGateway instance;
        private Controller controller;

        private DaysGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static DaysGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new DaysGateway(controller);
            }

            return instance;
        }
        // singleton - end
		
		
		protected override bool _Has()
		{
			return false;
			
		}


		protected override List<Day> _Extract(School school)
		{
			var results = new List<Day>();
			
			var root = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/TimetableManager/Structure");
			
			var day = new Day();
			// The Structure node must exist, or SelectNodes throws on a null root.
			foreach (XmlNode xmlWeek in root.SelectNodes("Week"))
			{
				// Days of every week go into one flat list in document order. A day id repeated
				// across weeks would therefore appear more than once.
				foreach (XmlNode xmlDay in xmlWeek.SelectNodes("Days/Day"))
				{
					day = new Day();
					
					day.Id = xmlDay.Attributes["Id"].InnerText;
					day.Name = xmlDay["Name"].InnerText;
					// int.Parse throws on a missing or non-numeric Ordinal, and nothing here
					// catches it.
					day.Order = int.Parse(xmlDay["Ordinal"].InnerText);
					
					results.Add(day);
				}
			}
			
			return results;
        }
	}
}
