/*
 * Builds a school's room list from the EstateManager buildings section of its iSAMS document. Each
 * classroom under each building becomes a Room, and rooms are merged by their Id attribute, so a
 * classroom listed more than once yields one entry. Rooms are reported as available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Settings;
using System.Xml;

namespace ISAMSExtractorLibrary.Gateways
{
    public class RoomsGateway : FrogExtractorLibrary.Gateways.RoomsGateway
    {
        private static RoomsGateway instance;
        private Controller controller;

        private RoomsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static RoomsGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new RoomsGateway(controller);
            }
            return instance;
        }

        protected override bool _Has()
        {
            return true;
        }

        protected override List<Room> _Extract(FrogExtractorLibrary.Settings.School school)
        {
            Dictionary<string, Room> rooms = new Dictionary<string, Room>();
            Room data;
            XmlNode node;

            try
            {
                // Any exception while getting the document or selecting the section is replaced by
                // one whose message names the section.
                node = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/EstateManager/Buildings");
            }
            catch (Exception)
            {
                throw new Exception("EstateManager/Buildings not configured in API BaseKey");
            }

            foreach (XmlNode building in node.SelectNodes("Building"))
            {

                foreach (XmlNode classroom in building.SelectNodes("Classrooms/Classroom"))
                {
                    data = new Room();

                    // The Id attribute, Code and Name are required: a classroom lacking any of
                    // them throws out of the whole extract.
                    data.Id = classroom.Attributes["Id"].InnerText;

                    data.Code = classroom["Code"].InnerText;
                    data.Name = classroom["Name"].InnerText;
                    // Description is optional; when the element is absent, the failed access is
                    // swallowed and Description keeps its default.
                    try
                    {
                        data.Description = classroom["Description"].InnerText;
                    }
                    catch (Exception) { }

                    // The first classroom with a given Id wins; for example, if two buildings both
                    // list Id 7, the result is one room built from the first.
                    if (!rooms.ContainsKey(data.Id))
                    {
                        rooms.Add(data.Id, data);
                    }
                }
            }

            return rooms.Values.ToList();
        }
    }
}
