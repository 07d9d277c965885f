/*
 * Holds attachment images for claims and a bank account model that can copy itself. The images are
 * split into five classes with the same fields, where ClaimStatusDocImageList adds an Index. Each
 * image keeps a display source, a file name, its base64 text, watermark text and a
 * cross-visibility flag.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class OnlineClaimImageList
    {
        public string WaterMarkTxt { get; set; }
        public string AttachImage { get; set; }
        public bool IsCrossVisible { get; set; }
        public string AttachImageName { get; set; }
        public string AttachImageBase64 { get; set; }
    }

    public class CertificateImageList
    {
        public string WaterMarkTxt { get; set; }
        public string AttachImage { get; set; }
        public bool IsCrossVisible { get; set; }
        public string AttachImageName { get; set; }
        public string AttachImageBase64 { get; set; }
    }

    public class ReceiptImageList
    {
        public string WaterMarkTxt { get; set; }
        public string AttachImage { get; set; }
        public bool IsCrossVisible { get; set; }
        public string AttachImageName { get; set; }
        public string AttachImageBase64 { get; set; }
    }

    public class OtherDocImageList
    {
        public string WaterMarkTxt { get; set; }
        public string AttachImage { get; set; }
        public bool IsCrossVisible { get; set; }
        public string AttachImageName { get; set; }
        public string AttachImageBase64 { get; set; }
    }

    public class ClaimStatusDocImageList
    {
        public int Index { get; set; }
        public string WaterMarkTxt { get; set; }
        public string AttachImage { get; set; }
        public bool IsCrossVisible { get; set; }
        public string AttachImageName { get; set; }
        public string AttachImageBase64 { get; set; }
    }

    /// <summary>
    /// Bank account entry. bankAttachment starts as a new empty image object, so it is not null on
    /// a fresh instance.
    /// </summary>
    public class BankaccoutPageModel : System.ICloneable
    {
        public string accountNumber { get; set; }
        public string bankName { get; set; }
        public OnlineClaimImageList bankAttachment { get; set; } = new OnlineClaimImageList();
        public string bankCode { get; set; }

        /// <summary>
        /// Makes a shallow copy in which bankAttachment is the same object in both instances.
        /// Changing a property of the copy's attachment therefore changes the original's too.
        /// Assigning a new attachment to the copy leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            var cloned = new BankaccoutPageModel
            {
                accountNumber = accountNumber,
                bankName = bankName,
                bankAttachment = bankAttachment,
                bankCode = bankCode
            };
            return cloned;
        }
    }
}
