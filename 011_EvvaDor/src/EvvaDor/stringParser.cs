/*
 * Converts a dotted destination string into up to eight named parts and back.
 * getAllPartsOfDestinationFromString splits the string, checks the part count, pads missing parts
 * and strips leading zeros from the first three; getStringFromDestinationParts joins all eight
 * fields with dots.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace EvvaDor
{
    public class StringParser
    {
        /**
         * Container class
         */
        public class DestinationParts
        {
            public string row;
            public string place;
            public string height;
            public string zone;
            public string text;
            public string correctionPos;
            public string correctionHeight;
            public string correctionShift;
        }

        /**
         * Split destination string into its parts, null if invalid
         */
        public static DestinationParts getAllPartsOfDestinationFromString(string dest)
        {
            string[] splittedString = LogistikInterface.LIStaticHelpers.splitStringOnPointsKeepingApostrophes(dest);
            // Fewer than three or more than eight parts makes the string invalid, and null is
            // returned instead of throwing.
            if (splittedString.Length < 3 || splittedString.Length > 8)
            { 
                return null;
            }
            
            // Fill in all send data
            string[] sendResult = new string[8]; // 0=row .. 7=shift

            for (int i = 0; i < sendResult.Length; i++)
            {
                sendResult[i] = string.Empty;
            }

            int splittedStringIterator = 0;
            for (; splittedStringIterator < splittedString.Length; splittedStringIterator++)
            {
                sendResult[splittedStringIterator] = splittedString[splittedStringIterator];
            }

            // Fill blanks of array with ""
            for (; splittedStringIterator < sendResult.Length; splittedStringIterator++)
            {
                // Quotes are inserted only when four or fewer parts were given; a text part that
                // was supplied but empty is kept as it is.
                if (splittedStringIterator == 4) // Cross-check for text position[4], the only part that should/could be =="";
                {
                    sendResult[splittedStringIterator] = "\"\"";
                }
                else
                {
                    sendResult[splittedStringIterator] = string.Empty;
                }
            }

            // Strip leading zeros
            DestinationParts parts = new DestinationParts();
            // TrimStart turns an all-zero field into empty: if the split yields 012, 003 and 000,
            // row is 12, place is 3, height is empty, and text becomes two quote characters.
            parts.row = sendResult[0].TrimStart('0');
            parts.place = sendResult[1].TrimStart('0');
            parts.height = sendResult[2].TrimStart('0');
            parts.zone = sendResult[3];
            parts.text = sendResult[4];
            parts.correctionPos = sendResult[5];
            parts.correctionHeight = sendResult[6];
            parts.correctionShift = sendResult[7];

            return parts;
        }

        /**
         * Build destination string from parts object
         */
        public static string getStringFromDestinationParts(DestinationParts parts)
        {
            string dest;

            // Always emits eight fields and seven dots even when trailing parts are empty, so the
            // result can differ from the string that was parsed; null fields format as empty, but
            // a null parts object throws.
            dest = string.Format("{0}.{1}.{2}.{3}.{4}.{5}.{6}.{7}", 
                parts.row,
                parts.place,
                parts.height,
                parts.zone,
                parts.text,
                parts.correctionPos,
                parts.correctionHeight,
                parts.correctionShift);

            return dest;
        }
    }
}
