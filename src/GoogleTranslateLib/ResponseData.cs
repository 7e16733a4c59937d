/*
 * Data contract for the reply's inner payload, holding only the translated text.
 */
using System.Runtime.Serialization;

namespace GoogleTranslateLib
{
    [DataContract(Namespace = "http://ajax.googleapis.com/ajax/services/language/translate")]
    class ResponseData
    {
        [DataMember(Order = 0)]
        public string translatedText
        { get; set; }


    }
}
