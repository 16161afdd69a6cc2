/*
 * Expands the timetable structure into dated period slots. For every Week, every seven-day step
 * between two fixed dates, every Day and every Period, it creates one Instance. The Instance's
 * date is the step date plus the day's Ordinal in days, and the period's StartTime and EndTime are
 * added as hours and minutes. Each Instance is keyed by its start date and period id. The gateway
 * is one lazily created shared instance, and _Has reports false.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using FrogExtractorLibrary.Data.Timetables;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Timetables
{
	public class InstanceGateway : FrogExtractorLibrary.Gateways.Timetables.InstanceGateway
	{
        // singleton - start
        private static InstanceGateway instance;
        private Controller controller;

        private InstanceGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static InstanceGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new InstanceGateway(controller);
            }

            return instance;
        }
        // singleton - end
		
		
		protected override bool _Has()
		{
			return false;
			
		}


		protected override List<Instance> _Extract(School school)
		{
			var results = new List<Instance>();
			
			var rootWeeks = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/TimetableManager/Structure");
			
			// Both bounds are fixed in code. The loop includes lastDayOfTerm when a step lands
			// exactly on it.
			var startOfYear = new DateTime(2013, 9, 1);
			var lastDayOfTerm = new DateTime(2014, 7, 20);
			
			
			var hour = 0;
			var minutes = 0;
			var times = new string[] {};
			
			Instance instance;
			foreach (XmlNode xmlWeek in rootWeeks.SelectNodes("Week"))
			{
				// Steps a week at a time from the start of the year, afresh for each Week.
				for (var start = startOfYear; start <= lastDayOfTerm; start = start.AddDays (7))
				{
					foreach (XmlNode xmlDay in xmlWeek.SelectNodes("Days/Day"))
					{
						foreach (XmlNode xmlPeriod in xmlDay.SelectNodes("Periods/Period"))
						{
                            hour = 0;
			                minutes = 0;
                
			                instance = new Instance ();
                            instance.PeriodId = xmlPeriod.Attributes["Id"].InnerText;
					    	// Ordinal is added as whole days, so Ordinal 0 falls on the step date
					    	// and Ordinal 2 two days later. Start and End both begin at midnight
					    	// of that day.
					    	instance.Start = start.AddDays(double.Parse(xmlDay["Ordinal"].InnerText));
					    	instance.End = start.AddDays(double.Parse(xmlDay["Ordinal"].InnerText));
					    	
					    	// For example, "09:40" splits into "09" and "40" and adds 9 hours 40
					    	// minutes. A value without exactly one colon leaves the time at
					    	// midnight, and a non-numeric part parses to 0.
					    	times = xmlPeriod["StartTime"].InnerText.Split(new char[]{':'});
					    	
					    	if (times.Length == 2)
					    	{
			    		        int.TryParse (times [0], out hour); 
			    		        int.TryParse (times [1], out minutes);
			    		        
			    		        instance.Start = instance.Start.Value.AddHours (hour);
			    		        instance.Start = instance.Start.Value.AddMinutes (minutes);
					    	}

					    	times = xmlPeriod["EndTime"].InnerText.Split(new char[]{':'});
					    	
					    	if (times.Length == 2)
					    	{
			    		        int.TryParse (times [0], out hour); 
			    		        int.TryParse (times [1], out minutes);
			    		        
			    		        instance.End = instance.End.Value.AddHours (hour);
			    		        instance.End = instance.End.Value.AddMinutes (minutes);
					    	}
					    	
					    	// The id joins the start date formatted as yyyy-MM-dd, a hash and the
					    	// period id. The same period on two dates therefore gets two distinct
					    	// ids.
					    	instance.Id = instance.Start.Value.ToString ("yyyy-MM-dd") + "#" + instance.PeriodId;
                
                            results.Add(instance);
                        }
					}
				}

                
			}
			
			return results;
		}
	}
}
