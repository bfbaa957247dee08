/*
 * Holds one truck job (action, target destination, optional turn destination and an empty-pallet
 * height offset) together with the component and message id that submitted it. A job is built
 * either empty or from an incoming LIMessage whose data is an object array. It is turned into an
 * object array for forwarding to the truck component, and into fixed-width ASCII telegram bytes
 * for the destination or the turn destination. The destination string is split into parts, each
 * part is checked against the configured digit counts, and the parts are then padded and joined.
 * Position replies from the truck are parsed back into a dotted row.place.height string, which
 * later outgoing arrays carry.
 */
using System;
using System.Text;
using LogistikInterface;

namespace EvvaDor
{
    /// <summary>
    /// contains destination as well as destination for turn data
    /// </summary>
    public class JobData
    {
        /// <summary>
        /// action the truck has to do with the destination data given
        /// </summary>
        public int action;

        /// <summary>
        /// destination the truck has to move to to accomplish the order
        /// </summary>
        public string destination;

        /// <summary>
        /// go here first
        /// </summary>
        public string destinationForTurn;

        /// <summary>
        /// Added to the parsed height correction only when the destination telegram is composed
        /// with addEmptyPalStackingHeightOffset set; -1 after the parameterless constructor.
        /// </summary>
        public int emptyPalStackingHeightOffset;

        /// <summary>
        /// Dotted row.place.height text written by setCurrentTruckLocation; the message constructor
        /// does not assign it, so it stays null until that method runs.
        /// </summary>
        public string currentTruckLocation;

        /// <summary>
        /// Sender of the message that created this job, copied back into the outgoing array so the
        /// reply can be routed to the submitter.
        /// </summary>
        public string currentActiveJobSubmitterComponentName;

        /// <summary>
        /// Id of the submitting message, also forwarded in the outgoing array.
        /// </summary>
        public int currentActiveJobSubmitterRequestMsgId;
        
        #region constructors
        /// <summary>
        /// Marks every field as unset: -1 for numbers and the empty string for text.
        /// </summary>
        public JobData()
        {
            this.action = -1;
            this.destination = string.Empty;
            this.destinationForTurn = string.Empty;
            this.emptyPalStackingHeightOffset = -1;
            this.currentActiveJobSubmitterRequestMsgId = -1;
            this.currentActiveJobSubmitterComponentName = string.Empty;
            this.currentTruckLocation = string.Empty;
        }

        /// <summary>
        /// Expects msg.data to be an object array with at least four items, in order action (int),
        /// destination (string), turn destination (string) and empty-pallet offset (int).
        /// </summary>
        public JobData(LogistikInterface.LIMessage msg)
        {
            try
            {
                // Unboxing needs the exact boxed type, so a boxed long or short in slot 0 or 3
                // fails here just as a short array or a non-array does.
                object[] a = (object[])msg.data;
                this.action = (int)a[0];
                this.destination = (string)a[1];
                this.destinationForTurn = (string)a[2];
                this.emptyPalStackingHeightOffset = (int)a[3];
                this.currentActiveJobSubmitterRequestMsgId = msg.msgId;
                this.currentActiveJobSubmitterComponentName = msg.sender;
            }
            catch (Exception e)
            { 
                // Any cast or index failure is rethrown as a plain Exception whose text includes
                // the original exception.
                throw new Exception("Error at decomposing the msg data that came in: "+e.ToString());
            }
        }
        #endregion

        #region method overrides

        /// <summary>
        /// Two jobs match when action, destination, turn destination and pallet offset are equal;
        /// submitter, message id and truck location are ignored, so the same order from two senders
        /// compares equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            JobData other = obj as JobData;

            if (other == null)
            {
                return false;
            }
            if (this.action != other.action)
            {
                return false;
            }
            if (!this.destination.Equals(other.destination))
            {
                return false;
            }
            if (!this.destinationForTurn.Equals(other.destinationForTurn))
            {
                return false;
            }
            if (this.emptyPalStackingHeightOffset!= other.emptyPalStackingHeightOffset)
            {
                return false;
            }
                        
            return true;
        }

        /// <summary>
        /// Sums the hash codes of the same four fields Equals compares, so equal jobs always give
        /// equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.action.GetHashCode() + this.destination.GetHashCode() + this.destinationForTurn.GetHashCode() + this.emptyPalStackingHeightOffset.GetHashCode());
        }
        #endregion

        #region output data composition
        /// <summary>
        /// returns the message data needed for sending the destination data to the truck
        /// </summary>
        /// <returns></returns>
        public object[] toSendCommandToLsTruckLIInformationMessageObjectArray(int informationCode)
        {
            object[] toDataArray = null;
            try
            {
                // Fixed slot order the receiver depends on: 0 code, 1 destination, 2 turn
                // destination, 3 action, 4 submitter name, 5 submitter msg id, 6 pallet offset, 7
                // truck location.
                toDataArray = new object[] {informationCode,
                                            this.destination, 
                                            this.destinationForTurn, 
                                            this.action,
                                            this.currentActiveJobSubmitterComponentName,
                                            this.currentActiveJobSubmitterRequestMsgId,
                                            this.emptyPalStackingHeightOffset,
                                            this.currentTruckLocation};
            }
            catch 
            {
                throw new Exception("Can not cast the recipiant-list into a string-array");
            }
            return toDataArray;
        }

        /// <summary>
        /// Composes the main destination telegram; only this path can add the empty-pallet height
        /// offset.
        /// </summary>
        public byte[] getDestinationData(int rowDigits, int placeDigits, int heightDigits, bool useZone, int offsetDisplayStringDigits, int offsetPosDigits, int offsetHeightDigits, int offsetShiftDigits, bool addEmptyPalStackingHeightOffset, bool allowTooLongDisplayTextAndCut)
        { 
            return this.composeTelegrammData(this.destination,rowDigits, placeDigits, heightDigits, useZone, offsetDisplayStringDigits, offsetPosDigits, offsetHeightDigits, offsetShiftDigits, addEmptyPalStackingHeightOffset, allowTooLongDisplayTextAndCut);
        }

        /// <summary>
        /// Composes the turn destination telegram with the same layout, always passing false for
        /// the pallet offset.
        /// </summary>
        public byte[] getDestinationForTurnData(int rowDigits, int placeDigits, int heightDigits, bool useZone, int offsetDisplayStringDigits, int offsetPosDigits, int offsetHeightDigits, int offsetShiftDigits, bool allowTooLongDisplayTextAndCut)
        {
            return this.composeTelegrammData(this.destinationForTurn, rowDigits, placeDigits, heightDigits, useZone, offsetDisplayStringDigits, offsetPosDigits, offsetHeightDigits, offsetShiftDigits, false, allowTooLongDisplayTextAndCut);
        }
        /// <summary>
        /// Builds a custom numeric format such as "+00;-00" for length 3, so 5 gives "+05", -5
        /// gives "-05" and 0 uses the first section, "+00". length must be at least 1, or the
        /// string constructor throws.
        /// </summary>
        public static string composeOffset(int offset, int length)
        {
            return offset.ToString(String.Format("+{0};-{0}", new string('0', (length - 1))));
        }

        /// <summary>
        /// Output is row, place and height zero-padded, optional one-character zone, optional
        /// display text, then sign-prefixed position, height and shift corrections, each a digit
        /// count of 0 to omit. Example: row "5", place "12", height "1" with 3/3/2 digits gives
        /// "00501201".
        /// </summary>
        private byte[] composeTelegrammData(string destination, int rowDigits, int placeDigits, int heightDigits, bool useZone, int offsetDisplayStringDigits, int offsetPosDigits, int offsetHeightDigits, int offsetShiftDigits, bool addEmptyPalStackingHeightOffset, bool allowTooLongDisplayTextAndCut)
        {
            // Splitting is done by StringParser; a null result means the destination could not be
            // split.
            StringParser.DestinationParts dp = StringParser.getAllPartsOfDestinationFromString(destination);
            if (dp == null)
            {
                throw new WrongTelegramParametrationException("Could not separate the parts of the destination. Please check the correctness of the sended telegramm.");
            }

            string wrongtelegramparametriationLengthParts = string.Empty;
            string wrongDataFormat = string.Empty;

            // Every part that is too long is collected first, so one exception names all of them.
            if (dp.row.Length > rowDigits)
                wrongtelegramparametriationLengthParts += "row ";
            if (dp.place.Length > placeDigits)
                wrongtelegramparametriationLengthParts += "place ";
            if (dp.height.Length > heightDigits)
                wrongtelegramparametriationLengthParts += "height ";
            // With a zone the part may be at most one character; without a zone it must be empty.
            if ((useZone && dp.zone.Length > 1) || (!useZone && dp.zone.Length > 0))
                wrongtelegramparametriationLengthParts += "zone ";

            // The text part still carries one delimiter character at each end, hence the minus 2.
            // A negative display width is always rejected.
            if ((offsetDisplayStringDigits < 0) || ((dp.text.Length - 2 > offsetDisplayStringDigits) && (!allowTooLongDisplayTextAndCut)))
                wrongtelegramparametriationLengthParts += "displaystring ";

            // A sign is prefixed to an unsigned value and a leading '0' is swapped for '+', so
            // those need one more digit: "12" with 3 digits needs 2+1=3 and passes, "-123" needs 4
            // and fails. Widths below 2 skip this check.
            if (offsetPosDigits >= 2)
                if ((dp.correctionPos.Length + ((dp.correctionPos.StartsWith("+") || dp.correctionPos.StartsWith("-") || dp.correctionPos.StartsWith("0")) ? 0 : +1)) > offsetPosDigits)
                    wrongtelegramparametriationLengthParts += "correction-position ";
            if (offsetHeightDigits >= 2)
                if ((dp.correctionHeight.Length + ((dp.correctionHeight.StartsWith("+") || dp.correctionHeight.StartsWith("-") || dp.correctionHeight.StartsWith("0")) ? 0 : +1)) > offsetHeightDigits)
                    wrongtelegramparametriationLengthParts += "correction-heigth ";
            if (offsetShiftDigits >= 2)
                if ((dp.correctionShift.Length + ((dp.correctionShift.StartsWith("+") || dp.correctionShift.StartsWith("-") || dp.correctionShift.StartsWith("0")) ? 0 : +1)) > offsetShiftDigits)
                    wrongtelegramparametriationLengthParts += "correction-shift ";

            if (!wrongtelegramparametriationLengthParts.Equals(string.Empty))
            {
                throw new WrongTelegramParametrationException("Telegram digits for " + wrongtelegramparametriationLengthParts + "dont match the parameterized of the truck - not enough digits! ");
            }
            // PadLeft never shortens, which is why the length checks above have to run first.
            string data = dp.row.PadLeft(rowDigits, '0') + dp.place.PadLeft(placeDigits, '0') + dp.height.PadLeft(heightDigits, '0') + (useZone ? dp.zone : string.Empty);

            // Zero width leaves the display text out completely.
            if (offsetDisplayStringDigits != 0)
            {
                // Fitting text loses its two delimiters and is right-aligned with spaces, e.g.
                // "'AB'" at width 4 becomes "  AB".
                if ((dp.text.Length >= 2) && (dp.text.Length - 2 <= offsetDisplayStringDigits))
                {
                    data += dp.text.Substring(1, (dp.text.Length - 2)).PadLeft(offsetDisplayStringDigits, ' ');
                }
                else if ((allowTooLongDisplayTextAndCut) && (dp.text.Length >= 2) && (dp.text.Length - 2 > offsetDisplayStringDigits))
                {
                    // Too-long text is cut to its first offsetDisplayStringDigits characters after
                    // the opening delimiter.
                    data += dp.text.Substring(1, offsetDisplayStringDigits);
                }
                else if ((offsetDisplayStringDigits > 0) && (dp.text.Length == 0))
                {
                    // A missing text fills the field with spaces.
                    data += string.Empty.PadLeft(offsetDisplayStringDigits, ' ');
                }
                else
                {
                    // Reached for a one-character text, or any remaining case that fits none of
                    // the branches above.
                    throw new Exception("Could not compose the display string.");
                }
            }

            string number = string.Empty;
            string sign;

            // Normalises the correction into sign plus magnitude: "+", "-" or "" become +0, a
            // leading '+' or '-' is split off, and a leading '0' on a longer value is dropped as
            // an implied '+'.
            if (offsetPosDigits > 0)
            {
                //string to int
                number = dp.correctionPos;
                if (number.Equals("+") || number.Equals("-") || number.Equals(""))
                {
                    sign = "+";
                    number = "0";
                }
                else if (dp.correctionPos.StartsWith("+"))
                {
                    sign = "+";
                    number = number.Substring(1);
                }
                else if (dp.correctionPos.StartsWith("-"))
                {
                    sign = "-";
                    number = number.Substring(1);
                }
                else if (dp.correctionPos.StartsWith("0") && dp.correctionPos.Length > 1)
                {
                    sign = "+";
                    number = number.Substring(1);
                }
                else
                {
                    sign = "+";
                }

                // Convert.ToInt32 throws for text that is not an integer, so a non-numeric
                // correction stops composition here.
                int a = Convert.ToInt32(number);
                // The sign takes one character, so the magnitude fills the rest: "-7" with 3
                // digits becomes "-07".
                number = number.PadLeft(offsetPosDigits - 1, '0');
                data += sign + number;
            }

            // The pallet offset is added to the height correction, so that field must exist.
            if (offsetHeightDigits == 0 && addEmptyPalStackingHeightOffset)
            {
                throw new WrongTelegramParametrationException("Can't use empty pallet stacking without the height offset being parameterized.");
            }
            if (offsetHeightDigits > 0)
            {
                //string to int
                number = dp.correctionHeight;
                if (number.Equals("+") || number.Equals("-") || number.Equals(""))
                {
                    sign = "+";
                    number = "0";
                }
                else if (dp.correctionHeight.StartsWith("+"))
                {
                    sign = "+";
                    number = number.Substring(1);
                }
                else if (dp.correctionHeight.StartsWith("-"))
                {
                    sign = "-";
                    number = number.Substring(1);
                }
                else if (dp.correctionHeight.StartsWith("0") && dp.correctionHeight.Length > 1)
                {
                    sign = "+";
                    number = number.Substring(1);
                }
                else
                {
                    sign = "+";
                }

                int a = Convert.ToInt32(number);

                // Turns sign and magnitude back into a signed value, adds the pallet offset and
                // splits the result again. Example: correction "-5" with offset 20 gives 15,
                // "+15"; with offset -25 it gives -30, "-30".
                if (addEmptyPalStackingHeightOffset)
                {
                    if (sign.Equals("-"))
                    {
                        a *= -1;
                    }

                    a += this.emptyPalStackingHeightOffset;

                    if (a < 0)
                    {
                        sign = "-";
                        number = a.ToString().Substring(1);
                    }
                    else if (a > 0)
                    {
                        sign = "+";
                        number = a.ToString();
                    }
                    else
                    {
                        sign = "+";
                        number = "0";
                    }

                    // Only this path can grow the value after the earlier length check, so the
                    // width is checked again here.
                    if (number.Length> offsetHeightDigits -1)
                    {
                        throw new WrongOffsetValueException("Too large value ("+sign+number+") after adding the pal. stack height - not enough digits! ");
                    }
                }
                
                number = number.PadLeft(offsetHeightDigits - 1, '0');
                data += sign + number;
            }
            // Shift correction follows the same normalising and padding as the position
            // correction.
            if (offsetShiftDigits > 0)
            {
                //string to int
                number = dp.correctionShift;
                if (number.Equals("+") || number.Equals("-") || number.Equals(""))
                {
                    sign = "+";
                    number = "0";
                }
                else if (dp.correctionShift.StartsWith("+"))
                {
                    sign = "+";
                    number = number.Substring(1);
                }
                else if (dp.correctionShift.StartsWith("-"))
                {
                    sign = "-";
                    number = number.Substring(1);
                }
                else if (dp.correctionShift.StartsWith("0") && dp.correctionShift.Length > 1)
                {
                    sign = "+";
                    number = number.Substring(1);
                }
                else
                {
                    sign = "+";
                }

                int a = Convert.ToInt32(number);
                number = number.PadLeft(offsetShiftDigits - 1, '0');
                data += sign + number;
            }
            if (!wrongDataFormat.Equals(string.Empty))
            {
                throw new WrongDataFormatException("The format of the position data is not right: " + wrongDataFormat);
            }

            // Encoding.ASCII replaces characters outside ASCII with '?'.
            return System.Text.Encoding.ASCII.GetBytes(data);
        }
        #endregion

        #region decomposition of input and output data

        /// <summary>
        /// Only the row, place and height digit counts are used to slice the reply.
        /// </summary>
        public void setCurrentTruckLocation(byte[] data, int rowDigits, int placeDigits, int heightDigits, bool useZone, int offsetDisplayStringDigits, int offsetPosDigits, int offsetHeightDigits, int offsetShiftDigits)
        {
            try
            {
                // The first byte of the reply is skipped; an empty array throws here and ends up
                // in the catch below.
                string dataString = System.Text.Encoding.ASCII.GetString(data, 1, data.Length - 1);

                string row = "-1";
                string place = "-1";
                string height = "-1";

                // A reply starting with "-1" leaves all three parts as "-1", stored as "-1.-1.-1".
                if (!dataString.StartsWith("-1"))
                {
                    // Parts are taken by fixed width with their leading zeros kept: "003012001"
                    // with 3/3/3 digits gives "003.012.001". A shorter reply throws and is
                    // rewrapped below.
                    row = dataString.Substring(0, rowDigits);
                    place = dataString.Substring(rowDigits, placeDigits);
                    height = dataString.Substring(rowDigits + placeDigits, heightDigits);
                }

                this.currentTruckLocation = string.Format("{0}.{1}.{2}", new Object[] { row, place, height });
            }
            catch (Exception exception)
            {
                throw new Exception("Error: Position data reply from truck does not match the Interface settings of the LI. " + exception.Message);
            }

        }
        #endregion
    }
}
