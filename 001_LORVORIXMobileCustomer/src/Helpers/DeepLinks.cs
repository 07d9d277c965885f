/*
 * Turns an incoming app URI or an in-app menu choice into a navigation stack, deciding between the
 * landing flow and the signed-in home flow. Both entry points read the same persisted Settings
 * (user id, policy status, member number) and start from the type name of the current root page.
 * When they go through the home flow they rebuild the main page from scratch and close open popups
 * before pushing pages. They often insert a parent page beneath the target, so Back goes to that
 * parent page. Hospital search and telemedicine links go through TraceGPS and
 * CheckAnyTelemedAppAvailable, which may show a popup instead of a page; the telemedicine path
 * calls GetConsentAsync to decide between the services page and a terms page.
 */
using FFImageLoading;
using GalaSoft.MvvmLight.Views;
using Rg.Plugins.Popup.Extensions;
using SimpleAuth;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.Views.CareCard;
using LORVORIX.MobileCustomer.Views.Chat;
using LORVORIX.MobileCustomer.Views.ClaimOrSuggestion;
using LORVORIX.MobileCustomer.Views.Game;
using LORVORIX.MobileCustomer.Views.GoodStory;
using LORVORIX.MobileCustomer.Views.HealthTrackEquipment;
using LORVORIX.MobileCustomer.Views.Login;
using LORVORIX.MobileCustomer.Views.MyAccount;
using LORVORIX.MobileCustomer.Views.Promotion;
using LORVORIX.MobileCustomer.Views.RewardPoints;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using LORVORIX.MobileCustomer.Views.SendMessage;
using LORVORIX.MobileCustomer.Views.VAS;
using LORVORIX.MobileCustomer.Views.WhatsNew;
using FFImageLoading.Forms;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using Plugin.Connectivity;
using RestSharp.Extensions;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.CompanyLocation;
using LORVORIX.MobileCustomer.Views.Activities;
using LORVORIX.MobileCustomer.Views.Other;
using LORVORIX.MobileCustomer.Views.Claim;
using LORVORIX.MobileCustomer.Views.Telemed;
using LORVORIX.MobileCustomer.Views.DownloadDocument;
using LORVORIX.MobileCustomer.Views.Landing;
using Plugin.Settings;
using LORVORIX.MobileCustomer.Views.Nationality;
using LORVORIX.MobileCustomer.Views.FAQ;
using LORVORIX.MobileCustomer.Views.Questionnaire;
using LORVORIX.MobileCustomer.Views.TermsCondition;
using LORVORIX.MobileCustomer.Views.ContactSolrario;
using LORVORIX.MobileCustomer.Views.Setting;
using LORVORIX.MobileCustomer.Views.PageNotHave;
using LORVORIX.MobileCustomer.Views.Alert;

namespace LORVORIX.MobileCustomer.Helpers
{
    /// <summary>
    /// All routing members are static and read shared Settings and Application.Current.MainPage.
    /// Instances exist only to reset the deep-link flag in the constructor and to register handlers
    /// for the stop-timer event.
    /// </summary>
    public class DeepLinks : IDeepLinkStopTimer
    {
        /// <summary>
        /// Resolved from the SimpleIoc container when the type is first used, and resolved again by
        /// the constructor. The telemedicine and consent methods skip their API call while this is
        /// null.
        /// </summary>
        protected static IBusinessCode businessCode = SimpleIoc.Default.GetInstance<IBusinessCode>();

        /// <summary>
        /// Hosts that can be opened while the root page is the landing page or the splash page,
        /// with no signed-in user. DeelLinkManager tests this array before homeNav, so a host
        /// listed in both arrays (telemed, wellness, videos, podcasts, whatisnew) always takes the
        /// landing route from those two roots.
        /// </summary>
        private static string[] landingNav = { "landing", "articles", "promotions", "hospitals", "telemed", "wellness", "videos", "podcasts", "whatisnew" };
        /// <summary>
        /// Hosts that need a stored user id when the root is the landing or splash page. Matching
        /// is exact and case-sensitive, so these entries are lowercase to line up with the
        /// lowercased host in DeelLinkManager.
        /// </summary>
        private static string[] homeNav = { "homepage", "activities", "giftbox", "healthmarket", "insurances", "carecard", "claims", "healthwearables",
                                            "payment", "services", "receipts", "contactus", "notifications", "profile", "settings", "documents", "faqs",
                                            "disclosure", "complaint", "emailus", "terms", "upgrade2customer", "telemed", "vas", "mores", "chat",
                                            "companylocation", "point", "wellness", "videos", "podcasts", "whatisnew" };
        /// <summary>
        /// Static backing delegate. Handlers added through any instance land in this single list,
        /// and the static DeelLinkManager raises it without needing an instance.
        /// </summary>
        private static StoptimerEventHandler _onStoptimer;
        /// <summary>
        /// Creating an instance clears Constants.DeeplinkFlag and fetches the business service
        /// again from the container. Any exception from either step is swallowed, so construction
        /// does not fail.
        /// </summary>
        public DeepLinks()
        {
            try
            {
                // DeelLinkManager later sets this flag to true for landing-routed links and for
                // the vas link; building a new instance resets it.
                Constants.DeeplinkFlag = false;
                businessCode = SimpleIoc.Default.GetInstance<IBusinessCode>();
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Custom accessors forward to the static delegate, so subscribing through one instance and
        /// unsubscribing through another touches the same handler list.
        /// </summary>
        public event StoptimerEventHandler OnStoptimer
        {
            add => _onStoptimer += value;
            remove => _onStoptimer -= value;
        }

        /// <summary>
        /// Handles an external URI. It does nothing when the URI is null, when the scheme does not
        /// match, or when neither the root page nor the host matches a branch. Navigation replaces
        /// Application.Current.MainPage, so the previous stack is dropped and a fresh one is built.
        /// Any exception is written to the console and not rethrown, and the returned task
        /// completes once the pushes awaited here finish.
        /// </summary>
        public static async Task DeelLinkManager(Uri _uri = null)
        {
            try
            {
                // This is the navigation of the main page as it was when the call started. It is
                // reassigned whenever the main page is replaced below, because the old handle
                // would keep pointing at the dropped stack.
                INavigation _navigation = Application.Current.MainPage.Navigation;
                // Despite its name, this holds the class name of the bottom page of the stack, for
                // example "LandingPage" or "HomepageCustomerPage". The branches below compare this
                // name to pick the route.
                var navPageCount = _navigation.NavigationStack.First().GetType().Name;
                // True only when the stored policy status is exactly the string "True". Values
                // such as "true" or an empty string count as not being a member.
                bool isMember = Settings.GeneralPolicyStatus.Equals("True") ? true : false;
                // A member number made only of spaces counts as missing. This flag guards the
                // carecard, claims and vas hosts and the upgrade host.
                bool hasMemberNo = !string.IsNullOrWhiteSpace(Settings.GeneralMemberNo) ? true : false;

                if (_uri != null)
                {
                    // System.Uri gives the scheme in lowercase, so this match does not depend on
                    // how the link was typed. A URI with any other scheme falls through and
                    // nothing happens.
                    if (_uri.Scheme.Equals("cignaanywhere"))
                    {
                        // The host picks the feature. For a link whose host is "Claims" and whose
                        // path is "/ClaimSubmission/", Controller becomes "claims".
                        string Controller = _uri.Host.ToLower();
                        // For that same link, Action becomes "claimsubmission". The query string
                        // is kept, so a path "/claimsubmission?x=1" gives "claimsubmission?x=1",
                        // which matches no named case and takes the default page of that switch.
                        string Action = _uri.PathAndQuery.ToLower().Trim(new char[] { '/' });
                        // Handles links that arrive while the app shows the landing page or is
                        // still on the splash page. A signed-in user whose root is the home page
                        // uses the later branch instead.
                        if (navPageCount.Equals("LandingPage") || navPageCount.Equals("AnimateSplash"))
                        {
                            // [START] Hope fix for stop timer crash problem (if user kill the app when investor is playing) on Spalsh page
                            if (navPageCount.Equals("AnimateSplash"))
                            {
                                // Raised with a null sender and a true argument before the splash
                                // page is replaced, so the subscriber can stop its timer while the
                                // splash page still exists.
                                _onStoptimer(null, new StoptimerEventArgs(true));

                                // The splash page is swapped for a fresh landing page, so a host
                                // that matches neither array still ends on the landing page
                                // instead of staying on the splash page.
                                Application.Current.MainPage = new NavigationPage(new Views.Landing.LandingPage());
                                _navigation = Application.Current.MainPage.Navigation;

                                // Closes any popup layered over the old page without animation. A
                                // failure here is swallowed, so navigation still goes ahead.
                                try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                                catch { }
                            }
                            // [END] Hope fix for stop timer crash problem (if user kill the app when investor is playing) on Spalsh page

                            if (landingNav.Contains(Controller))
                            {
                                // Marks the current navigation as started by a deep link for code
                                // that reads Constants.DeeplinkFlag. The flag is set before the
                                // pages below are created.
                                Constants.DeeplinkFlag = true;

                                // Builds a new landing stack even when the splash step above has
                                // just built one, so the target page is pushed onto a stack that
                                // holds only the landing page.
                                Application.Current.MainPage = new NavigationPage(new Views.Landing.LandingPage());
                                _navigation = Application.Current.MainPage.Navigation;

                                try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                                catch { }

                                // Hosts that match no case here push nothing and leave the fresh
                                // landing page on screen.
                                switch (Controller)
                                {
                                    case "landing":
                                        // The stack was just rebuilt with the landing page as its
                                        // root, so this pop leaves the landing page showing.
                                        await _navigation.PopToRootAsync(false);
                                        break;
                                    case "wellness":
                                        await _navigation.PushAsync(new NewFeed());
                                        break;
                                    case "promotions":
                                        await _navigation.PushAsync(new PromotionPage());
                                        break;
                                    case "hospitals":

                                        // Hospital search does not push a page directly. TraceGPS
                                        // may show a location popup instead, depending on the
                                        // stored preference and the device location status.
                                        await TraceGPS();

                                        break;
                                    case "telemed":
                                        // CheckAnyTelemedAppAvailable returns once its background
                                        // call completes, and pushes its page or popup later on
                                        // the main thread. A device with no connection gets no
                                        // feedback.
                                        await CheckAnyTelemedAppAvailable();
                                        break;
                                    case "articles":
                                        // The same feed page serves articles, videos and podcasts,
                                        // and the string passed here selects which content type it
                                        // shows.
                                        await _navigation.PushAsync(new SubNewFeed("Article"));
                                        break;
                                    case "videos":
                                        await _navigation.PushAsync(new SubNewFeed("Video"));
                                        break;
                                    case "podcasts":
                                        await _navigation.PushAsync(new SubNewFeed("Podcast"));
                                        break;
                                    case "whatisnew":
                                        // The only push in this switch that passes true for the
                                        // animation flag.
                                        await _navigation.PushAsync(new WhatsNewPage(), true);
                                        break;
                                    default:
                                        break;
                                }

                                // Only clears the local handle. The new main page built above
                                // stays in place.
                                _navigation = null;
                            }
                            else if (homeNav.Contains(Controller) && !string.IsNullOrEmpty(Settings.GeneralUserId))
                            {
                                // Reached for a home host when a user id is stored, even though
                                // the root was the landing or splash page. The stack is replaced
                                // by a fresh home page. After the switch a login page is pushed on
                                // top, so the target page sits under the login screen. A host that
                                // also appears in landingNav never reaches this branch.
                                Application.Current.MainPage = new NavigationPage(new Views.HomepageCustomer.HomepageCustomerPage());
                                _navigation = Application.Current.MainPage.Navigation;

                                try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                                catch { }

                                // Several cases push the target page and then insert a parent page
                                // just beneath it. InsertPageBefore uses the page on top of the
                                // stack, so it must run after the awaited push completes.
                                switch (Controller)
                                {
                                    case "activities":
                                        // The second path segment picks a sub-page. An empty or
                                        // unknown path opens the activities page by itself.
                                        switch (Action)
                                        {
                                            case "questionnaires":
                                                await _navigation.PushAsync(new QuestionnaireAll());
                                                // With the fresh stack this gives: home page,
                                                // activities page, questionnaire page. Back from the
                                                // questionnaire goes to the activities page.
                                                _navigation.InsertPageBefore(new ActivityArticlesPage(), _navigation.NavigationStack.Last());
                                                break;
                                            case "games":
                                                await _navigation.PushAsync(new GamePage());
                                                _navigation.InsertPageBefore(new ActivityArticlesPage(), _navigation.NavigationStack.Last());
                                                break;
                                            default:
                                                await _navigation.PushAsync(new ActivityArticlesPage());
                                                break;
                                        }

                                        break;
                                    case "giftbox":
                                        // The same web-view page is used for two hosts, and the
                                        // string passed in selects which one it shows.
                                        await _navigation.PushAsync(new GiftBoxWebviewPage("giftbox"));
                                        break;
                                    case "healthmarket":
                                        await _navigation.PushAsync(new GiftBoxWebviewPage("healthmarket"));
                                        break;
                                    case "insurances":
                                        // The constructor argument false is passed to the same
                                        // page type the app uses for the insurances host.
                                        await _navigation.PushAsync(new NotHavePage(false));
                                        break;
                                    case "carecard":
                                        // With no member number this only leaves the switch. The
                                        // statements after the switch still run, so the user ends
                                        // on the home page with the login page on top.
                                        if (!hasMemberNo) break;

                                        // Each action passes a number to the care card page.
                                        // "policy" and any unmatched action both pass 0, so a link
                                        // with no path behaves like "policy".
                                        switch (Action)
                                        {
                                            case "benefit":
                                                await _navigation.PushAsync(new CareCardMainPage(1));
                                                break;
                                            case "eservice":
                                                await _navigation.PushAsync(new CareCardMainPage(2));
                                                break;
                                            case "policy":
                                                await _navigation.PushAsync(new CareCardMainPage(0));
                                                break;
                                            default:
                                                await _navigation.PushAsync(new CareCardMainPage(0));
                                                break;
                                        }

                                        break;
                                    case "claims":
                                        if (!hasMemberNo) break;

                                        switch (Action)
                                        {
                                            // For a link with host "claims" and path
                                            // "/claimsubmission", the stack becomes: home page,
                                            // claim page, online claim page, and then the login
                                            // page is pushed above them.
                                            case "claimsubmission":
                                                await _navigation.PushAsync(new OnlineClaimPage());
                                                _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                                break;
                                            case "benefitremaining":
                                                // This action opens the care card page with the same
                                                // argument that the "benefit" care card action uses,
                                                // but places the claim page beneath it.
                                                await _navigation.PushAsync(new CareCardMainPage(1));
                                                _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                                break;
                                            case "claimenquiry":
                                                await _navigation.PushAsync(new ClaimStatusPage());
                                                _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                                break;
                                            default:
                                                await _navigation.PushAsync(new ClaimPage());
                                                break;
                                        }
                                        break;
                                    case "healthwearables":
                                        await _navigation.PushAsync(new HealthTrackEquipmentPage());
                                        // The health-wearables page is given the "more" page as
                                        // its parent, so Back goes there and not to the home page.
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "contactus":
                                        await _navigation.PushAsync(new ContactSolrarioPage());
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "notifications":
                                        await _navigation.PushAsync(new AlertPage());
                                        break;
                                    case "profile":
                                        // The string argument differs from the "HomePage" value
                                        // used by DeelLinkInApp for its profile menu, which opens
                                        // the same page from the home page.
                                        await _navigation.PushAsync(new Views.MyAccount.MyAccountPage("OthersPage"));
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "settings":
                                        await _navigation.PushAsync(new SettingsPage(null));
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "documents":
                                        await _navigation.PushAsync(new DownloadDocumentPage());
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "faqs":
                                        await _navigation.PushAsync(new FAQPage());
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "disclosure":
                                        // Opens only for users whose policy status is "True".
                                        // Other users get no page here and end on the home page
                                        // with the login page on top.
                                        if (isMember)
                                        {
                                            await _navigation.PushAsync(new Views.DisclosureInfoDepart.DisclosureInfoPage());
                                            _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        }
                                        break;
                                    case "complaint":
                                        await _navigation.PushAsync(new ClaimOrSuggestionPage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "emailus":
                                        await _navigation.PushAsync(new SendMessagePage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "terms":
                                        await _navigation.PushAsync(new TermsAndConditionsViewPage("OthersPage"));
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "upgrade2customer":
                                        // Offered only to users who are neither policy members nor
                                        // holders of a member number. Anyone else gets no extra
                                        // page.
                                        if (!isMember && !hasMemberNo)
                                        {
                                            await _navigation.PushAsync(new ChooseNationalityPage(null));
                                        }
                                        break;
                                    case "telemed":
                                        await CheckAnyTelemedAppAvailable();
                                        break;
                                    case "vas":
                                        if (!hasMemberNo) break;

                                        // Unlike most home hosts, vas also sets the deep-link
                                        // flag, and only after the member-number check has passed.
                                        Constants.DeeplinkFlag = true;
                                        await _navigation.PushAsync(new VasMainPage());
                                        break;
                                    case "mores":
                                        await _navigation.PushAsync(new OtherPage());
                                        break;
                                    case "chat":
                                        await _navigation.PushAsync(new ChatPage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "companylocation":
                                        await _navigation.PushAsync(new CompanyLocationPage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case "point":
                                        await _navigation.PushAsync(new RewardPointsPage());
                                        break;
                                    case "articles":
                                        await _navigation.PushAsync(new SubNewFeed("Article"));
                                        break;
                                    case "videos":
                                        await _navigation.PushAsync(new SubNewFeed("Video"));
                                        break;
                                    case "podcasts":
                                        await _navigation.PushAsync(new SubNewFeed("Podcast"));
                                        break;
                                    case "whatisnew":
                                        await _navigation.PushAsync(new WhatsNewPage(), true);
                                        break;
                                    case "wellness":
                                        await _navigation.PushAsync(new NewFeed());
                                        break;
                                    default:
                                        break;
                                }

                                // The main page is read again before the final push, so the login
                                // page goes onto the stack built above and not onto an earlier
                                // one.
                                _navigation = Application.Current.MainPage.Navigation;
                                // Pushed after whatever the switch opened. Once login is done, the
                                // target page and its inserted parent remain beneath it.
                                await _navigation.PushAsync(new LoginPage(true));
                            }
                        }
                        else if (navPageCount.Equals("HomepageCustomerPage") && !string.IsNullOrEmpty(Settings.GeneralUserId))
                        {
                            // A user already on the home page gets a fresh home stack. Pages they
                            // had opened are dropped before the target is pushed, and no login
                            // page is added in this branch.
                            Application.Current.MainPage = new NavigationPage(new Views.HomepageCustomer.HomepageCustomerPage());
                            _navigation = Application.Current.MainPage.Navigation;

                            try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                            catch { }

                            switch (Controller)
                            {
                                case "landing":
                                    // Replaces the whole main page with a landing page. The
                                    // _navigation local still points to the home stack and is not
                                    // used again after this.
                                    Application.Current.MainPage = new NavigationPage(new Views.Landing.LandingPage());
                                    break;
                                case "activities":
                                    switch (Action)
                                    {
                                        case "questionnaires":
                                            await _navigation.PushAsync(new QuestionnaireAll());
                                            _navigation.InsertPageBefore(new ActivityArticlesPage(), _navigation.NavigationStack.Last());
                                            break;
                                        case "games":
                                            await _navigation.PushAsync(new GamePage());
                                            _navigation.InsertPageBefore(new ActivityArticlesPage(), _navigation.NavigationStack.Last());
                                            break;
                                        default:
                                            await _navigation.PushAsync(new ActivityArticlesPage());
                                            break;
                                    }

                                    break;
                                case "wellness":
                                    await _navigation.PushAsync(new NewFeed());
                                    break;
                                case "promotions":
                                    await _navigation.PushAsync(new PromotionPage());
                                    break;
                                case "giftbox":
                                    await _navigation.PushAsync(new GiftBoxWebviewPage("giftbox"));
                                    break;
                                case "healthmarket":
                                    await _navigation.PushAsync(new GiftBoxWebviewPage("healthmarket"));
                                    break;
                                case "insurances":
                                    await _navigation.PushAsync(new NotHavePage(false));
                                    break;
                                case "carecard":
                                    // In this branch a missing member number ends the method at
                                    // once. The same check in the landing branch only leaves the
                                    // switch.
                                    if (!hasMemberNo) return;

                                    switch (Action)
                                    {
                                        case "benefit":
                                            await _navigation.PushAsync(new CareCardMainPage(1));
                                            break;
                                        case "eservice":
                                            await _navigation.PushAsync(new CareCardMainPage(2));
                                            break;
                                        case "policy":
                                            await _navigation.PushAsync(new CareCardMainPage(0));
                                            break;
                                        default:
                                            await _navigation.PushAsync(new CareCardMainPage(0));
                                            break;
                                    }

                                    break;
                                case "claims":
                                    if (!hasMemberNo) return;

                                    switch (Action)
                                    {
                                        case "claimsubmission":
                                            await _navigation.PushAsync(new OnlineClaimPage());
                                            _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                            break;
                                        case "benefitremaining":
                                            // This action opens the care card page with the
                                            // argument that "benefit" passes, with the claim page
                                            // inserted beneath it.
                                            await _navigation.PushAsync(new CareCardMainPage(1));
                                            _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                            break;
                                        case "claimenquiry":

                                            await _navigation.PushAsync(new ClaimStatusPage());
                                            _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                            break;
                                        default:
                                            await _navigation.PushAsync(new ClaimPage());
                                            break;
                                    }
                                    break;
                                case "hospitals":
                                    // Hosts such as hospitals, promotions and landing are handled
                                    // here even though they are missing from homeNav; this switch
                                    // does not check either array.
                                    await TraceGPS();
                                    break;
                                case "healthwearables":
                                    await _navigation.PushAsync(new HealthTrackEquipmentPage());
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "contactus":
                                    await _navigation.PushAsync(new ContactSolrarioPage());
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "notifications":
                                    await _navigation.PushAsync(new AlertPage());
                                    break;
                                case "profile":
                                    await _navigation.PushAsync(new Views.MyAccount.MyAccountPage("OthersPage"));
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "settings":
                                    await _navigation.PushAsync(new SettingsPage(null));
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "documents":
                                    await _navigation.PushAsync(new DownloadDocumentPage());
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "faqs":
                                    await _navigation.PushAsync(new FAQPage());
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "disclosure":
                                    if (isMember)
                                    {
                                        await _navigation.PushAsync(new Views.DisclosureInfoDepart.DisclosureInfoPage());
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    }
                                    break;
                                case "complaint":
                                    await _navigation.PushAsync(new ClaimOrSuggestionPage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "emailus":
                                    await _navigation.PushAsync(new SendMessagePage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "terms":
                                    await _navigation.PushAsync(new TermsAndConditionsViewPage("OthersPage"));
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "upgrade2customer":
                                    if (!isMember && !hasMemberNo)
                                    {
                                        await _navigation.PushAsync(new ChooseNationalityPage(null));
                                    }
                                    break;
                                case "telemed":
                                    await CheckAnyTelemedAppAvailable();
                                    break;

                                case "vas":
                                    // Returns without setting the deep-link flag. The
                                    // landing-branch version of this host sets it.
                                    if (!hasMemberNo) return;

                                    await _navigation.PushAsync(new VasMainPage());
                                    break;
                                case "mores":
                                    await _navigation.PushAsync(new OtherPage());
                                    break;
                                case "chat":
                                    await _navigation.PushAsync(new ChatPage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "companylocation":
                                    await _navigation.PushAsync(new CompanyLocationPage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case "point":
                                    await _navigation.PushAsync(new RewardPointsPage());
                                    break;
                                case "articles":
                                    await _navigation.PushAsync(new SubNewFeed("Article"));
                                    break;
                                case "videos":
                                    await _navigation.PushAsync(new SubNewFeed("Video"));
                                    break;
                                case "podcasts":
                                    await _navigation.PushAsync(new SubNewFeed("Podcast"));
                                    break;
                                case "whatisnew":
                                    await _navigation.PushAsync(new WhatsNewPage(), true);
                                    break;
                                default:
                                    break;
                            }
                        }

                        // Only drops the local reference. The main page built above is not
                        // affected.
                        if (_navigation != null)
                        {
                            _navigation = null;
                        }
                    }
                }


            }
            catch (Exception g)
            {
                // Any failure, for example a null stored setting reached through Equals, ends the
                // routing with the message written to the console. The app stays on whatever page
                // was shown when the failure happened.
                System.Console.WriteLine(g.Message);
            }

        }

        /// <summary>
        /// Routes a menu choice made inside the app. The body is queued on the main thread and the
        /// method does not await it, so the returned task completes at once, before any navigation
        /// happens. Callers cannot await the page change, and exceptions from the body are caught
        /// and logged there instead of reaching the caller.
        /// </summary>
        public static async Task DeelLinkInApp(MobileAppMenuTypes appMenuTypes)
        {
            // Page pushes and MainPage replacement are UI work. Queuing them here lets this method
            // be called from any thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Set when the user asked for the what's-new page in this call, so the cleanup
                    // below does not remove the page it has just opened.
                    var checkWhatsnews = false;
                    INavigation _navigation = Application.Current.MainPage.Navigation;
                    // Same root-page test as DeelLinkManager. Only "LandingPage" and
                    // "HomepageCustomerPage" are handled below, so a call made while the splash
                    // page is the root does nothing.
                    var navPageCount = _navigation.NavigationStack.First().GetType().Name;
                    bool isMember = Settings.GeneralPolicyStatus.Equals("True") ? true : false;
                    bool hasMemberNo = !string.IsNullOrWhiteSpace(Settings.GeneralMemberNo) ? true : false;

                    // Menus that work from the landing page without signing in. They are pushed
                    // onto the current landing stack and the stack is not rebuilt.
                    MobileAppMenuTypes[] landingMenus = { MobileAppMenuTypes.Article, MobileAppMenuTypes.Hospital, MobileAppMenuTypes.VirtualHealthcare,
                                                          MobileAppMenuTypes.Wellness, MobileAppMenuTypes.Videos, MobileAppMenuTypes.Podcasts, MobileAppMenuTypes.Whatsnews };
                    // Menus that need a signed-in user. Contains only tests membership, so
                    // repeated entries in this array do not change any result. Article, Hospital
                    // and the other entries shared with landingMenus take the landing route when
                    // the root is the landing page, because that array is tested first.
                    MobileAppMenuTypes[] homeMenus = { MobileAppMenuTypes.Home, MobileAppMenuTypes.Article, MobileAppMenuTypes.Giftbox, MobileAppMenuTypes.Game,
                                                       MobileAppMenuTypes.Questionnaire, MobileAppMenuTypes.Point, MobileAppMenuTypes.Hospital, MobileAppMenuTypes.RecommendedPlan,
                                                       MobileAppMenuTypes.VirtualHealthcare, MobileAppMenuTypes.MyProfile, MobileAppMenuTypes.DownloadDocument, MobileAppMenuTypes.FAQ,
                                                       MobileAppMenuTypes.ContactUs, MobileAppMenuTypes.Setting, MobileAppMenuTypes.TermsAndConditions, MobileAppMenuTypes.Wellness,
                                                       MobileAppMenuTypes.Videos, MobileAppMenuTypes.Podcasts, MobileAppMenuTypes.Whatsnews, MobileAppMenuTypes.Healthmarket,
                                                       MobileAppMenuTypes.Healthmarket, MobileAppMenuTypes.Healthwearables, MobileAppMenuTypes.More, MobileAppMenuTypes.Healthmarket,
                                                       MobileAppMenuTypes.Healthmarket, MobileAppMenuTypes.RegisterAsSolrarioCustomer, MobileAppMenuTypes.ContactUsChat,
                                                       MobileAppMenuTypes.ContactUsEmailUs, MobileAppMenuTypes.ContactUsOfficeAddress, MobileAppMenuTypes.ContactUsOfficeAddress,
                                                       MobileAppMenuTypes.ContactUsSuggestionComplaint, MobileAppMenuTypes.Disclosure, MobileAppMenuTypes.Notification };
                    // Menus that need both a user id and a member number. A stored user id with no
                    // member number gets the "NoMember" popup and no page.
                    MobileAppMenuTypes[] memberMenus = { MobileAppMenuTypes.Claim, MobileAppMenuTypes.CareCard, MobileAppMenuTypes.VAS,
                                                         MobileAppMenuTypes.Claimenquiry, MobileAppMenuTypes.Claimsubmission };

                    // From the landing page, the three menu groups are tested in order: landing,
                    // then home, then member. A menu in none of them does nothing.
                    if (navPageCount.Equals("LandingPage"))
                    {
                        if (landingMenus.Contains(appMenuTypes))
                        {
                            // Pushes onto the existing landing stack, so pages the user had
                            // already opened stay beneath the new one.
                            switch (appMenuTypes)
                            {
                                case MobileAppMenuTypes.Wellness:
                                    await _navigation.PushAsync(new NewFeed());
                                    break;
                                case MobileAppMenuTypes.Hospital:
                                    await TraceGPS();
                                    break;
                                case MobileAppMenuTypes.VirtualHealthcare:
                                    await CheckAnyTelemedAppAvailable();
                                    break;
                                case MobileAppMenuTypes.Article:
                                    await _navigation.PushAsync(new SubNewFeed("Article"));
                                    break;
                                case MobileAppMenuTypes.Videos:
                                    await _navigation.PushAsync(new SubNewFeed("Video"));
                                    break;
                                case MobileAppMenuTypes.Podcasts:
                                    await _navigation.PushAsync(new SubNewFeed("Podcast"));
                                    break;
                                case MobileAppMenuTypes.Whatsnews:
                                    // Recorded before the push so the WhatsNewPage check below
                                    // keeps the page that was just opened.
                                    checkWhatsnews = true;
                                    await _navigation.PushAsync(new WhatsNewPage(), true);
                                    break;
                            }

                            // If a what's-new detail page is in the stack, both what's-new pages
                            // are taken out. Any other page pushed above them stays on screen.
                            if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewDetailPage"))
                            {
                                _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewDetailPage"));
                                return;
                            }
                            // Any WhatsNewPage still left in the stack is removed here, unless
                            // this call has just opened it.
                            if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewPage") && !checkWhatsnews)
                            {
                                _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                return;
                            }
                        }
                        else if (homeMenus.Contains(appMenuTypes))
                        {
                            // A stored user id means the home stack is built and the target page
                            // opened. With no user id, the access popup below is shown instead.
                            if (!string.IsNullOrWhiteSpace(Settings.GeneralUserId))
                            {
                                // Replaces the landing stack with a fresh home stack. Pages opened
                                // under the landing flow are discarded.
                                Application.Current.MainPage = new NavigationPage(new Views.HomepageCustomer.HomepageCustomerPage());
                                _navigation = Application.Current.MainPage.Navigation;

                                try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                                catch { }

                                // Menus that match no case push nothing, and the user ends on the
                                // home page with the login page on top.
                                switch (appMenuTypes)
                                {
                                    case MobileAppMenuTypes.Wellness:
                                        await _navigation.PushAsync(new NewFeed());
                                        break;
                                    case MobileAppMenuTypes.Giftbox:
                                        await _navigation.PushAsync(new GiftBoxWebviewPage("giftbox"));
                                        break;
                                    case MobileAppMenuTypes.Game:
                                        await _navigation.PushAsync(new GamePage());
                                        break;
                                    case MobileAppMenuTypes.Questionnaire:
                                        await _navigation.PushAsync(new QuestionnaireAll());
                                        break;
                                    case MobileAppMenuTypes.Point:
                                        await _navigation.PushAsync(new RewardPointsPage());
                                        break;
                                    case MobileAppMenuTypes.Hospital:
                                        await TraceGPS();
                                        break;
                                    case MobileAppMenuTypes.RecommendedPlan:
                                        // Opens an in-app web view using a service address and a
                                        // title from the app resources.
                                        await _navigation.PushAsync(new WebviewShowPage(WebServiceDetails.InsurePlanUri, AppResource.LabelBuyInsuranceInApp));
                                        break;
                                    case MobileAppMenuTypes.VirtualHealthcare:
                                        await CheckAnyTelemedAppAvailable();
                                        break;
                                    case MobileAppMenuTypes.MyProfile:
                                        await _navigation.PushAsync(new Views.MyAccount.MyAccountPage("HomePage"));
                                        break;
                                    case MobileAppMenuTypes.DownloadDocument:
                                        await _navigation.PushAsync(new DownloadDocumentPage());
                                        break;
                                    case MobileAppMenuTypes.FAQ:
                                        await _navigation.PushAsync(new FAQPage());
                                        break;
                                    case MobileAppMenuTypes.ContactUs:
                                        await _navigation.PushAsync(new ContactSolrarioPage());
                                        break;
                                    case MobileAppMenuTypes.Setting:
                                        await _navigation.PushAsync(new SettingsPage(null));
                                        break;
                                    case MobileAppMenuTypes.TermsAndConditions:
                                        await _navigation.PushAsync(new TermsAndConditionsViewPage(null));
                                        break;
                                    case MobileAppMenuTypes.Article:
                                        await _navigation.PushAsync(new SubNewFeed("Article"));
                                        break;
                                    case MobileAppMenuTypes.Videos:
                                        await _navigation.PushAsync(new SubNewFeed("Video"));
                                        break;
                                    case MobileAppMenuTypes.Podcasts:
                                        await _navigation.PushAsync(new SubNewFeed("Podcast"));
                                        break;
                                    case MobileAppMenuTypes.Whatsnews:
                                        await _navigation.PushAsync(new WhatsNewPage(), true);
                                        break;
                                    case MobileAppMenuTypes.Healthmarket:
                                        await _navigation.PushAsync(new GiftBoxWebviewPage("healthmarket"));
                                        break;
                                    case MobileAppMenuTypes.Healthwearables:
                                        await _navigation.PushAsync(new HealthTrackEquipmentPage());
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case MobileAppMenuTypes.More:
                                        await _navigation.PushAsync(new OtherPage());
                                        break;
                                    case MobileAppMenuTypes.RegisterAsSolrarioCustomer:
                                        if (!isMember && !hasMemberNo)
                                        {
                                            // Sets the upgrade flag before opening the nationality
                                            // page, which the deep-link version of this route does
                                            // not do. It runs only for users with no policy and no
                                            // member number.
                                            Constants.UpgradeFlag = true;
                                            await _navigation.PushAsync(new ChooseNationalityPage(null));
                                        }
                                        break;
                                    case MobileAppMenuTypes.ContactUsChat:
                                        await _navigation.PushAsync(new ChatPage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case MobileAppMenuTypes.ContactUsEmailUs:
                                        await _navigation.PushAsync(new SendMessagePage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case MobileAppMenuTypes.ContactUsOfficeAddress:
                                        await _navigation.PushAsync(new CompanyLocationPage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case MobileAppMenuTypes.ContactUsSuggestionComplaint:
                                        await _navigation.PushAsync(new ClaimOrSuggestionPage());
                                        _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case MobileAppMenuTypes.Disclosure:
                                        if (isMember)
                                        {
                                            await _navigation.PushAsync(new Views.DisclosureInfoDepart.DisclosureInfoPage());
                                            _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                        }
                                        break;
                                    case MobileAppMenuTypes.Notification:
                                        await _navigation.PushAsync(new AlertPage());
                                        break;
                                    // Pushes nothing. The user ends on the fresh home page with
                                    // the login page pushed above it.
                                    case MobileAppMenuTypes.Home:
                                        break;
                                }

                                // The stack was rebuilt in this call, so a what's-new page found
                                // here was pushed by the Whatsnews case above. Unlike the
                                // landing-root cleanup, this check has no checkWhatsnews guard, so
                                // a WhatsNewPage found here is removed.
                                if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewDetailPage"))
                                {
                                    _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                    _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewDetailPage"));
                                }
                                else if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewPage"))
                                {
                                    _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                }

                                // The main page is read again so the login page goes onto the new
                                // home stack. The method then returns, so the code after the
                                // member block does not run.
                                _navigation = Application.Current.MainPage.Navigation;
                                await _navigation.PushAsync(new LoginPage(true));
                                return;
                            }

                            // Reached when no user id is stored. The popup opens over the landing
                            // stack, which is left as it is.
                            AccessAlertPopup popup = new AccessAlertPopup(null);
                            await _navigation.PushPopupAsync(popup);
                            return;
                        }
                        else if (memberMenus.Contains(appMenuTypes))
                        {
                            // Same signed-in test as the home-menu block. Only if it passes is the
                            // member number checked.
                            if (!string.IsNullOrWhiteSpace(Settings.GeneralUserId))
                            {
                                if (hasMemberNo)
                                {
                                    // Rebuilds the stack as in the home-menu block. The target
                                    // page, the what's-new cleanup and the login page then follow
                                    // in the same order.
                                    Application.Current.MainPage = new NavigationPage(new Views.HomepageCustomer.HomepageCustomerPage());
                                    _navigation = Application.Current.MainPage.Navigation;

                                    try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                                    catch { }

                                    switch (appMenuTypes)
                                    {
                                        case MobileAppMenuTypes.Claim:
                                            await _navigation.PushAsync(new ClaimPage());
                                            break;
                                        case MobileAppMenuTypes.Claimenquiry:
                                            await _navigation.PushAsync(new ClaimStatusPage());
                                            _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                            break;
                                        case MobileAppMenuTypes.Claimsubmission:
                                            await _navigation.PushAsync(new OnlineClaimPage());
                                            _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                            break;
                                        case MobileAppMenuTypes.CareCard:
                                            // The care card page opens with the argument 0 here,
                                            // the same value the deep-link "policy" action uses.
                                            await _navigation.PushAsync(new CareCardMainPage(0));
                                            break;
                                        case MobileAppMenuTypes.VAS:
                                            await _navigation.PushAsync(new VasMainPage());
                                            break;
                                    }

                                    if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewDetailPage"))
                                    {
                                        _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                        _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewDetailPage"));
                                    }
                                    else if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewPage"))
                                    {
                                        _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                    }

                                    _navigation = Application.Current.MainPage.Navigation;
                                    await _navigation.PushAsync(new LoginPage(true));
                                    return;
                                }

                                // A signed-in user with no member number gets a popup built with
                                // "NoMember" instead of a page, and the landing stack is
                                // unchanged.
                                AccessAlertPopup noMemberPopup = new AccessAlertPopup("NoMember");
                                await _navigation.PushPopupAsync(noMemberPopup);
                                return;
                            }

                            // With no user id, this is the same popup as for home menus, built
                            // with a null argument.
                            AccessAlertPopup popup = new AccessAlertPopup(null);
                            await _navigation.PushPopupAsync(popup);
                            return;
                        }
                    }
                    else if (navPageCount.Equals("HomepageCustomerPage") && !string.IsNullOrEmpty(Settings.GeneralUserId))
                    {
                        // From the home page the current stack is kept and the target page is
                        // pushed on top; the main page is not replaced and no login page is
                        // pushed.
                        if (homeMenus.Contains(appMenuTypes))
                        {
                            // Closes any popup over the home page first, so the new page is not
                            // hidden behind it. A failure is swallowed.
                            try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                            catch { }

                            switch (appMenuTypes)
                            {
                                case MobileAppMenuTypes.Home:
                                    // Home pops one page without animation instead of rebuilding
                                    // the stack, so the user goes back one level toward the home
                                    // page.
                                    await _navigation.PopAsync(false);
                                    break;
                                case MobileAppMenuTypes.Wellness:
                                    await _navigation.PushAsync(new NewFeed());
                                    break;
                                case MobileAppMenuTypes.Giftbox:
                                    await _navigation.PushAsync(new GiftBoxWebviewPage("giftbox"));
                                    break;
                                case MobileAppMenuTypes.Game:
                                    await _navigation.PushAsync(new GamePage());
                                    break;
                                case MobileAppMenuTypes.Questionnaire:
                                    await _navigation.PushAsync(new QuestionnaireAll());
                                    break;
                                case MobileAppMenuTypes.Point:
                                    await _navigation.PushAsync(new RewardPointsPage());
                                    break;
                                case MobileAppMenuTypes.Hospital:
                                    await TraceGPS();
                                    break;
                                case MobileAppMenuTypes.RecommendedPlan:
                                    await _navigation.PushAsync(new WebviewShowPage(WebServiceDetails.InsurePlanUri, AppResource.LabelBuyInsuranceInApp));
                                    break;
                                case MobileAppMenuTypes.VirtualHealthcare:
                                    await CheckAnyTelemedAppAvailable();
                                    break;
                                case MobileAppMenuTypes.MyProfile:
                                    // The "HomePage" string is passed here; the deep-link version
                                    // of this route passes "OthersPage" to the same page.
                                    await _navigation.PushAsync(new Views.MyAccount.MyAccountPage("HomePage"));
                                    break;
                                case MobileAppMenuTypes.DownloadDocument:
                                    await _navigation.PushAsync(new DownloadDocumentPage());
                                    break;
                                case MobileAppMenuTypes.FAQ:
                                    await _navigation.PushAsync(new FAQPage());
                                    break;
                                case MobileAppMenuTypes.ContactUs:
                                    await _navigation.PushAsync(new ContactSolrarioPage());
                                    break;
                                case MobileAppMenuTypes.Setting:
                                    await _navigation.PushAsync(new SettingsPage(null));
                                    break;
                                case MobileAppMenuTypes.TermsAndConditions:
                                    await _navigation.PushAsync(new TermsAndConditionsViewPage(null));
                                    break;
                                case MobileAppMenuTypes.Article:
                                    await _navigation.PushAsync(new SubNewFeed("Article"));
                                    break;
                                case MobileAppMenuTypes.Videos:
                                    await _navigation.PushAsync(new SubNewFeed("Video"));
                                    break;
                                case MobileAppMenuTypes.Podcasts:
                                    await _navigation.PushAsync(new SubNewFeed("Podcast"));
                                    break;
                                case MobileAppMenuTypes.Whatsnews:
                                    // Recorded so the cleanup below keeps the what's-new page
                                    // opened by this call, as in the landing-root branch.
                                    checkWhatsnews = true;
                                    await _navigation.PushAsync(new WhatsNewPage(), true);
                                    break;
                                case MobileAppMenuTypes.Healthmarket:
                                    await _navigation.PushAsync(new GiftBoxWebviewPage("healthmarket"));
                                    break;
                                case MobileAppMenuTypes.Healthwearables:
                                    await _navigation.PushAsync(new HealthTrackEquipmentPage());
                                    _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    break;
                                case MobileAppMenuTypes.More:
                                    await _navigation.PushAsync(new OtherPage());
                                    break;
                                case MobileAppMenuTypes.RegisterAsSolrarioCustomer:
                                    if (!isMember && !hasMemberNo)
                                    {
                                        Constants.UpgradeFlag = true;
                                        await _navigation.PushAsync(new ChooseNationalityPage(null));
                                    }
                                    break;
                                case MobileAppMenuTypes.ContactUsChat:
                                    await _navigation.PushAsync(new ChatPage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case MobileAppMenuTypes.ContactUsEmailUs:
                                    await _navigation.PushAsync(new SendMessagePage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case MobileAppMenuTypes.ContactUsOfficeAddress:
                                    await _navigation.PushAsync(new CompanyLocationPage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case MobileAppMenuTypes.ContactUsSuggestionComplaint:
                                    await _navigation.PushAsync(new ClaimOrSuggestionPage());
                                    _navigation.InsertPageBefore(new ContactSolrarioPage(), _navigation.NavigationStack.Last());
                                    break;
                                case MobileAppMenuTypes.Disclosure:
                                    if (isMember)
                                    {
                                        await _navigation.PushAsync(new Views.DisclosureInfoDepart.DisclosureInfoPage());
                                        _navigation.InsertPageBefore(new OtherPage(), _navigation.NavigationStack.Last());
                                    }
                                    break;
                                case MobileAppMenuTypes.Notification:
                                    await _navigation.PushAsync(new AlertPage());
                                    break;
                            }

                            // Pages pushed earlier stay in the stack here, so an older what's-new
                            // page or detail page may still be present. It is removed after the
                            // new target page is pushed.
                            if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewDetailPage"))
                            {
                                _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewDetailPage"));
                                return;
                            }
                            else if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewPage") && !checkWhatsnews)
                            {
                                _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                return;
                            }
                        }
                        else if (memberMenus.Contains(appMenuTypes))
                        {
                            // From the home page, a missing member number shows the "NoMember"
                            // popup. With a member number the target is pushed on the current
                            // stack.
                            if (hasMemberNo)
                            {
                                try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false); }
                                catch { }

                                switch (appMenuTypes)
                                {
                                    case MobileAppMenuTypes.Claim:
                                        await _navigation.PushAsync(new ClaimPage());
                                        break;
                                    case MobileAppMenuTypes.Claimenquiry:
                                        await _navigation.PushAsync(new ClaimStatusPage());
                                        _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case MobileAppMenuTypes.Claimsubmission:
                                        await _navigation.PushAsync(new OnlineClaimPage());
                                        _navigation.InsertPageBefore(new ClaimPage(), _navigation.NavigationStack.Last());
                                        break;
                                    case MobileAppMenuTypes.CareCard:
                                        await _navigation.PushAsync(new CareCardMainPage(0));
                                        break;
                                    case MobileAppMenuTypes.VAS:
                                        await _navigation.PushAsync(new VasMainPage());
                                        break;
                                }

                                // Same cleanup as in the home-menu branch, run after the member
                                // page has been pushed.
                                if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewDetailPage"))
                                {
                                    _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                    _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewDetailPage"));
                                    return;
                                }
                                else if (_navigation.NavigationStack.Any(o => o.GetType().Name == "WhatsNewPage"))
                                {
                                    _navigation.RemovePage(_navigation.NavigationStack.FirstOrDefault(o => o.GetType().Name == "WhatsNewPage"));
                                    return;
                                }
                            }
                            else
                            {
                                // The current stack is left unchanged and the popup is shown over
                                // it.
                                AccessAlertPopup noMemberPopup = new AccessAlertPopup("NoMember");
                                await _navigation.PushPopupAsync(noMemberPopup);
                            }
                        }
                    }
                }
                catch (Exception g)
                {
                    // Exceptions inside the queued lambda are caught here because nothing awaits
                    // the lambda's task. Without this catch they would be lost, or would surface
                    // on the UI thread.
                    System.Console.WriteLine(g.Message);
                }
            });
        }

        /// <summary>
        /// Opens hospital search only when the stored location preference is not "false" and the
        /// platform service reports that the app is authorized. Otherwise it shows a popup, or does
        /// nothing for a status the code does not list. The Android branch and the other-platform
        /// branch perform the same steps.
        /// </summary>
        public static async Task TraceGPS()
        {
            // Read once when the method starts. The popups below use the current main page again,
            // while the hospital page is pushed through this handle.
            INavigation _navigation = Application.Current.MainPage.Navigation;
            if (Device.OS == TargetPlatform.Android)
            {
                // The preference is compared as a string, so only the exact value "false" blocks
                // the lookup. An unset or differently cased value goes on to the location check.
                if (Settings.GeneralIsLocation == "false")
                {
                    LocationNoPopup popup = new LocationNoPopup();
                    await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
                }
                else
                {
                    // Asks the platform service from the dependency container for a status string.
                    // The three values compared below are the only ones acted on.
                    string locationStatus = Xamarin.Forms.DependencyService.Get<ILocationTrack>(DependencyFetchTarget.GlobalInstance).LocationServicesEnabled();
                    if (locationStatus == "AppAuthorized")
                    {
                        // A successful check stores "true" as the allow-location setting before
                        // the search page opens, so later code reading that setting sees the
                        // granted state.
                        Settings.GeneralAllowLocation = "true";
                        await _navigation.PushAsync(new SearchHospitalPage());
                    }
                    else if (locationStatus == "ServiceDisabled" || locationStatus == "AppDenied")
                    {
                        // Both the disabled-service status and the denied status go to the same
                        // popup, which gets the status string so it can tell the two apart.
                        LocationServicePopup popup = new LocationServicePopup(locationStatus);
                        await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
                    }
                }
            }
            else
            {
                // Same sequence as the Android branch: stored preference first, then device
                // status.
                if (Settings.GeneralIsLocation == "false")
                {
                    LocationNoPopup popup = new LocationNoPopup();
                    await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
                }
                else
                {
                    // Same status query and handling as the Android branch.
                    string locationStatus = Xamarin.Forms.DependencyService.Get<ILocationTrack>(DependencyFetchTarget.GlobalInstance).LocationServicesEnabled();
                    if (locationStatus == "AppAuthorized")
                    {
                        Settings.GeneralAllowLocation = "true";
                        await _navigation.PushAsync(new SearchHospitalPage());
                    }
                    else if (locationStatus == "ServiceDisabled" || locationStatus == "AppDenied")
                    {
                        LocationServicePopup popup = new LocationServicePopup(locationStatus);
                        await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
                    }
                }
            }
        }

        /// <summary>
        /// Checks online whether any telemedicine app is available, then on the main thread shows a
        /// "none available" popup or opens either the telemedicine services page or the first terms
        /// page. With no connection it does nothing. Errors are swallowed, and the failure callback
        /// given to the API is empty, so a failed call shows nothing.
        /// </summary>
        public static async Task CheckAnyTelemedAppAvailable()
        {
            try
            {
                // An offline device skips everything. No popup or page tells the user why nothing
                // opened.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The API call runs on a thread-pool thread. ConfigureAwait(false) means this
                    // method does not return to the caller's context after the await, so UI work
                    // in the callback is queued through Device.BeginInvokeOnMainThread.
                    await Task.Run(async () =>
                    {
                        if (businessCode != null)
                        {
                            // The first action receives the result. The second action is the error
                            // callback and ignores its argument.
                            await businessCode.CheckAnyVirtualAppAvailableApi(new Action<object>(res =>
                            {
                                try
                                {
                                    // A result of another type becomes null through the as cast
                                    // and is treated the same as a count of zero below.
                                    var obj = res as TelemedAppsCheckAnyResponse;
                                    // Pushing pages must happen on the UI thread. This callback
                                    // may run on a background thread because of the Task.Run
                                    // above.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // A null result or a zero content count shows the "none
                                        // available" popup. A content value of 1 or more goes on
                                        // to the terms and consent checks.
                                        if (obj == null || obj.content == 0)
                                        {
                                            var page = new NoTelemedAppAvailablePopup();
                                            await Application.Current.MainPage.Navigation.PushPopupAsync(page);
                                        }
                                        else
                                        {
                                            // With terms already accepted, the setting is not
                                            // written again. The route only picks between the
                                            // services page and the first terms page.
                                            if (Settings.TelemedTermsAccepted == "Accepted")
                                            {
                                                // Policy members go straight to the consent check.
                                                // Non-members are first tested against the stored
                                                // nationality.
                                                if (Settings.GeneralPolicyStatus.Equals("True"))
                                                {
                                                    // A stored consent opens the services page. Without
                                                    // it, the current consent version decides:
                                                    // "Telemed_1" opens services, and anything else
                                                    // shows the terms page again.
                                                    if (await GetConsentAsync())
                                                    {
                                                        await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                    }
                                                    else
                                                    {
                                                        // Worked example: terms accepted, member, no consent
                                                        // record returned, current version "Telemed_1". The
                                                        // services page opens. With any other version the
                                                        // first terms page opens.
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Upper-cases the stored nationality and compares it
                                                    // with five fixed strings. A match leads to the same
                                                    // consent check that members get.
                                                    if (Settings.GeneralNationality.ToUpper().Equals("THAI") ||
                                                    Settings.GeneralNationality.ToUpper().Equals("TH") ||
                                                    Settings.GeneralNationality.ToUpper().Equals("THA") ||
                                                    Settings.GeneralNationality.ToUpper().Equals("NATION-00202") ||
                                                    Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
                                                    {
                                                        if (await GetConsentAsync())
                                                        {
                                                            await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                            {
                                                                await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                            }
                                                            else
                                                            {
                                                                await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Non-members with another nationality skip the
                                                        // consent call, and only the stored consent version
                                                        // is tested.
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Terms not yet accepted: a stored user id follows
                                                // the same tree as above, but writes "Accepted" to
                                                // the terms setting on each path that opens the
                                                // services page.
                                                if (!String.IsNullOrEmpty(Settings.GeneralUserId))
                                                {
                                                    if (Settings.GeneralPolicyStatus.Equals("True"))
                                                    {
                                                        if (await GetConsentAsync())
                                                        {
                                                            // Stores acceptance before the push, so the next
                                                            // call takes the accepted branch and skips these
                                                            // writes.
                                                            Settings.TelemedTermsAccepted = "Accepted";
                                                            await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                            {
                                                                Settings.TelemedTermsAccepted = "Accepted";
                                                                await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                            }
                                                            else
                                                            {
                                                                await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Same five-value nationality test as in the
                                                        // accepted branch.
                                                        if (Settings.GeneralNationality.ToUpper().Equals("THAI") ||
                                                           Settings.GeneralNationality.ToUpper().Equals("TH") ||
                                                           Settings.GeneralNationality.ToUpper().Equals("THA") ||
                                                           Settings.GeneralNationality.ToUpper().Equals("NATION-00202") ||
                                                           Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
                                                        {
                                                            if (await GetConsentAsync())
                                                            {
                                                                Settings.TelemedTermsAccepted = "Accepted";
                                                                await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                            }
                                                            else
                                                            {
                                                                if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                                {
                                                                    Settings.TelemedTermsAccepted = "Accepted";
                                                                    await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                                }
                                                                else
                                                                {
                                                                    await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With terms not accepted and a nationality that
                                                            // does not match, the consent version alone decides,
                                                            // and reaching the services page records acceptance.
                                                            if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                            {
                                                                Settings.TelemedTermsAccepted = "Accepted";
                                                                await Application.Current.MainPage.Navigation.PushAsync(new Views.Telemed.Services());
                                                            }
                                                            else
                                                            {
                                                                await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Users without a stored user id get the first terms
                                                    // page whatever this setting holds, because both
                                                    // branches push the same page.
                                                    if (Settings.TelemedTermsAccepted == "AcceptedWithNoRegister")
                                                    {
                                                        await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                    }
                                                    else
                                                    {
                                                        await Application.Current.MainPage.Navigation.PushAsync(new TermsConditionPageOne());
                                                    }
                                                }

                                            }
                                        }
                                    });
                                }
                                catch (Exception e) { }
                            }), new Action<object>(objj => { }));
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Returns true only when the device is online, the business service exists, and the
        /// consent API's success callback gets a non-empty collection of consent records for
        /// "Telemed_1". An offline device, an empty or wrongly typed result, or any exception gives
        /// false.
        /// </summary>
        public static async Task<bool> GetConsentAsync()
        {
            // Defaults to false. The value returned is whatever the success callback has written
            // to this local by the time the awaited call returns.
            var ConsentTelemedFlag = false;
            try
            {
                // An offline device returns false with no call made. The telemedicine flow then
                // falls back to the stored consent version check.
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (businessCode != null)
                        {
                            // The consent type is fixed to "Telemed_1". The error callback ignores
                            // its argument, so a failed request leaves the flag false.
                            await businessCode.GetConsentApi("Telemed_1", new Action<object>(res =>
                            {
                                try
                                {
                                    var response = res as ObservableCollection<ConsentDataResponseModel>;
                                    // The flag is written directly in the callback, so it is set
                                    // by the time the awaited call finishes.
                                    if (response != null && response.Any())
                                    {
                                        ConsentTelemedFlag = true;
                                    }
                                }
                                catch (Exception e) { }
                            }), new Action<object>(objj => { }));
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            { }
            // Callers treat false as "no consent on record", not as an error, so the two cases
            // cannot be told apart here.
            return ConsentTelemedFlag;
        }
    }
}
