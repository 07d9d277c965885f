/*
 * Wraps a response envelope (status code, message, reason) around a list of AllDocument entries.
 * Each entry carries Thai and English names and a file URL. The Name property is a plain settable
 * field, not picked from nameTH or nameEN.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class GetDocumentModel
    {
        /// <summary>
        /// Typed object, so any JSON value shape is accepted.
        /// </summary>
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<AllDocument> content { get; set; }
    }
    public class AllDocument
    {
        public string nameTH { get; set; }
        public string nameEN { get; set; }
        public string urlFile { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public string Name { get; set; }
    }


}
