using System;
using System.Windows.Forms;
using System.Diagnostics;

using TXTextControl;

namespace JalnoNix {
    /// <summary>
    /// RtfMergeClass is used for merging a rtf file and messing with mergeFields
    /// </summary>
    public class CRtfMerge {


        #region Variablen
        /// <summary>
        /// These fields are static, so every CRtfMerge shares one hidden TextControl and one
        /// LoadSettings; content added through one caller stays visible to the next until Clear is
        /// called.
        /// </summary>
        private static bool bG_AssembyAvailable = false;
        private static object internTextControl = null;
        private static object ls = null;
        private static CRtfMerge rtfMergeClass;


        #endregion
        /// <summary>
        /// Lazily creates the single shared instance; there is no locking, so the first call must
        /// come from one thread.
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
        /// initialize the editionwindow of the rtfMerge
        /// </summary>
        private void Init()
        {
            // CreateControl forces the window handle to exist so the control can load and save
            // content without ever being shown.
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

        #region Eigenschaften
        /// <summary>
        /// Ist die ZusatzEngine1 vorhanden
        /// </summary>
        public bool AssemblyAvailable
        {
            get
            {
                return bG_AssembyAvailable;
            }
            set
            {
                bG_AssembyAvailable = value;
            }
        }
        #endregion
        #region RTF-Methoden

        /// <summary>
        /// reads the file with te rtf content
        /// </summary>
        /// <param name="sP_Filename"></param>
        public void AddRtfFile(string sP_Filename)
        {
            // Loads into the current selection, so the file is inserted at the caret rather than
            // replacing the content, unless Clear was called first.
            Init();
            ((TextControl)internTextControl).Selection.Load(sP_Filename, StreamType.RichTextFormat, (LoadSettings)ls);
        }

        /// <summary>
        /// reads the file with te text content
        /// </summary>
        /// <param name="sP_Filename"></param>
        public void AddTextFile(string sP_Filename)
        {
            Init();
            ((TextControl)internTextControl).Selection.Load(sP_Filename, StreamType.PlainText, (LoadSettings)ls);
        }

        /// <summary>
        /// saves the rtf content to a atring
        /// </summary>
        /// <returns></returns>
        public string ReadRtf()
        {
            // Saves the whole document: after a load or insert the selection is empty.
            Init();
            string outStr = "";
            ((TextControl)internTextControl).Save(out outStr, StringStreamType.RichTextFormat);

            return outStr;
        }

        /// <summary>
        /// removes all content in the texteditor
        /// </summary>
        public void Clear()
        {
            // Start is reset to 0 so the next insert begins at the top of the now empty document.
            Init();
            ((TextControl)internTextControl).ResetContents();

            ((TextControl)internTextControl).Selection.Start = 0;
        }

        /// <summary>
        /// adds text on the end of the existing content
        /// </summary>
        /// <param name="sP_Text"></param>
        public void Append(string sP_Text)
        {
            Init();
            ((TextControl)internTextControl).Append(sP_Text, StringStreamType.PlainText, AppendSettings.MatchSourceTextFormat);
        }

        /// <summary>
        /// add Text at the end of the editorcontent
        /// </summary>
        /// <param name="sP_Text"></param>
        /// <returns>text length</returns>
        public int AddText(string sP_Text)
        {
            // Replaces the current selection with the text. Select() only focuses the control;
            // the returned length is the length of the whole document, not of sP_Text.
            Init();
            ((TextControl)internTextControl).Selection.Text = sP_Text;
            ((TextControl)internTextControl).Select();
            return ((TextControl)internTextControl).Text.Length;
        }

        /// <summary>
        /// add Text at the end of the editorcontent and read as Rtf
        /// this useful because of the differents between BR and \r\n
        /// </summary>
        /// <param name="sP_Text"></param>
        /// <returns>rtf content</returns>
        public string AddRtfText(string sP_Text)
        {
            // Going through the control turns plain line breaks into RTF paragraph marks; the
            // whole document is saved, so the returned RTF holds all content, not just sP_Text.
            string outStr = "";
            Init();
            ((TextControl)internTextControl).Selection.Text = sP_Text;
            ((TextControl)internTextControl).Select();
            ((TextControl)internTextControl).Save(out outStr, StringStreamType.RichTextFormat);

            return outStr;
        }

        /// <summary>
        /// add Text at the end of the editorcontent
        /// </summary>
        /// <param name="sP_Text"></param>
        /// <returns>text length</returns>
        public int AddFormattedText(string sP_Text, string sP_Format)
        {
            // sP_Format is not used; this behaves exactly like AddText.
            Init();
            ((TextControl)internTextControl).Selection.Text = sP_Text;
            ((TextControl)internTextControl).Select();
            return ((TextControl)internTextControl).Text.Length;
        }

        /// <summary>
        /// Length of Text in Rtf 
        /// </summary>
        /// <param name="sP_Text"></param>
        /// <returns>text length</returns>
        public int GetTextLen(string sP_Text)
        {
            // sP_Text must be an RTF string; it is loaded into the current selection, so the
            // returned length counts any content already present as well.
            Init();
            ((TextControl)internTextControl).Selection.Load(sP_Text, StringStreamType.RichTextFormat, (LoadSettings)ls);
            return ((TextControl)internTextControl).Text.Length;
        }

        /// <summary>
        /// saves the plaintext content to a atring
        /// </summary>
        /// <returns></returns>
        public string ReadPlainText()
        {
            Init();
            string outStr = "";
            ((TextControl)internTextControl).Save(out outStr, StringStreamType.PlainText);

            return outStr;
        }
        #endregion
        #region SerienBrief-Methoden


        /// <summary>
        /// Delete all Fields in the Editor
        /// </summary>
        public void DeleteFields()
        {
            Init();
            //get all fields
            TextFieldCollection textfields = ((TextControl)internTextControl).GetTextFields(TextFieldType.Field | TextFieldType.ApplicationFieldFormula);
            // Clear(true) removes the fields together with their visible text, not just the field
            // markers.
            if ((textfields != null) && textfields.Count > 0) textfields.Clear(true);
            
        }


        /// <summary>
        /// Füge Merge Field hinzu
        /// </summary>
        /// <param name="sP_Name"></param>
        /// <param name="sP_Inhalt"></param>
        /// <returns></returns>
        public bool AddMergeField(string sP_Name, string sP_Inhalt, string sP_TextBefore, string sP_TextAfter)
        {
            bool bReturn = true;
            try
            {
                Init();
                // The field is added at the caret and a newline is typed after it, so consecutive
                // calls place each merge field on its own line.
                MergeField field = new MergeField(sP_Name, sP_Inhalt, sP_TextBefore, sP_TextAfter);
                ((TextControl)internTextControl).ApplicationFields.Add(field.ToField());
                ((TextControl)internTextControl).Selection.Text = "\n";

            }
            catch (Exception ex)
            {
                // Errors are only written to the debug output; callers learn of a failure only
                // through the false return.
                bReturn = false;
                System.Diagnostics.Debug.WriteLine("AddMergeField " + ex.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// visible or invisible editor
        /// </summary>
        /// <param name="bP_Visible"></param>
        public void Visible(bool bP_Visible)
        {
            Init();
            ((TextControl)internTextControl).Visible = bP_Visible;
        }

        #endregion
    }

}
