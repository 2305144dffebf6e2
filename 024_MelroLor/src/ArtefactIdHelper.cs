/*
 * Builds and reads opaque artefact ids. CreateNewId joins a cleaned type, a number and a random
 * Guid-based suffix with '-' and Base64-encodes the UTF-8 text, and ParseId reverses this to
 * recover the type and number.
 */
using System;
using System.Text;

namespace MelroLor
{
    public class ArtefactIdHelper
    {
        private static char _delimiter = '-';

        public static string CreateNewId(string artefactType, int number)
        {
            string uniqueId = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=');
            // For example, type "Sales-Invoice" with 7 gives "Sales_Invoice-7-" plus the suffix
            // before encoding, so ParseId later returns "Sales_Invoice", not the type as passed
            // in.
            string artefactId = String.Format("{1}{0}{2}{0}{3}",
                             _delimiter, CleanString(artefactType), number, CleanString(uniqueId));

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(artefactId));
        }

        /// <summary>
        /// Any failure is caught and reported as false with null and 0 outputs, for example null or
        /// invalid Base64, text without a second field, or a non-numeric number.
        /// </summary>
        public static bool ParseId(string artefactId, out string artefactType_out, out int number_out)
        {
            try
            {
                byte[] sequence = Convert.FromBase64String(artefactId);
                string decodedString = Encoding.UTF8.GetString(sequence);
                string[] decodedStringArr = decodedString.Split(_delimiter);

                artefactType_out = decodedStringArr[0];
                number_out = Convert.ToInt32(decodedStringArr[1]);

                return true;
            }
            catch (Exception)
            {
                artefactType_out = null;
                number_out = 0;
                return false;
            }
        }

        private static string CleanString(string input)
        {
            return input.Replace(_delimiter, '_');
        }
    }
}
