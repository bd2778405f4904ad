/*
 * String helpers for filling GraphQL query text and recasing names.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MemberMobileApp.Helpers
{
    public static class StringExtensions
    {
        public static string FormatForGraphQL(this string value, params object[] args)
        {
            for (var i = 0; i < args.Length; i++)
            {
                // Slots are replaced in turn as plain text, so an argument containing "{1}" is
                // itself rewritten by the next pass, and a null argument removes its slot.
                value = value.Replace($"{{{i}}}", args[i]?.ToString());
            }

            return value;
        }

        /// <summary>
        /// A value as a quoted GraphQL string literal, with quotes and backslashes escaped; null
        /// becomes "".
        /// </summary>
        public static string Quote(string value)
        {
            return JsonConvert.SerializeObject(value ?? string.Empty);
        }

        public static string ToProper(this string value)
        {
            // Splitting on single spaces keeps empty entries, so "mARY  ann" becomes "Mary  Ann"
            // with both spaces; a null value throws.
            string[] word = value.Split(' ');
            List<string> properWord = new List<string>();
            foreach (var item in word)
            {
                string result = string.Empty;
                for (int i = 0; i < item.Length; i++)
                {
                    if (i == 0)
                    {
                        result += item[i].ToString().ToUpper();
                    }
                    else
                    {
                        result += item[i].ToString().ToLower();
                    }
                }
                properWord.Add(result);
            }
            return string.Join(" ", properWord);
        }
    }
}
