/*
 * Wraps one hidden TX Text Control document that callers fill piece by piece with RTF files, plain
 * text and MERGEFIELD fields, then read back whole as RTF or plain text. The control and its load
 * settings sit in static fields. Every document member calls Init first, so they are created on
 * the first such call, whatever member it is. Inserting members write at the current selection, so
 * content builds up in call order until Clear empties it. MergeField converts between a name,
 * text, prefix and suffix and a field's parameter list and displayed text.
 */
using System;
using System.Collections.Generic;
using TXTextControl;

namespace JalnoNix
{
    public class CRtfMerge
    {
        private static bool bG_AssembyAvailable;
        private static object internTextControl;
        private static object ls;
        private static CRtfMerge rtfMergeClass;

        /// <summary>
        /// Creates the shared instance on first call. All state is static, so any instance would
        /// work on the same document anyway.
        /// </summary>
        public static CRtfMerge getInstance()
        {
            if (rtfMergeClass == null)
            {
                rtfMergeClass = new CRtfMerge();
            }
            return rtfMergeClass;
        }

        /// <summary>
        /// Called first by every document member, so the static control and LoadSettings exist
        /// before use. Each is built only while its field is still null, so both are created once
        /// and then reused.
        /// </summary>
        private void Init()
        {
            if (internTextControl == null)
            {

                internTextControl = new TextControl();
                ((TextControl)internTextControl).CreateControl();
            }
            if (ls == null)
            {

                ls = new LoadSettings();
            }
        }

        public bool AssemblyAvailable
        {
            get
            {
                // The backing field is static, so the flag is shared by every instance.
                return bG_AssembyAvailable;
            }
            set
            {
                bG_AssembyAvailable = value;
            }
        }

        public void AddRtfFile(string sP_Filename)   // RTF-Text
        {
            // Selection.Load inserts the file at the current selection instead of replacing the
            // document, so consecutive calls chain files in call order.
            Init();
            ((TextControl)internTextControl).Selection.Load(sP_Filename, StreamType.RichTextFormat, (LoadSettings)ls);
        }

        public void AddTextFile(string sP_Filename)  // Plain-Text
        {
            Init();
            ((TextControl)internTextControl).Selection.Load(sP_Filename, StreamType.PlainText, (LoadSettings)ls);
        }

        /// <summary>
        /// Saves the whole document, as ReadPlainText does: after a load or insert the selection
        /// is empty.
        /// </summary>
        public string ReadRtf()
        {
            Init();
            string txt = "";
            ((TextControl)internTextControl).Save(out txt, StringStreamType.RichTextFormat);
            return txt;
        }

        public void Clear()
        {
            // Moving Selection.Start to 0 after ResetContents puts the caret at the beginning,
            // where the next insert lands.
            Init();
            ((TextControl)internTextControl).ResetContents();
            ((TextControl)internTextControl).Selection.Start = 0;
        }
        public void Append(string sP_Text) 
        {
            Init();
            ((TextControl)internTextControl).Append(sP_Text, StringStreamType.PlainText, AppendSettings.MatchDestination);
        }

        public int AddText(string sP_Text)
        {
            Init();
            ((TextControl)internTextControl).Selection.Text = sP_Text;
            ((TextControl)internTextControl).Select();
            // The whole document's text length is returned, not the length of the inserted string:
            // with "ab" already present, adding "cde" returns 5.
            return ((TextControl)internTextControl).Text.Length;
        }

        /// <summary>
        /// Inserts the string at the selection as text, then returns the entire document saved as
        /// RTF, not just the inserted part.
        /// </summary>
        public string AddRtfText(string sP_Text)
        {
            string txt = "";
            Init();
            ((TextControl)internTextControl).Selection.Text = sP_Text;
            ((TextControl)internTextControl).Select();
            ((TextControl)internTextControl).Save(out txt, StringStreamType.RichTextFormat);
            return txt;
        }

        public int AddFormattedText(string sP_Text, string sP_Format)
        {
            Init();
            ((TextControl)internTextControl).Selection.Text = sP_Text;
            ((TextControl)internTextControl).Select();
            return ((TextControl)internTextControl).Text.Length;
        }

        public int GetTextLen(String sP_Text)
        {
            Init();
            ((TextControl)internTextControl).Selection.Load(sP_Text, StringStreamType.RichTextFormat, (LoadSettings)ls);
            // The loaded RTF stays in the document, and the length counts everything in it,
            // including content added earlier.
            return ((TextControl)internTextControl).Text.Length;
        }

        public string ReadPlainText()
        {
            Init();
            string txt = "";
            ((TextControl)internTextControl).Save(out txt, StringStreamType.PlainText);
            return txt;
        }

        public void DeleteFields()
        {
            Init();
            TextFieldCollection fields = ((TextControl)internTextControl).GetTextFields(TextFieldType.All);
            // The null and count check leaves a document without fields untouched.
            if (fields != null && fields.Count > 0) fields.Clear(true);
        }

        /// <summary>
        /// Returns false instead of throwing when building or inserting the field fails. The
        /// exception is not logged.
        /// </summary>
        public bool AddMergeField(string sP_Name, string sP_Inhalt, string sP_TextBefore, string sP_TextAfter) 
        {
            bool b_Ret_Val = true;
            try
            {
                Init();
                MergeField field = new MergeField(sP_Name, sP_Inhalt, sP_TextBefore, sP_TextAfter);

                ((TextControl)internTextControl).ApplicationFields.Add(field.ToField());
                ((TextControl)internTextControl).Selection.Text = "\n";
            }
            catch (Exception) 
            {
                b_Ret_Val=false;
            }
            return b_Ret_Val;
        }

        public void Visible(bool bP_Visible) 
        { 
            Init();
            ((TextControl)internTextControl).Visible=bP_Visible;
        }
    }

    public class MergeField
    {
        private string name;    
        private string text;
        private string textBefore;
        private string textAfter;

        public MergeField()           // auf jeden Fall den Standard-Parameterlosen-Konstruktor bereitstellen
        {
        }

        public MergeField(string name, string text,  string textBefore, string textAfter)
        {
            this.name = name;
            this.text = text;
            this.textBefore = textBefore;
            this.textAfter = textAfter;
        }

        // Definition der Eigenschaften

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Text          // Der einzig relevante Wert, der im Word-Dokument den Platzhalter ersetzt
        {
            get { return this.text; }
            set { this.text = value; }
        }

        public string TextBefore
        {
            get { return this.textBefore; }
            set { this.textBefore = value; }
        }

        public string TextAfter
        {
            get { return this.textAfter; }
            set { this.textAfter = value; }
        }

        /// <summary>
        /// Case-sensitive comparison; a null TypeName yields false.
        /// </summary>
        public static bool isField(ApplicationField applicationField)
        {
            return "MERGEFIELD".Equals(applicationField.TypeName);
        }

        public ApplicationField ToField()
        {
            // Starts from an empty embedded MERGEFIELD and lets the overload fill in the
            // parameters and text.
            ApplicationField applicationField = new ApplicationField(ApplicationFieldFormat.EMBEDDED, "MERGEFIELD", "", null);
            return ToField(applicationField);
        }

        /// <summary>
        /// Parameters always start with the name, followed by \b "prefix" and \f "suffix" only for
        /// non-empty values. The displayed text is prefix + text + suffix. Example: name Ort,
        /// prefix "in ", text Berlin and suffix "." give the parameters Ort, \b "in ", \f "." and
        /// the text "in Berlin.".
        /// </summary>
        public ApplicationField ToField(ApplicationField applicationField)
        {
            string newText = "";
            List<string> parameterList = new List<string>();
            parameterList.Add(name);
            if (!String.IsNullOrEmpty(textBefore))
            {
                parameterList.Add("\\b \"" + textBefore + "\"");
                newText += textBefore;
            }
            if (!String.IsNullOrEmpty(text))
            {
                newText += text;
            }
            if (!String.IsNullOrEmpty(textAfter))
            {
                parameterList.Add("\\f \"" + textAfter + "\"");
                newText += textAfter;
            }
            applicationField.Parameters = parameterList.ToArray();
            applicationField.Text = newText;
            // Keeps the field text from being edited while still letting it be deleted; FromField
            // sets the same flags.
            applicationField.Editable = false;
            applicationField.Deleteable = true;
            return applicationField;
        }


        /// <summary>
        /// Reverses ToField and takes Parameters[0] as the name. A prefix or suffix with no
        /// matching parameter keeps whatever value this object already had.
        /// </summary>
        public void FromField(ApplicationField applicationField)
        {
            name = applicationField.Parameters[0];
            foreach (string parameter in applicationField.Parameters)
            {
                if (parameter.StartsWith("\\b \"") && parameter.EndsWith("\""))
                {
                    // Substring(4, Length - 5) drops the four-character \b " lead and the closing
                    // quote: \b "in " has length 8 and yields "in ".
                    textBefore = parameter.Substring(4, parameter.Length - 5);
                    // Turning CRLF into LF first and then every LF into CRLF gives uniform CRLF
                    // breaks without doubling the existing ones.
                    textBefore = textBefore.Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
                else if (parameter.StartsWith("\\f \"") && parameter.EndsWith("\""))
                {
                    textAfter = parameter.Substring(4, parameter.Length - 5);
                    textAfter = textAfter.Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
            }
            text = applicationField.Text;
            if (!String.IsNullOrEmpty(text))
            {
                text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
                // The prefix and suffix are cut from the displayed text only when it really starts
                // or ends with them, so "in Berlin." gives back Berlin.
                if (!String.IsNullOrEmpty(textBefore) && text.StartsWith(textBefore))
                {
                    text = text.Substring(textBefore.Length);
                }
                if (!String.IsNullOrEmpty(textAfter) && text.EndsWith(textAfter))
                {
                    text = text.Substring(0, text.Length - textAfter.Length);
                }
            }
            applicationField.Editable = false;
            applicationField.Deleteable = true;
        }

        public override string ToString()
        {
            return "MergeField(" + name + ", " + text + ", " + textBefore + ", " + textAfter + ")";
        }
    }
}
