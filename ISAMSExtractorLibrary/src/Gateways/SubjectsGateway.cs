/*
 * Extracts a school's active subjects from the TeachingManager departments of its iSAMS document.
 * Each department's subjects whose Active equals "1" become Subject records, merged by Id so that
 * a subject listed under several departments appears once. Only the active list is offered; the
 * full list is reported as unavailable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways
{
    public class SubjectsGateway : FrogExtractorLibrary.Gateways.SubjectsGateway
    {
        private static SubjectsGateway instance;
        private Controller controller;

        private SubjectsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static SubjectsGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new SubjectsGateway(controller);
            }
            return instance;
        }

        protected override bool _HasActive()
        {
            return true;
        }

        protected override bool _HasFull()
        {
            return false;
        }

        protected override List<Subject> _ExtractActive(FrogExtractorLibrary.Settings.School school)
        {
            Dictionary<string, Subject> subjects = new Dictionary<string, Subject>();
            Subject data;
            System.Xml.XmlDocument doc = iSAMSClient.Instance(school).Doc;

            // The Departments section must exist, otherwise the chained SelectNodes call throws.
            foreach (System.Xml.XmlNode department in doc.SelectSingleNode("/iSAMS/TeachingManager/Departments").SelectNodes("Department")) {
                foreach (System.Xml.XmlNode subject in department.SelectNodes("Subjects/Subject"))
                {
                    // Only the exact text "1" counts as active; a subject lacking the Active
                    // element throws out of the extract.
                    if(subject["Active"].InnerText=="1")
                    {
                        data = new Subject();
                        // The Id attribute, Code and Name are required, while ReportName is
                        // optional and fills Description when present.
                        data.Id = subject.Attributes["Id"].InnerText;
                        data.Code = subject["Code"].InnerText;

                        data.Name = subject["Name"].InnerText;
                        try
                        {
                            data.Description = subject["ReportName"].InnerText;
                        }
                        catch (Exception)
                        {
                        }

                        // Across departments, the first occurrence of an Id wins.
                        if(!subjects.ContainsKey(data.Id))
                        {
                            subjects.Add(data.Id, data);
                        }
                    }

                }
            }

            return subjects.Values.ToList();
        }
    }
}
