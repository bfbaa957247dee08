/*
 * Keeps a list of on-screen keyboard buttons and flips their labels between two sets: letters
 * change case, and digit and punctuation keys swap with a paired symbol. ToggleUpperLowerCase
 * reads a shared flag to choose the direction. Each full pass over the list resets that flag, so
 * the flag describes the whole set. The flag starts true, so the buttons are expected to show
 * their upper-case set at startup.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LIServiceTool
{
    class KeyboardButtons
    {
        private bool _buttonsAreUpperCase = true;
        private readonly List<Button> _buttonList = new List<Button>();

        /// <summary>
        /// Null buttons are skipped. A duplicate is kept, which does no harm because each mapping
        /// leaves an already-mapped label unchanged: '!' is no case in MapToLowerCase.
        /// </summary>
        public void RegisterButton(Button input)
        {
            if (input != null)
            {
                _buttonList.Add(input);
            }
        }

        /// <summary>
        /// Applies the opposite of the current state. For one-character labels, two calls return
        /// every label to where it started, because each symbol pair maps both ways.
        /// </summary>
        public void ToggleUpperLowerCase()
        {
            if (_buttonsAreUpperCase)
            {
                ButtonTextsToLowerCase();
                return;
            }

            ButtonTextsToUpperCase();
        }


        /// <summary>
        /// Public, unlike the lower-case pass, so a caller can force the upper set whatever the
        /// flag says; the flag is set even when the list is empty.
        /// </summary>
        public void ButtonTextsToUpperCase()
        {
            foreach (Button b in _buttonList)
            {
                MapToUpperCase(b);
            }

            _buttonsAreUpperCase = true;
        }

        private void ButtonTextsToLowerCase()
        {
            foreach (Button b in _buttonList)
            {
                MapToLowerCase(b);
            }

            _buttonsAreUpperCase = false;
        }


        /// <summary>
        /// Reads only the first character, so an empty label throws at Text[0]. A lower-case letter
        /// replaces the whole text with its upper-case form: "b" gives "B", and "ab" also gives
        /// "A". Symbols go back to their base key, so '!' gives "1". Digits, upper-case letters and
        /// anything else not in the table are left as they are.
        /// </summary>
        private void MapToUpperCase(Button input)
        {
            int length = input.Text.Length;
            char character = input.Text[0];

            if (char.IsLower(character))
            {
                input.Text = char.ToUpper(character).ToString();
            }
            else
            {
                switch (character)
                {
                    case '!':
                        input.Text = "1";
                        break;
                    case '@':
                        input.Text = "2";
                        break;
                    case '#':
                        input.Text = "3";
                        break;
                    case '$':
                        input.Text = "4";
                        break;
                    case '%':
                        input.Text = "5";
                        break;
                    case '^':
                        input.Text = "6";
                        break;
                    case '&':
                        input.Text = "7";
                        break;
                    case '*':
                        input.Text = "8";
                        break;
                    case '(':
                        input.Text = "9";
                        break;
                    case ')':
                        input.Text = "0";
                        break;
                    case '<':
                        input.Text = ",";
                        break;
                    case '>':
                        input.Text = ".";
                        break;
                    case '?':
                        input.Text = "/";
                        break;
                    case '=':
                        input.Text = "+";
                        break;
                    case ':':
                        input.Text = ";";
                        break;
                    case '{':
                        input.Text = "_";
                        break;
                    case '}':
                        input.Text = "\'";
                        break;
                    case '[':
                        input.Text = "\"";
                        break;
                    case ']':
                        input.Text = "|";
                        break;
                    case '\\':
                        input.Text = "-";
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of MapToUpperCase with the same first-character rule. Upper-case letters become
        /// lower case, so "SEND" would become "s". Base keys get their paired symbol, so "1" gives
        /// "!". Labels not in the table stay, so a second run on an already-mapped label changes
        /// nothing.
        /// </summary>
        private void MapToLowerCase(Button input)
        {
            int length = input.Text.Length;
            char character = input.Text[0];

            if (char.IsUpper(character))
            {
                input.Text = char.ToLower(character).ToString();
            }
            else
            {
                switch (character)
                {
                    case '1':
                        input.Text = "!";
                        break;
                    case '2':
                        input.Text = "@";
                        break;
                    case '3':
                        input.Text = "#";
                        break;
                    case '4':
                        input.Text = "$";
                        break;
                    case '5':
                        input.Text = "%";
                        break;
                    case '6':
                        input.Text = "^";
                        break;
                    case '7':
                        // WinForms treats a single ampersand in button text as a mnemonic marker,
                        // so two are needed to show one. Text[0] is then '&', which MapToUpperCase
                        // maps back to "7".
                        input.Text = "&&";
                        break;
                    case '8':
                        input.Text = "*";
                        break;
                    case '9':
                        input.Text = "(";
                        break;
                    case '0':
                        input.Text = ")";
                        break;
                    case ',':
                        input.Text = "<";
                        break;
                    case '.':
                        input.Text = ">";
                        break;
                    case '/':
                        input.Text = "?";
                        break;
                    case '+':
                        input.Text = "=";
                        break;
                    case '_':
                        input.Text = "{";
                        break;
                    case '\'':
                        input.Text = "}";
                        break;
                    case ';':
                        input.Text = ":";
                        break;
                    case '"':
                        input.Text = "[";
                        break;
                    case '|':
                        input.Text = "]";
                        break;
                    case '-':
                        input.Text = "\\";
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
