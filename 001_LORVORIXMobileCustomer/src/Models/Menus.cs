/*
 * Numbers the app's menu destinations and link kinds. Values are explicit, so reordering members
 * keeps their numbers. MobileAppMenuTypes runs 0 to 34 without gaps, with None as 0, which is also
 * the default of an unset field. LinkTypes starts at 1, so a default LinkTypes value of 0 matches
 * none of its members.
 */
using Newtonsoft.Json;

namespace LORVORIX.MobileCustomer.Models
{
    public enum MobileAppMenuTypes
    {
        None = 0,
        Home = 1,
        Article = 2,
        Giftbox = 3,
        Game = 4,
        Questionnaire = 5,
        Claim = 6,
        CareCard = 7,
        Point = 8,
        Hospital = 9,
        RecommendedPlan = 10,
        VirtualHealthcare = 11,
        MyProfile = 12,
        VAS = 13,
        DownloadDocument = 14,
        FAQ = 15,
        ContactUs = 16,
        Setting = 17,
        TermsAndConditions = 18,
        Wellness = 19,
        Videos = 20,
        Podcasts = 21,
        Whatsnews = 22,

        Healthmarket = 23,
        Claimenquiry = 24,
        Claimsubmission = 25,

        Healthwearables = 26,

        More = 27,

        RegisterAsSolrarioCustomer = 28,
        ContactUsChat = 29,
        ContactUsEmailUs = 30,
        ContactUsOfficeAddress = 31,
        ContactUsSuggestionComplaint = 32,

        Disclosure = 33,
        Notification = 34
    }
    public enum LinkTypes
    {
        WebView = 1,
        PDF = 2,
        Menu = 3,
    }
}
