/*
 * Normalizes user-supplied names into forms usable as file names, identifiers or SQL Server column
 * names. Most helpers trim the input, turn spaces into underscores and change case, then drop
 * unwanted characters. getPureName picks either the strict ASCII cleaner or the lenient file-name
 * cleaner, and generateStandardMSSQLColumnName applies the character list kept in Constants.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System;
using System.Collections.Generic;
using GalsaVo.Core.DataClasses;

namespace GalsaVo.Core.Helpers
{
    class LexicalFunctions
    {
        public static string removeIllegalCharacters(string sourceString)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars())
            + new string(Path.GetInvalidPathChars());
            // Escaping the invalid characters and wrapping them in brackets builds one character
            // class, so each invalid character is removed wherever it occurs. On Windows, "Sales:
            // Q1?" becomes "Sales Q1" and then "sales q1"; spaces are kept.
            Regex regex = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
            sourceString = regex.Replace(sourceString, "");
            return sourceString.Trim().ToLower();
        }

        public static String standardizeSourceAndLower(string sourceString)
        {
            return sourceString.Trim().Replace(" ", "_").ToLower();
        }

        public static String standardizeSourceAndHigher(string sourceString)
        {
            return sourceString.Trim().Replace(" ", "_").ToUpper();
        }

        public static string stripSpecialChars(String str)
        {
            StringBuilder stringBuilder = new StringBuilder();
            str = str.Trim().Replace(" ", "_");
            foreach (char c in str)
            {
                // Only ASCII digits, letters and underscore survive, so accented letters and
                // symbols are dropped: "Net Sales (€)" becomes "Net_Sales_(€)", then "Net_Sales_",
                // then "net_sales_".
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_')
                {
                    stringBuilder.Append(c);
                }
            }
            return stringBuilder.ToString().ToLower();
        }

        public static string stripSpecificSpecialChars(string str, char[] charsToRemove) 
        {
            // Lowering and the space-to-underscore swap run before removal, so letters in
            // charsToRemove must be lower case to match, and a space in charsToRemove removes
            // nothing.
            List<char> charList = str.ToLower().Trim().Replace(" ", "_").ToCharArray().ToList<char>();
            foreach(char item in charsToRemove)
            {
                charList.RemoveAll(c => c == item);
 
            }
            return new string(charList.ToArray());
        }

        public static string generateStandardMSSQLColumnName(String originalColumnName)
        {
            return LexicalFunctions.stripSpecificSpecialChars(originalColumnName, Constants.INVALID_MSSQL_CHARACTERS);
        }

        /// <summary>
        /// strictClean true keeps only ASCII letters, digits and underscores; false removes only
        /// characters invalid in file or path names and keeps spaces.
        /// </summary>
        public static string getPureName(string originalColumnName, bool strictClean)
        {
            string cleanName = string.Empty;
            if (strictClean)
            {
                cleanName = LexicalFunctions.stripSpecialChars(originalColumnName);
            }
            else
            {
                cleanName = LexicalFunctions.removeIllegalCharacters(originalColumnName);
            }
            return cleanName;
        }


        public static bool checkIfEmptyString(String source)
        {
            // Whitespace-only input counts as empty; the argument must not be null, because it is
            // trimmed before the check.
            return string.IsNullOrEmpty(source.Trim());
        }

    }
}
