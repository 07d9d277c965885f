/*
 * Holds a policy's care card front and back images as strings, with a visibility flag for each
 * side.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class CareCardModel
    {
        public string Id { get; set; }
        public string PolicyNo { get; set; }
        public string CareCardImg { get; set; }
        public string CareCardImgBack { get; set; }
        public bool LeftImgVisible { get; set; }
        public bool RightImgVisible { get; set; }
    }
}
