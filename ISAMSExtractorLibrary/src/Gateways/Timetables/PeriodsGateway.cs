/*
 * Lists timetable periods by walking each Week, Day and Period under TimetableManager/Structure.
 * Each Period element yields one Period with its Id attribute, its parent Day's Id attribute as
 * DayId, its Name text and its Ordinal parsed as an integer. The gateway is one lazily created
 * shared instance, and _Has reports false.
 */
using System.Collections.Generic;
using System.Xml;
using FrogExtractorLibrary.Data.Timetables;
using DayData = FrogExtractorLibrary.Data.Timetables;
using GroupData = FrogExtractorLibrary.Data.Groups;
using GroupMemberData = FrogExtractorLibrary.Data.Groups.Members.Teaching;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Timetables
{
	public class PeriodsGateway : FrogExtractorLibrary.Gateways.Timetables.PeriodsGateway
	{
		
        // singleton - start
        private static PeriodsGateway instance;
        private Controller controller;

        private PeriodsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static PeriodsGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new PeriodsGateway(controller);
            }

            return instance;
        }
        // singleton - end
		
		
		protected override bool _Has()
		{
			return false;
			
		}
		
		protected override List<Period> _Extract(School school)
		{
			var results = new List<Period>();
			
			// <Periods> in weeks
			var rootWeeks = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/TimetableManager/Structure");
			var period = new Period();
			// The Structure node must exist, or SelectNodes throws on a null rootWeeks.
			foreach (XmlNode xmlWeek in rootWeeks.SelectNodes("Week"))
			{
				foreach (XmlNode xmlDay in xmlWeek.SelectNodes("Days/Day"))
				{
					foreach (XmlNode xmlPeriod in xmlDay.SelectNodes("Periods/Period"))
					{
						period = new Period();
					
						period.Id = xmlPeriod.Attributes["Id"].InnerText;
						// DayId is read from the same Day elements whose Id attribute DaysGateway
						// uses. This links each period to its day.
						period.DayId = xmlDay.Attributes["Id"].InnerText;
						period.Name = xmlPeriod["Name"].InnerText;
						// A missing Name or Ordinal, or a non-numeric Ordinal, throws and ends the
						// extraction, since nothing here catches it.
						period.Order = int.Parse (xmlPeriod["Ordinal"].InnerText);
					
						results.Add(period);
					}
				}
			}

			return results;
		}
	}
}
