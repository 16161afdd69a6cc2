/*
 * Reads teaching staff from the CurrentStaff section of HRManager in a school's iSAMS document,
 * turning each StaffMember element into a Staff record. Teaching staff is the only kind this
 * gateway reports as available. Parsing runs from _ExtractTeaching through ParseStaffMembers to
 * ParseStaffMember, with no merging, so a repeated member appears repeatedly.
 */
using System;
using System.Collections.Generic;
using FrogExtractorLibrary.Data.Users;
using FrogExtractorLibrary.Settings;
using System.Xml;

namespace ISAMSExtractorLibrary.Gateways.Users
{
    public class StaffGateway : FrogExtractorLibrary.Gateways.Users.StaffGateway
    {
        private static StaffGateway instance;
        private Controller controller;

        private StaffGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static StaffGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new StaffGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Users.Photos.StaffGateway Photos()
        {
            return ISAMSExtractorLibrary.Gateways.Users.Photos.StaffGateway.Instance(controller);
        }

        protected override bool _HasNonTeaching()
        {
            return false;
        }

        protected override bool _HasSupplyTeachers()
        {
            return false;
        }

        protected override bool _HasTeaching()
        {
            return true;
        }

        protected override List<Staff> _ExtractTeaching(School school)
        {
            // The CurrentStaff section must be present; a null node makes ParseStaffMembers throw.
            XmlNode node = iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/HRManager/CurrentStaff");

            return ParseStaffMembers(node);
        }

        private List<Staff> ParseStaffMembers(XmlNode data)
        {
            List<Staff> staffMembers = new List<Staff>();
            // Every StaffMember child is added in document order, with no check for duplicates.
            foreach (XmlNode node in data.SelectNodes("StaffMember"))
            {
                staffMembers.Add(ParseStaffMember(node));
            }

            return staffMembers;
        }

        private Staff ParseStaffMember(XmlNode data)
        {
            Staff staff = new Staff();
            // UserCode is required and fills both Id and StaffCode.
            staff.Id = data.SelectSingleNode("UserCode").InnerText;

            // PreferredName, Forename and MiddleNames are optional and are left unset when absent.
            if(data.SelectSingleNode("PreferredName")!=null)
            {
                staff.ChosenForename = data.SelectSingleNode("PreferredName").InnerText;
            }
            if(data.SelectSingleNode("Forename")!=null)
            {
                staff.LegalForename = data.SelectSingleNode("Forename").InnerText;
            }
            if(data.SelectSingleNode("MiddleNames")!=null)
            {
                staff.MiddleName = data.SelectSingleNode("MiddleNames").InnerText;
            }

            // Surname is required and is copied to ChosenSurname, so the two always match.
            staff.LegalSurname = data.SelectSingleNode("Surname").InnerText;
            staff.ChosenSurname = staff.LegalSurname;

            // Sex is mapped case-insensitively: "F" to F, "M" to M, and any other value or a
            // missing element to N.
            if (data.SelectSingleNode("Sex") != null)
            {
                switch (data.SelectSingleNode("Sex").InnerText.ToLower())
                {
                    case "f":
                        staff.Gender = Gender.F;
                        break;
                    case "m":
                        staff.Gender = Gender.M;
                        break;
                    default:
                        staff.Gender = Gender.N;
                        break;
                }
            }
            else
            {
                staff.Gender = Gender.N;
            }

            // DOB is optional, but when it is present DateTime.Parse reads it with the current
            // culture and throws on text it cannot read, which aborts the whole extract.
            if(data.SelectSingleNode("DOB")!=null)
            {
                staff.DateOfBirth = DateTime.Parse(data.SelectSingleNode("DOB").InnerText);
            }

            staff.StaffCode = data.SelectSingleNode("UserCode").InnerText;

            return staff;
        }

        protected override bool _HasPreAdminTeaching()
        {
            return false;
        }

        protected override bool _HasPreAdminNonTeaching()
        {
            return false;
        }
    }
}
