using FrogExtractorLibrary.Data.Attendance;
using FrogExtractorLibrary.Gateways.Attendance;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Attendance
{
 /// <summary>
 /// Declares no registration extraction by dates, latest, or summaries.
 /// </summary>
 public class RegistrationsGateway : FrogExtractorLibrary.Gateways.Attendance.RegistrationsGateway
 {
  // Incorporates a private static reference to the Singleton
  private static RegistrationsGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private RegistrationsGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static RegistrationsGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new RegistrationsGateway(controller);
   }
   return instance;
  }

  // Check definer
  protected override bool _HasByDates()
  {
   return false;
  }

  // Check definer
  protected override bool _HasLatest()
  {
   return false;
  }

  // Check definer for summaries
  protected override bool _HasSummary()
  {
   return false;
  }

 }
}
