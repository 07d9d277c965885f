/*
 * Response to a pending-claim attachment upload: a transaction id, a response code and message,
 * and ResponseDataModel with the batch and case numbers and the status of each.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class ClaimPendingAttachmentResponseModel
    {
        public string TransactionId { get; set; }

        public string ResponseCode { get; set; }

        public string ResponseMsg { get; set; }

        public ResponseDataModel ResponseData { get; set; }
    }

    public class ResponseDataModel
    {
        public string BatchNo { get; set; }

        public string BatchStatus { get; set; }

        public string CaseNo { get; set; }

        public string CaseStatus { get; set; }
    }
}
