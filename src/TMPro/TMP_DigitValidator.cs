/*
 * Accepts only the digits 0 to 9, appending each to the end of the text and advancing pos by one;
 * any other character returns char 0.
 */
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text = text + ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
