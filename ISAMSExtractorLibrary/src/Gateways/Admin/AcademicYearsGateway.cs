using FrogExtractorLibrary.Data.Admin;
using FrogExtractorLibrary.Gateways.Admin;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Admin
{
 /// <summary>
 /// Declares academic years unsupported for this source.
 /// </summary>
 public class AcademicYearsGateway : FrogExtractorLibrary.Gateways.Admin.AcademicYearsGateway
 {
  // Incorporates a private static reference to the Singleton
  private static AcademicYearsGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private AcademicYearsGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static AcademicYearsGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new AcademicYearsGateway(controller);
   }
   return instance;
  }


  protected override bool _Has()
  {
   return false;
  }

 }
}
