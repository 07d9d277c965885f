/*
 * Shapes for policy card lookups: an envelope whose Content lists cards, each with a status, an
 * image id and a URL, and a card image record that holds its data as base64. PolicyCardModel has
 * no members.
 */
using System;
using System.Collections.Generic;
namespace LORVORIX.MobileCustomer.Models
{
    public class PolicyCardModel
    {
    }

    public class PolicyCardAllResponseModel
    {
        public object Version { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public object ReasonPhrase { get; set; }
        public List<CardModel> Content { get; set; }
    }

    public class CardModel
    {
        public string Status { get; set; }
        public string ImageId { get; set; }
        public string Url { get; set; }
    }

    public class CardImagesModel
    {
        public string RefId { get; set; }
        public string Base64 { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public DateTime CreatedDate { get; set; }
        public object ModifiedDate { get; set; }
        public object Version { get; set; }
        public string Id { get; set; }
    }
}
