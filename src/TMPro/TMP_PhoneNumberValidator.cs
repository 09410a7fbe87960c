/*
 * Builds a phone number of the form (ddd) ddd-dddd as digits are typed, inserting the brackets,
 * space and dash itself. Non-digits return char 0. Digits are placed according to the current text
 * length, not pos.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function for phone number validation
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9') return (char)0;

            int len = text.Length;
            // The loop visits every index up to len, but only the case equal to len changes the
            // text, and pos keeps the value set by the last case reached.
            for (int i = 0; i < len + 1; i++)
            {
                switch(i)
                {
                    case 0: // deal with everything before character (i - 1)
                        // From empty text, typing 5 three times gives "(5" with pos 2, then "(55"
                        // with pos 3, then "(555) " with pos 6.
                        if (i == len) text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == len) text = text + ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == len) text = text + ch;
                        pos = 3;
                        break;
                    case 3:
                        if (i == len) text = text + ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        // Lengths 4, 5 and 9 mean a separator is missing, so it is added before
                        // the digit.
                        if (i == len) text = text + ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == len) text = text + " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == len) text = text + ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == len) text = text + ch;
                        pos = 8;
                        break;
                    case 8:
                        if (i == len) text = text + ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == len) text = text + "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == len) text = text + ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == len) text = text + ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == len) text = text + ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == len) text = text + ch;
                        pos = 14;
                        // Once the text reaches 14 characters no case matches its length, so the
                        // text stays unchanged, pos stays 14, and ch is still returned.
                        break;
                }                

            }

            return ch;
        }
    }
}
