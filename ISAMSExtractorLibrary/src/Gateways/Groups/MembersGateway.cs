/*
 * Routes requests for each kind of group membership to the gateways in the Members namespace.
 * Every override returns the shared instance of the matching Members gateway and hands on the
 * controller this object holds. The using aliases keep those Members classes apart from the
 * same-named group classes in this namespace. MembersGateway itself is one lazily created shared
 * instance.
 */
using FrogExtractorLibrary.Gateways.Groups;
using FrogExtractorLibrary.Gateways.Groups.Members;

using HouseMembersGateway = ISAMSExtractorLibrary.Gateways.Groups.Members.HouseGateway;
using OtherMembersGateway = ISAMSExtractorLibrary.Gateways.Groups.Members.OtherGateway;
using RegistrationMembersGateway = ISAMSExtractorLibrary.Gateways.Groups.Members.RegistrationGateway;
using TeachingMembersGateway = ISAMSExtractorLibrary.Gateways.Groups.Members.TeachingGateway;
using YearMembersGateway = ISAMSExtractorLibrary.Gateways.Groups.Members.YearGateway;


namespace ISAMSExtractorLibrary.Gateways.Groups
{
	public class MembersGateway : FrogExtractorLibrary.Gateways.Groups.MembersGateway
	{
        // singleton - start
        private static MembersGateway instance;
        private Controller controller;

        private MembersGateway(Controller controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Only the first controller passed is kept. That is the controller each member gateway
        /// below receives when this object creates it.
        /// </summary>
        public static MembersGateway Instance(Controller controller)
        {
            if (instance == null)
            {
                instance = new MembersGateway(controller);
            }

            return instance;
        }
        // singleton - end
		
		
        override public FrogExtractorLibrary.Gateways.Groups.Members.HouseGateway House ()
		{
			// If the house members gateway was already created through another path, that earlier
			// instance is returned, because its Instance ignores later arguments. The same holds
			// for the other four methods.
			return HouseMembersGateway.Instance(this.controller);
		}
		
		
        override public FrogExtractorLibrary.Gateways.Groups.Members.OtherGateway Other ()
		{
			return OtherMembersGateway.Instance(this.controller);
		}
		
        override public FrogExtractorLibrary.Gateways.Groups.Members.RegistrationGateway Registration ()
		{
			return RegistrationMembersGateway.Instance(this.controller);
		}
		

        override public FrogExtractorLibrary.Gateways.Groups.Members.TeachingGateway Teaching ()
		{
			return TeachingMembersGateway.Instance(this.controller);
		}


        override public FrogExtractorLibrary.Gateways.Groups.Members.YearGateway Year ()
		{
			return YearMembersGateway.Instance(this.controller);
		}
	}
}
