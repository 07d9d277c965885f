/*
 * Defines a message request with a topic, text and integer message type. It also defines the
 * matching response envelope, whose content is left as an untyped object.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class SendMessageRequestModel
    {
        public string topic { get; set; }
        public string message { get; set; }
        public int messageType { get; set; }
    }
    public class SendMessageResponsetModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public object content { get; set; }
    }
}
