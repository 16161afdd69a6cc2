/*
 * Supplies the grade history gateway as one lazily created shared instance whose _Has reports
 * false. No extraction method is defined here.
 */
using FrogExtractorLibrary.Settings;


namespace ISAMSExtractorLibrary.Gateways.Gradesets
{
    public class HistoryGateway : FrogExtractorLibrary.Gateways.Gradesets.HistoryGateway
    {
        // singleton - start
        private static HistoryGateway instance;
        private Controller controller;

        private HistoryGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Only the controller from the first call is stored. Later arguments are ignored and the
        /// first instance is returned.
        /// </summary>
        public static HistoryGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new HistoryGateway(controller);
            }

            return instance;
        }
        // singleton - end
        protected override bool _Has()
        {
            return false;

        }
    }
}
