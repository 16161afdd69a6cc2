using FrogExtractorLibrary.Data.Documents;
using FrogExtractorLibrary.Gateways.Documents;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways.Documents
{
 /// <summary>
 /// Declares document categories unsupported for this source.
 /// </summary>
 public class CategoriesGateway : FrogExtractorLibrary.Gateways.Documents.CategoriesGateway
 {
  // Incorporates a private static reference to the Singleton
  private static CategoriesGateway instance;

  // The Frog controller
  private Controller controller;

  // Private constructor ensures that it can not be instantiated directly
  private CategoriesGateway(Controller controller)
  {
   this.controller = controller;
  }

  // Implements the Singleton pattern so that only one instance of Controller ever exists
  public static CategoriesGateway Instance(Controller controller)
  {
   // The controller is kept only from the first call; later calls get the same instance.
   if (instance == null)
   {
    instance = new CategoriesGateway(controller);
   }
   return instance;
  }

  // Check definer
  protected override bool _Has()
  {
   return false;
  }

 }
}
