/*
 * Holds a key combination made of three modifier flags plus one key, all fixed at construction. It
 * renders the combination as text by joining the set modifiers in Control, Alt, Shift order,
 * followed by a display name for the key.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.ComponentModel.Design;

namespace ShortcutControl
{
    public class ShortCut
    {
        public ShortCut(bool control, bool alt, bool shift, Keys key)
        {
            this.Control = control;
            this.Alt = alt;
            this.Shift = shift;
            this.Key = key;
        }        
        public bool Control { get; private set; }
        public bool Alt { get; private set; }
        public bool Shift { get; private set; }
        public Keys Key { get; private set; }
        /// <summary>
        /// True when any modifier is set; the key is not checked, so Shift alone with Keys.None
        /// counts as valid.
        /// </summary>
        public bool IsValid
        {
            get { return Control || Alt || Shift; }
        }
        public override string ToString()
        {
            var toReturn = new List<string>();
            if (Control) { toReturn.Add("Control"); }
            if (Alt) { toReturn.Add("Alt"); }
            if (Shift) { toReturn.Add("Shift"); }
            // Key codes below Keys.Space, such as Keys.None, are left out; e.g. Control, Shift and
            // Keys.A give "Control + Shift + A", while Alt alone gives "Alt".
            if (this.Key >= Keys.Space) { toReturn.Add(FriendlyKeyName(this.Key)); }
            return string.Join(" + ", toReturn.ToArray());
        }
        private string FriendlyKeyName(Keys k)
        {
            // For digits and letters the Keys value equals the character code, so Keys.A (65)
            // converts straight to "A".
            if (k >= Keys.D0 && k <= Keys.D9) { return Convert.ToChar(k).ToString(); }
            if (k >= Keys.A && k <= Keys.Z) { return Convert.ToChar(k).ToString(); }
            if (k == Keys.OemBackslash) { return "/"; }
            if (k == Keys.OemCloseBrackets) { return "]"; }
            if (k == Keys.Oemcomma) { return "[Comma]"; }
            if (k == Keys.OemMinus) { return "[Subtract]"; }
            if (k == Keys.OemOpenBrackets) { return "["; }
            if (k == Keys.OemPeriod) { return "[Period]"; }
            if (k == Keys.OemPipe) { return "\\"; }
            if (k == Keys.Oemplus) { return "[Add]"; }
            if (k == Keys.OemQuestion) { return "?"; }
            if (k == Keys.OemQuotes) { return "[Quote]"; }
            if (k == Keys.OemSemicolon) { return "[Simi-Colon]"; }
            if (k == Keys.Oemtilde) { return "`"; }
            if (k == Keys.Decimal) { return "[NumPad Decimal]"; }
            if (k == Keys.Next) { return "[PageDown]"; }
            if (k == Keys.Prior) { return "[PageUp]"; }
            // Any other key falls back to its enum name in brackets, e.g. Keys.F5 gives "[F5]".
            return "[" + k.ToString() + "]";
        }
    }
}
