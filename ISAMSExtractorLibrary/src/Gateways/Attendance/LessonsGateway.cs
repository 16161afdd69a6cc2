using FrogExtractorLibrary.Data.Attendance;
using FrogExtractorLibrary.Gateways.Attendance;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Attendance
{
 /// <summary>
 /// Declares no lesson attendance extraction by dates or latest.
 /// </summary>
 public class LessonsGateway : FrogExtractorLibrary.Gateways.Attendance.LessonsGateway
 {
  // Incorporates a private static reference to the Singleton
  private static LessonsGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private LessonsGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static LessonsGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new LessonsGateway(controller);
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

 }
}
