/*
 * Exposes the iSAMS documents gateway as one shared instance that reports no documents, either
 * overall or by student, and hands out the categories sub-gateway built with the controller
 * captured on first creation.
 */
using FrogExtractorLibrary.Data;
using FrogExtractorLibrary.Settings;

namespace ISAMSExtractorLibrary.Gateways
{
    public class DocumentsGateway : FrogExtractorLibrary.Gateways.DocumentsGateway
    {
        private static DocumentsGateway instance;
        private Controller controller;

        private DocumentsGateway(Controller controller)
        {
            this.controller = controller;
        }

        public static DocumentsGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new DocumentsGateway(controller);
            }
            return instance;
        }

        /// <summary>
        /// Both availability checks answer false; only the categories sub-gateway is passed
        /// through.
        /// </summary>
        protected override bool _Has()
        {
            return false;
        }

        public override FrogExtractorLibrary.Gateways.Documents.CategoriesGateway Categories()
        {
            return Documents.CategoriesGateway.Instance(controller);
        }

        protected override bool _HasByStudents()
        {
            return false;
        }
    }
}
