using Newtonsoft.Json;

namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// Values are implicit from 0 in listed order, so adding a member in the middle shifts the
    /// numbers that follow. The pages also name a signed-in policyholder (UserLogin,
    /// HasPolicyUser) and a signed-in user without a policy (LoginNonMember, RegisterOnly); those
    /// names stand for Member and Prospect.
    /// </summary>
    public enum UserStatus { Anonymous, Prospect, Member, UserLogin = Member, LoginNonMember = Prospect, HasPolicyUser = Member, RegisterOnly = Prospect }

    public enum BauSpecificType
    {
        None = 0,
        TPANetwork = 1,
        SolrarioNetwork = 2,
        SolrarioNetworkLIPMI = 3,
        DentalNetwork = 4,
    }

    public enum PolicyCategory { Group, Individual, LHB, LIPMI, BAU, Other }
    public enum InsuredTypes
    {
        /// <summary>
        /// All is 999, outside 1–7, so it never equals a single relationship value.
        /// </summary>
        All = 999,
        MainInsured = 1,
        Spouse = 2,
        Child = 3,
        Father = 4,
        Mother = 5,
        Other = 6,
        Pathron = 7
    }

    public enum CardType { Standard, AllInOne, AllExpense, EligibleOnly, OverrideBlank }
    public enum InsureCardType { SelfInsured, MultiInsured, Payer }

    public enum ConsentState
    {
        Idle,
        Accept,
        Reject,
        NotAccept
    }
}
