using System;
using System.Collections.Generic;
using TXTextControl;

namespace JalnoNix {
    /// <summary>
    /// one mergefield with name and text and textformatings
    /// </summary>
    public class MergeField {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string text;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        private string textBefore;
        public string TextBefore
        {
            get { return textBefore; }
            set { textBefore = value; }
        }

        private string textAfter;
        public string TextAfter
        {
            get { return textAfter; }
            set { textAfter = value; }
        }

        /// <summary>
        /// decorate the mergefield
        /// </summary>
        /// <param name="name">name of the mergefield</param>
        /// <param name="text">text that will replace the mergefield</param>
        /// <param name="textBefore">textformat befor the field</param>
        /// <param name="textAfter">textformat after the field</param>
        public MergeField(string name, string text, string textBefore, string textAfter) {
            this.name = name;
            this.text = text;
            this.textBefore = textBefore;
            this.textAfter = textAfter;
        }

        public MergeField() {

        }

        /// <summary>
        /// returns true if it is such a field
        /// </summary>
        /// <param name="applicationField">field to test</param>
        /// <returns>true if it is such a field</returns>
        public static bool isField(ApplicationField applicationField) {

            // A field counts as a merge field only by its type name, compared case-sensitively.
            return "MERGEFIELD".Equals(applicationField.TypeName);
        }

        /// <summary>
        /// constructs a new merge field from the properties
        /// </summary>
        public TXTextControl.ApplicationField ToField() {
            TXTextControl.ApplicationField applicationField = new TXTextControl.ApplicationField(ApplicationFieldFormat.MergeField,
                                                            "MERGEFIELD", "", null);
            return ToField(applicationField);
        }
        /// <summary>
        /// convert merge field string to merge field
        /// </summary>
        /// <param name="applicationField">text field to use for conversion</param>
        public TXTextControl.ApplicationField ToField(TXTextControl.ApplicationField applicationField) {

            // The displayed text is textBefore + text + textAfter; with name "Ort", before "in ",
            // text "Bonn", after "." the field shows "in Bonn." and its parameters are Ort, \b "in
            // ", \f ".".
            string text = "";
            List<string> parametersArray = new List<string>();

            //name of the field
            parametersArray.Add(name);

            //formating for the textbefore
            if (!String.IsNullOrEmpty(textBefore)) {
                // Quotes inside textBefore or textAfter are not escaped, so such text would end
                // the quoted parameter early when read back by FromField.
                parametersArray.Add(@"\b " + '\u0022' + textBefore + '\u0022');
                text += textBefore;
            }

            //text
            if (!String.IsNullOrEmpty(this.text)) {
                text += this.text;
            }

            //formating textafter
            if (!String.IsNullOrEmpty(textAfter)) {
                parametersArray.Add(@"\f " + '\u0022' + textAfter + '\u0022');
                text += textAfter;
            }

            // Fields are read-only in the editor but can still be deleted as a whole.
            applicationField.Parameters=parametersArray.ToArray();
            applicationField.Text=text;
            //ein mergefeld im text ist nicht editierbar
            applicationField.Editable = false;
            applicationField.Deleteable = true;
            return applicationField;
        }

        /// <summary>
        /// set properties from a textfield with mergefield
        /// </summary>
        /// <param name="applicationField"></param>
        
        public void FromField(TXTextControl.ApplicationField applicationField) {
            // Parameters[0] is always taken as the name; a field with no parameters throws here.
            this.name = applicationField.Parameters[0];
            foreach (string parameter in applicationField.Parameters) {
                if (parameter.StartsWith(@"\b " + '\u0022') && parameter.EndsWith('\u0022'.ToString()))
                {

                    // Substring(4, Length - 5) removes the three-character prefix and its opening
                    // quote, and the closing quote: \b "ab" gives ab.
                    this.textBefore = parameter.Substring(4, parameter.Length - 5);
                    // Line endings are first made \n and then all \r\n, so mixed input becomes
                    // uniformly \r\n and matches the normalised field text below.
                    this.textBefore=this.textBefore.Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
                else if (parameter.StartsWith(@"\f " + '\u0022') && parameter.EndsWith('\u0022'.ToString())) {
                    this.textAfter = parameter.Substring(4, parameter.Length - 5);
                    this.textAfter = this.textAfter.Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
            }
            this.text = applicationField.Text;
            if (!String.IsNullOrEmpty(this.text))
            {
                this.text = this.text.Replace("\r\n", "\n").Replace("\n", "\r\n");
                // The prefix and suffix are removed only when the text still starts or ends with
                // them; if they were edited away the whole text is kept as the value.
                if (!String.IsNullOrEmpty(this.textBefore) && this.text.StartsWith(this.textBefore))
                {
                    this.text = this.text.Substring(this.textBefore.Length);
                }
                if (!String.IsNullOrEmpty(this.textAfter) && this.text.EndsWith(this.textAfter))
                {
                    this.text = this.text.Substring(0, this.text.Length - this.textAfter.Length);
                }
            }

            //ein mergefeld im text ist nicht editierbar
            applicationField.Editable = false;
            applicationField.Deleteable = true;
        }

        /// <summary>
        /// json-like transformation of the object
        /// </summary>
        /// <returns>
        /// string-representation of the field in json-simular style
        /// </returns>
        public override string ToString() {
            return "MergeField(" + name + ", " + text + ", " + textBefore + ", " + textAfter + ")";
        }
    }
}
