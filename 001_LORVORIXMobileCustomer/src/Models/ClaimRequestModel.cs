/*
 * Shapes for submitting a claim and reading the reply. ClaimRequestModel carries the member, the
 * claim type and category, the amount, the dates and five lists of attachment strings.
 * ClaimResponseModel wraps ClaimContent, whose responseData gives the batch number and status.
 */
using System;
using System.Collections.Generic;
namespace LORVORIX.MobileCustomer.Models
{
    public class ClaimRequestModel
    {
        public string mainMemberNo { get; set; }
        public string memberNo { get; set; }
        public string memberName { get; set; }
        public bool agreement { get; set; }
        public int claimType { get; set; }
        public int claimCategory { get; set; }
        /// <summary>
        /// decimal keeps the presented amount exact, without the binary rounding that float or
        /// double would add.
        /// </summary>
        public decimal netPresentedAmount { get; set; }
        /// <summary>
        /// Non-nullable, like dischargeDate, so a date left unset is DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime treatmentDate { get; set; }
        public DateTime dischargeDate { get; set; }
        public List<string> identificationCardAttachment { get; set; }
        public List<string> certificateAttachment { get; set; }
        public List<string> billAttachment { get; set; }
        public List<string> claimFormAttachment { get; set; }
        public List<string> otherAttachment { get; set; }
    }

    public class ClaimResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public ClaimContent content { get; set; }
    }

    public class ClaimResponseData
    {
        public string batchNo { get; set; }
        public string status { get; set; }
    }
    public class ClaimContent
    {
        public string transactionId { get; set; }
        public string responseCode { get; set; }
        public string responseMsg { get; set; }
        public ClaimResponseData responseData { get; set; }
    }
}
