/*
 * Input validator that formats digits as a "(###) ###-####" phone number. Any non-digit is
 * rejected by returning the null character. For a digit, the current text length decides where the
 * digit goes, which separators are added before or after it, and where the caret index pos ends
 * up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function for TMP_InputField which only accepts input in the form of "(###) ###-####".
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            if (ch >= '0' && ch <= '9') // Check for digits.
            {

                // Loops i up to and including the length, but only the case where i equals the
                // length appends anything. Every earlier case just overwrites pos, so the final
                // pos comes from that last case. For example, "(55" has length 3, so case 3 gives
                // "(555) " with pos 6.
                for (int i = 0, cnt = text.Length; i < cnt + 1; i++) //loop through each character in the text
                {
                    switch (i)
                    {
                        case 0:
                            // With empty text, "(" is added before the digit, giving "(5" with pos
                            // 2.
                            if (i == cnt)
                                text += "(" + ch;
                            pos = 2; break;
                        case 1:
                            if (i == cnt)
                                text += ch;
                            pos = 2; break;
                        case 2:
                            if (i == cnt)
                                text += ch;
                            pos = 3; break;
                        case 3:
                            if (i == cnt)
                                text += ch + ") ";
                            pos = 6; break;
                        case 4:
                            // A length of 4 means the ") " separator is missing, as in "(555", so
                            // it is inserted ahead of the digit.
                            if (i == cnt)
                                text += ") " + ch;
                            pos = 7; break;
                        case 5:
                            if (i == cnt)
                                text += " " + ch;
                            pos = 7; break;
                        case 6:
                            if (i == cnt)
                                text += ch;
                            pos = 7; break;
                        case 7:
                            if (i == cnt)
                                text += ch;
                            pos = 8; break;
                        case 8:
                            if (i == cnt)
                                text += ch + "-";
                            pos = 10; break;
                        case 9:
                            if (i == cnt)
                                text += "-" + ch;
                            pos = 11; break;
                        case 10:
                            if (i == cnt)
                                text += ch;
                            pos = 11; break;
                        case 11:
                            if (i == cnt)
                                text += ch;
                            pos = 12; break;
                        case 12:
                            if (i == cnt)
                                text += ch;
                            pos = 13; break;
                        case 13:
                            if (i == cnt)
                                text += ch;
                            pos = 14; break;
                    }
                }

                // At length 14 or more no case matches the length, so nothing is appended, pos
                // ends at 14, and the digit is still returned.
                return ch;
            }

            return (char)0;
        }
    }
}
