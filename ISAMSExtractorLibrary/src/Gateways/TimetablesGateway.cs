/*
 * Acts as the single shared iSAMS timetables gateway, handing out the days, instances, lessons and
 * periods sub-gateways, each through its Instance method with the controller stored when this
 * gateway was first created.
 */
namespace ISAMSExtractorLibrary.Gateways
{
    public class TimetablesGateway : FrogExtractorLibrary.Gateways.TimetablesGateway
    {
        private static TimetablesGateway instance;
        private Controller controller;

        private TimetablesGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Creates the instance on the first call only; any controller passed afterwards is
        /// ignored, and the first one stays in use for all four sub-gateways.
        /// </summary>
        public static TimetablesGateway Instance(Controller controller)
        {
            if(instance==null)
            {
                instance = new TimetablesGateway(controller);
            }
            return instance;
        }

        public override FrogExtractorLibrary.Gateways.Timetables.DaysGateway Days()
        {
            return ISAMSExtractorLibrary.Gateways.Timetables.DaysGateway.Instance(controller);
        }

        /// <summary>
        /// The plural accessor Instances maps to the iSAMS InstanceGateway.
        /// </summary>
        public override FrogExtractorLibrary.Gateways.Timetables.InstanceGateway Instances()
        {
            return ISAMSExtractorLibrary.Gateways.Timetables.InstanceGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Timetables.LessonsGateway Lessons()
        {
            return ISAMSExtractorLibrary.Gateways.Timetables.LessonsGateway.Instance(controller);
        }

        public override FrogExtractorLibrary.Gateways.Timetables.PeriodsGateway Periods()
        {
            return ISAMSExtractorLibrary.Gateways.Timetables.PeriodsGateway.Instance(controller);
        }
    }
}
