/*
 * Converts objects to and from JSON strings with Json.NET. Serialisation writes compact text on a
 * single line with no indentation.
 */
using Newtonsoft.Json;
using System;

namespace ProxyWdl.Outil
{
    static class WindevJson
    {
        public static String   SerialiseJsonPourWindev(Object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None, new JsonSerializerSettings
            {
                // Echappe les caractères accentués
                StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
            });
        }

        public static T DeserialiseJsonDeWindev<T>(String chaineJson)
        {
            return JsonConvert.DeserializeObject<T>(chaineJson, new JsonSerializerSettings
            {
                StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
            });


        }
    }
}
