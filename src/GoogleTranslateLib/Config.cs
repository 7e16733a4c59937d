/*
 * Describes the translation service's top-level reply for DataContract serialization: a nested
 * ResponseData plus detail and status strings, in the declared Order.
 */
using System.Runtime.Serialization;

namespace GoogleTranslateLib
{
    [DataContract(Namespace = "http://ajax.googleapis.com/ajax/services/language/translate")]
    class Config
    {
        [DataMember(Order = 0)]
        public ResponseData responseData
        { get; set; }

        [DataMember(Order = 1)]
        public string responseDetails
        { get; set; }

        [DataMember(Order = 2)]
        public string responseStatus
        { get; set; }
    }
}
