/*
 * Request and response shapes for submitting a bank account. The request carries member numbers,
 * the account details and bankAttachment as one string. The response nests BankAccountContent
 * inside a status envelope, and its responseData holds the batch number and status.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class BankAccountRequestModel
    {
        public string MainMemberNo { get; set; }
        public string MemberNo { get; set; }
        public string accountNumber { get; set; }
        public string bankName { get; set; }
        public string bankAttachment { get; set; }
    }

    public class BankAccountResponseData
    {
        public string batchNo { get; set; }
        public string status { get; set; }
    }

    public class BankAccountContent
    {
        public string transactionId { get; set; }
        public string responseCode { get; set; }
        /// <summary>
        /// Typed as object here, while the claim response declares responseMsg as a string.
        /// </summary>
        public object responseMsg { get; set; }
        public BankAccountResponseData responseData { get; set; }
    }

    public class BankAccountResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public BankAccountContent content { get; set; }
    }
}
