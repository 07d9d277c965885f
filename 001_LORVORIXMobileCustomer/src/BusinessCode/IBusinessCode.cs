/*
 * Declares the app's server calls as one contract. Each call takes an optional request model or
 * string arguments, plus a success and a failed callback of type Action<object>. It returns a
 * Task: with a response model or collection for most calls, or a bare Task for the telemed and
 * game-app calls. Many calls come in pairs, one of which also takes a
 * System.Threading.CancellationToken. Parameter order varies: most calls put the request first,
 * but several put their string or token arguments after the callbacks.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Enums;
using LORVORIX.MobileCustomer.Models;
using Plugin.Media.Abstractions;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    /// <summary>
    /// The contract does not fix which value each callback receives, since both are typed object,
    /// so handlers must test or cast what they get. A caller can use the callbacks, the awaited
    /// result, or both.
    /// </summary>
    public interface IBusinessCode
    {
        /// <summary>
        /// Request and response use separate model types here, as with most calls that take a
        /// request.
        /// </summary>
        Task<RegisterResponseModel> RegisterApi(RegisterRequestModel request, Action<object> success, Action<object> failed);
        Task<HealthWearableResponseModel> HealthWearableApi(HealthWearableRequestModel request, Action<object> success, Action<object> failed);
        Task<SendMessageResponsetModel> SendMessageApi(SendMessageRequestModel request, Action<object> success, Action<object> failed);
        Task<ClaimSuggestionResponsetModel> ClaimSuggestionApi(ClaimSuggestionRequestModel request, Action<object> success, Action<object> failed);
        /// <summary>
        /// Takes no request, so the call can only depend on state the implementation already holds.
        /// </summary>
        Task<PromotionCollectionModel> GetPromotionApi(Action<object> success, Action<object> failed);
        Task<SettingModel> SettingApi(Action<object> success, Action<object> failed);
        Task<ChangeSettingResponseModel> ChangeSettingApi(ChangeSettingRequestModel request, Action<object> success, Action<object> failed);
        Task<GetNewsModel> GetNewsApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<FaqModel>> GetFaqApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// Overload picked by argument count: two callbacks select this form, and adding a token
        /// selects the next one.
        /// </summary>
        Task<UserInfoResponseModel> GetUserInfoApi(Action<object> success, Action<object> failed);
        Task<UserInfoResponseModel> GetUserInfoApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// The two member numbers come before the callbacks. It returns the same
        /// UserInfoResponseModel as GetUserInfoApi, so one model type serves both lookups.
        /// </summary>
        Task<UserInfoResponseModel> GetRelateInfoApi(string mainMemberNo, string memberNo, Action<object> success, Action<object> failed);
        Task<ResponseOtpModel> RequestOtpApi(RequestOtpModel request, Action<object> success, Action<object> failed);
        Task<VerifyOtpResponseModel> VerifyOtpApi(VerifyOtpRequestModel request, Action<object> success, Action<object> failed);
        Task<ObservableCollection<NotificationModel>> NotificationNewApi(Action<object> success, Action<object> failed);
        Task<NotificationCountModel> GetNotificationCountApi(Action<object> success, Action<object> failed);
        Task<NotificationCountModel> GetNotificationCountApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// The same RegisterDeviceModel type is both the request and the result.
        /// </summary>
        Task<RegisterDeviceModel> RegisDeviceApi(RegisterDeviceModel request, Action<object> success, Action<object> failed);
        /// <summary>
        /// Batch form: a collection of update requests goes in and a collection of
        /// NotificationModel comes back, the same element type NotificationNewApi returns.
        /// </summary>
        Task<ObservableCollection<NotificationModel>> NotificationUpdateListApi(ObservableCollection<NotificationUpdateRequestModel> request, Action<object> success, Action<object> failed);
        /// <summary>
        /// Unlike most calls, the strings follow the callbacks, and searchLimit is passed as a
        /// string rather than a number.
        /// </summary>
        Task<ClaimStatusModel> ClaimStatusApi(Action<object> success, Action<object> failed, string memberNo, string PolicyNo, string searchLimit);
        Task<ClaimPendingAttachmentResponseModel> ClaimPendingAttachmentApi(ClaimPendingAttachmentRequestModel request, Action<object> success, Action<object> failed);
        /// <summary>
        /// Returns ClaimStatusResponseModel, a different type from the ClaimStatusModel of
        /// ClaimStatusApi, so the two results are not interchangeable.
        /// </summary>
        Task<ClaimStatusResponseModel> ClaimEquiryApi(ClaimEnquiryRequestModel request, Action<object> success, Action<object> failed);
        Task<ClaimStatusResponseModel> ClaimEquiryApi(ClaimEnquiryRequestModel request, Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<GetOrganizationModel> GetOrganizationApi(Action<object> success, Action<object> failed);
        Task<GetOrganizationModel> GetOrganizationApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Exists only in a token-taking form with the same parameter list as the token overload of
        /// GetOrganizationApi, so callers tell the two apart by name alone.
        /// </summary>
        Task<GetOrganizationModel> GetOrganizationApiFix(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// The province filter follows the callbacks; the token overload appends the token after
        /// it.
        /// </summary>
        Task<GetAllOrganizationModel> GetAllOrganizationApi(Action<object> success, Action<object> failed, string province);
        Task<GetAllOrganizationModel> GetAllOrganizationApi(Action<object> success, Action<object> failed, string province, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Same province argument as GetAllOrganizationApi, but it returns its own model type and
        /// has no token form.
        /// </summary>
        Task<GetAllProvinceHospitalModel> GetAllProvinceHospitalApi(Action<object> success, Action<object> failed, string province);
        Task<GetProvinceModel> GetProvinceApi(Action<object> success, Action<object> failed);
        Task<GetProvinceModel> GetProvinceApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<ObservableCollection<DocumentModel>> GetDocumentApi(Action<object> success, Action<object> failed);
        Task<EServiceResponseModel> GetEServicesApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<GuideBookModel>> GetGuideBookApi(GuideBookRequestModel request, Action<object> success, Action<object> failed);
        /// <summary>
        /// Returns the wrapper response model, whereas GetBannerImageApi returns the banner
        /// collection directly.
        /// </summary>
        Task<BannerImageResponseModel> GetBannerImageResponseApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<BannerModel>> GetBannerImageApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<BannerModel>> GetBannerImageApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// ClaimApi and ClaimSubmissionApi take the same ClaimRequestModel but return different
        /// types, so one request object can feed either call.
        /// </summary>
        Task<ClaimResponseModel> ClaimApi(ClaimRequestModel request, Action<object> success, Action<object> failed);
        Task<ClaimContent> ClaimSubmissionApi(ClaimRequestModel request, Action<object> success, Action<object> failed);
        Task<ObservableCollection<BankNameModel>> GetBankNameApi(Action<object> success, Action<object> failed);
        Task<BankAccountContent> SendBankAccountApi(BankAccountRequestModel request, Action<object> success, Action<object> failed);
        Task<TaxModel> GetTaxApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// The request is TaxContent but the result is the full TaxModel, matching what GetTaxApi
        /// returns.
        /// </summary>
        Task<TaxModel> PostTaxApi(TaxContent request, Action<object> success, Action<object> failed);
        Task<PersonalUpdateResponseModel> PersonalUpdateRequestApi(PersonalUpdateRequestModel request, Action<object> success, Action<object> failed);
        Task<PolicyCardAllResponseModel> GetPolicyCardAll(Action<object> success, Action<object> failed);
        /// <summary>
        /// The request parameter is itself a GiftBoxResponseModel, so the same type goes in and
        /// comes out.
        /// </summary>
        Task<GiftBoxResponseModel> GetGiftBoxApi(GiftBoxResponseModel req, Action<object> success, Action<object> failed);
        Task<GiftBoxResponseModel> GetGiftBoxApi(GiftBoxResponseModel req, Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<PolicyVerifyResponseModel> MemberVerifyApi(PolicyVerifyRequestModel request, Action<object> success, Action<object> failed);
        Task<PolicyVerifyResponseModel> MemberVerifyApi(PolicyVerifyRequestModel request, Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// As with the gift box call, the request and the result share PassCodeResponseModel.
        /// </summary>
        Task<PassCodeResponseModel> PassCodeApi(PassCodeResponseModel requset, Action<object> success, Action<object> failed);
        Task<AppVersionResponseModel> GetAppVersionApi(Action<object> success, Action<object> failed);
        Task<AppVersionResponseModel> GetAppVersionApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<SurveyGroupModel> GetSingleSurveyGroupApi(Action<object> success, Action<object> failed);
        Task<SurveyGroupModel> GetSingleSurveyGroupApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<ObservableCollection<SurveyGroupModel>> GetAllSurveyGroupApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// Returns the request model type rather than a separate response type.
        /// </summary>
        Task<SurveyGroupAnswerRequestModel> PostSurveyGroupAnswerApi(SurveyGroupAnswerRequestModel requset, Action<object> success, Action<object> failed);
        Task<PointLoyaltyModel> GetLoyaltyPointApi(Action<object> success, Action<object> failed);
        Task<PointLoyaltyModel> GetLoyaltyPointApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// The four point calls take no arguments; the All and plain variants differ only by name
        /// and endpoint, not by signature.
        /// </summary>
        Task<ObservableCollection<PointModel>> GetPointEarnAllApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<PointModel>> GetPointBurnAllApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<PointModel>> GetPointEarnApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<PointModel>> GetPointBurnApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<SayHiModel>> GetSayHiApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<SayHiModel>> GetSayHiApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<NewFeedModel> GetNewFeedApi(Action<object> success, Action<object> failed);
        Task<ArticlesResponse> GetNewFeedArticlesApi(Action<object> success, Action<object> failed);
        Task<VideosResponse> GetNewFeedVideosApi(Action<object> success, Action<object> failed);
        Task<PodcastsResponse> GetNewFeedPodcastsApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// The ID string comes before the callbacks in each by-ID and add-view call.
        /// </summary>
        Task<AnArticleResponse> GetNewFeedArticleByIDApi(string ID, Action<object> success, Action<object> failed);
        Task<AMediaResponse> GetNewFeedVideoByIDApi(string ID, Action<object> success, Action<object> failed);
        Task<AMediaResponse> GetNewFeedPodcastByIDApi(string ID, Action<object> success, Action<object> failed);
        /// <summary>
        /// The add-view calls all return AMediaResponse, including this article one, while the
        /// article fetch returns AnArticleResponse.
        /// </summary>
        Task<AMediaResponse> NewFeedAddViewArticleByIDApi(string ID, Action<object> success, Action<object> failed);
        Task<AMediaResponse> NewFeedAddViewVideoByIDApi(string ID, Action<object> success, Action<object> failed);
        Task<AMediaResponse> NewFeedAddViewPodcastByIDApi(string ID, Action<object> success, Action<object> failed);
        Task<ObservableCollection<WellnessModel>> GetWellnessApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// Here the id follows the callbacks, the reverse of the news-feed by-ID calls.
        /// </summary>
        Task<WellnessSubModel> GetWellnessByIdApi(Action<object> success, Action<object> failed, string id);
        Task<NewsPopupModel> GetNewsPopupApi(Action<object> success, Action<object> failed);
        Task<NewsPopupModel> GetNewsPopupApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<ObservableCollection<GameModel>> GetGameApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// typName follows the callbacks; the returned UrlConfigModel is chosen by this name.
        /// </summary>
        Task<UrlConfigModel> GetUrlConfig(Action<object> success, Action<object> failed, string typName);
        /// <summary>
        /// Bare Task: the awaited result carries no data, so any outcome reaches the caller only
        /// through the callbacks or through state the implementation sets.
        /// </summary>
        Task GetTelemedApi(Action<object> success, Action<object> failed);
        Task GetTelemedVirtualAppApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// Also a bare Task, despite taking a TelemedAcceptTermsReq request.
        /// </summary>
        Task AcceptTelemedTermsApi(TelemedAcceptTermsReq reqData, Action<object> success, Action<object> failed);
        Task CheckAnyTelemedAppAvailableApi(Action<object> success, Action<object> failed);
        Task CheckAnyVirtualAppAvailableApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// Same AdvertiseModel type in both directions.
        /// </summary>
        Task<AdvertiseModel> SendAdvertiseIdApi(AdvertiseModel request, Action<object> success, Action<object> failed);
        Task<AdvertiseModel> SendAdvertiseIdApi(AdvertiseModel request, Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<BenefitAndCardResponseModel> GetBenefitAndCardApi(Action<object> success, Action<object> failed);
        Task<BenefitAndCardResponseModel> GetBenefitAndCardApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Takes an InsuredTypes value before the callbacks; that enum also has All = 999 besides
        /// the single relation values 1 to 7.
        /// </summary>
        Task<ObservableCollection<MemberInquiryForClaimResponseModel>> GetMemberInquiryForClaimApi(InsuredTypes insuredType, Action<object> success, Action<object> failed);
        /// <summary>
        /// The three member-inquiry calls share MemberInquiryModelRequest, but each returns a
        /// different shape: a member list, a benefit list, or the combined benefit and card model.
        /// </summary>
        Task<ObservableCollection<MemberInquiryDataInfoResponseModel>> MemberListInquiryByPolicyApi(MemberInquiryModelRequest request, Action<object> success, Action<object> failed);
        Task<ObservableCollection<BenefitResponseModel>> MemberBenefit(MemberInquiryModelRequest request, Action<object> success, Action<object> failed);
        Task<BenefitAndCardResponseModel> MemberInquiryBenefitAndCardApi(MemberInquiryModelRequest request, Action<object> success, Action<object> failed);
        Task<ObservableCollection<VasReponseModel>> GetVasApi(Action<object> success, Action<object> failed);
        Task<ObservableCollection<VasReponseModel>> GetVasApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken);
        Task<ConsentResponseModel> SaveConsentApi(ConsentRequestModel request, Action<object> success, Action<object> failed);
        /// <summary>
        /// The consent version string comes first and selects which consent entries are returned as
        /// a collection.
        /// </summary>
        Task<ObservableCollection<ConsentDataResponseModel>> GetConsentApi(string version, Action<object> success, Action<object> failed);
        Task<WhatsNewCollectionModel> GetWhatsNewApi(Action<object> success, Action<object> failed);
        /// <summary>
        /// These game-app calls are bare Tasks, so results come only through the callbacks.
        /// </summary>
        Task GetGameAppApi(Action<object> success, Action<object> failed);
        Task PrepareGameAppUserApi(GameAppUserPrepareRequest request, Action<object> success, Action<object> failed);
        /// <summary>
        /// Shares GameAppUserPrepareRequest with PrepareGameAppUserApi, so one request object can
        /// serve both calls.
        /// </summary>
        Task SaveUserStepNCalApi(GameAppUserPrepareRequest request, Action<object> success, Action<object> failed);
    }
}
