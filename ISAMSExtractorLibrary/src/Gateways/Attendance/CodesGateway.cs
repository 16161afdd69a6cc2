using FrogExtractorLibrary.Data.Attendance;
using FrogExtractorLibrary.Gateways.Attendance;
using FrogExtractorLibrary.Settings;
using System.Collections.Generic;
using System.Xml;

namespace ISAMSExtractorLibrary.Gateways.Attendance
{
 /// <summary>
 /// Registration codes are read from the client's cached document; lesson codes are declared
 /// supported but always come back empty.
 /// </summary>
 public class CodesGateway : FrogExtractorLibrary.Gateways.Attendance.CodesGateway
 {
  // Incorporates a private static reference to the Singleton
  private static CodesGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private CodesGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static CodesGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new CodesGateway(controller);
   }
   return instance;
  }

  // Check definer
  protected override bool _HasRegistration()
  {
   return true;
  }

  // Implementation of indivual real extraction ops
  protected override List<Code> _ExtractRegistration(School school)
  {
    List<Code> items = new List<Code>();
    Code item;
    foreach (XmlNode node in iSAMSClient.Instance(school).Doc.SelectSingleNode("/iSAMS/RegistrationManager/RegistrationCodes").SelectNodes("RegistrationCode"))
    {
     item = new Code();
     item.Id = node.Attributes["id"].InnerText;
     item.Description = node["Name"].InnerText;
     // Only the first character of the code becomes the mark, so "AB" and "AC" both give 'A'; an
     // empty code throws.
     item.Mark = node["Code"].InnerText[0];
     items.Add(item);
    }
   return items;
   
  }

  // Check definer
  protected override bool _HasLesson()
  {
   return true;
  }

  // Implementation of indivual real extraction ops
  protected override List<Code> _ExtractLesson(School school)
  {
   return new List<Code>();
  }

 }
}
