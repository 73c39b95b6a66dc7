/*
 * Two TextMeshPro input validators. Each takes one typed character and either rejects it by
 * returning (char)0 or appends it and moves the caret. The phone validator builds a (555) 123-4567
 * mask, inserting the brackets, space and dash according to the current text length.
 */
using System;
using UnityEngine;


namespace TMPro
{
    /// <summary>
    /// Accepts only ASCII 0-9, appends it and moves the caret past it. (char)0 signals rejection.
    /// </summary>
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }


    /// <summary>
    /// Accepts digits only. The incoming caret value is only written, never read, so each digit is
    /// always appended at the end and the format depends on text length alone.
    /// </summary>
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;

            // Every iteration sets pos, but text changes only at i == length, so the final pos
            // comes from that case. Typing 5551234567 gives "(5" caret 2, "(55" caret 3, "(555) "
            // caret 6 … "(555) 123-4567" caret 14. Text of 14 or more characters matches no case
            // and is left unchanged.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text += ch;
                        pos = 3;
                        break;
                    // The third digit closes the area code: "(55" plus "5) " gives length 6, so
                    // the caret moves to 6.
                    case 3:
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;
                        pos = 8;
                        break;
                    // "(555) 12" plus "3-" reaches length 10, so the caret moves to 10.
                    case 8:
                        if (i == length)
                            text += ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                            text += ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
