/*
 * Stands as the single shared iSAMS gradesets gateway. It hands out the grades and history
 * sub-gateways, each built with the controller stored when the first instance was made, and it
 * reports no gradeset data of its own.
 */
namespace ISAMSExtractorLibrary.Gateways
{
    public class GradesetsGateway : FrogExtractorLibrary.Gateways.GradesetsGateway
    {
        private static GradesetsGateway instance;
        private Controller controller;

        private GradesetsGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Builds the instance on first use; controllers passed on later calls are ignored.
        /// </summary>
        public static GradesetsGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new GradesetsGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Gradesets.GradesGateway Grades()
        {
            return ISAMSExtractorLibrary.Gateways.Gradesets.GradesGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Gradesets.HistoryGateway History()
        {
            return ISAMSExtractorLibrary.Gateways.Gradesets.HistoryGateway.Instance(controller);
        }

        protected override bool _Has()
        {
            return false;
        }
    }
}
