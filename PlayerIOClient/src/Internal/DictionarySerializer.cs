/*
 * Encodes string dictionaries and string arrays as a single string: a one-letter marker followed
 * by segments, each written as a colon, the decimal length, a colon, then the text. Because every
 * segment carries its length, keys and values may themselves contain colons. The decoders walk the
 * same segments, and dictionary decoding reads them in turns as a key and then its value.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
internal class DictionarySerializer
{
	private static string MarkerStringDictionary = "A";
    private static string MarkerStringArray = "B";

    public static Dictionary<String, String> DecodeStringDictionary(string input)
    {

        try
        {
            Dictionary<String, String> dictionary = new Dictionary<String, String>();

            String lastKey = null;
            // Index 2 skips the marker and the first colon. For "A:3:abc:1:x", the first pass
            // finds the colon at 3, reads length 3 and text "abc", then moves the cursor to 8,
            // where the next length starts.
            int cursor = 2;

            while (cursor < input.Length)
            {
                int nextColonPos = input.IndexOf(":", cursor);

                int slen = int.Parse(input.Substring(cursor, nextColonPos - cursor));
                String str = input.Substring(nextColonPos + 1, slen);

                // Jumps past the text and the colon before the next length; after the last segment
                // this passes the end of the input and stops the loop.
                cursor = nextColonPos + 1 + slen + 1;

                // Even-numbered segments are keys and odd-numbered ones are their values; a final
                // key with no value is dropped, and a repeated key keeps its later value.
                if (lastKey != null)
                {
                    dictionary[lastKey] = str;
                    lastKey = null;
                }
                else
                {
                    lastKey = str;
                }
            }

            return dictionary;

        }
        catch (Exception e)
        {
            // Any parse failure, such as a missing colon or a bad length, returns a one-entry
            // dictionary holding the exception text under "error" instead of throwing.
            Dictionary<String, String> dictionary = new Dictionary<String, String>();
            dictionary.Add("error", e.ToString());
            return dictionary;
        }
    }

    public static String EncodeStringDictionary(Dictionary<String, String> input)
    {
        StringBuilder sb = new StringBuilder(MarkerStringDictionary);

        // A null input encodes as the bare marker, which the decoders read back as empty.
        if (input != null)
        {
            foreach (var de in input)
            {
                // Lengths count UTF-16 code units, which matches the Substring lengths the decoder
                // reads.
                sb.Append(":").Append(de.Key.Length).Append(":").Append(de.Key);
                sb.Append(":").Append(de.Value.Length).Append(":").Append(de.Value);
            }
        }

        return sb.ToString();

    }

    public static String[] DecodeStringArray(string input)
    {
        List<String> res = new List<String>();

        // Walks segments the same way as the dictionary decoder but has no catch, so malformed
        // input throws to the caller.
        int cursor = 2;
        while (cursor < input.Length)
        {
            int nextColonPos = input.IndexOf(":", cursor);

            int slen = int.Parse(input.Substring(cursor, nextColonPos - cursor));
            String str = input.Substring(nextColonPos + 1, slen);

            cursor = nextColonPos + 1 + slen + 1;

            res.Add(str);
        }

        return res.ToArray();
    }

    public static String EncodeStringArray(String[] input)
    {
        StringBuilder sb = new StringBuilder(MarkerStringArray);

        if (input != null)
        {
            foreach (var s in input)
            {
                sb.Append(":").Append(s.Length).Append(":").Append(s);
            }
        }

        return sb.ToString();

    }
}
}
