/*
 * Pairs a banner id with its image, which is stored as a string.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
    public class BannerImageList
    {
        public string Id { get; set; }
        public String Image { get; set; }
    }
}
