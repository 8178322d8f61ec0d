// Stand-in for the outside library TX Text Control (TXTextControl); the README names it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TXTextControl
{
    public enum StreamType { RichTextFormat, PlainText }
    public enum StringStreamType { RichTextFormat, PlainText }
    public enum AppendSettings { MatchDestination }
    [Flags] public enum TextFieldType { All = 0xFF }
    public enum ApplicationFieldFormat { EMBEDDED }

    public class LoadSettings { }

    /// <summary>
    /// A windowless text buffer. Everything loaded or inserted is appended to one document:
    /// RTF bodies are kept as they came, plain text is turned into RTF. Saving gives the whole
    /// document, with one header taken from the first RTF loaded.
    /// </summary>
    public class TextControl
    {
        internal readonly List<string> Bodies = new List<string>();
        internal string Header;
        internal int CodePage = 1252;
        internal int DefaultFont;
        private readonly Selection selection;
        private readonly ApplicationFieldCollection applicationFields;

        public TextControl()
        {
            selection = new Selection(this);
            applicationFields = new ApplicationFieldCollection(this);
        }

        public bool Visible { get; set; }
        public Selection Selection { get { return selection; } }
        public ApplicationFieldCollection ApplicationFields { get { return applicationFields; } }

        public void CreateControl() { }

        /// <summary>Selects the whole document; saving always covers all of it anyway.</summary>
        public void Select() { }

        public void ResetContents()
        {
            Bodies.Clear();
            Header = null;
            CodePage = 1252;
            DefaultFont = 0;
        }

        public string Text { get { return Rtf.ToPlain(SaveRtf()); } }

        public void Append(string text, StringStreamType type, AppendSettings settings)
        {
            Load(text, type == StringStreamType.RichTextFormat);
        }

        public void Save(out string text, StringStreamType type)
        {
            text = type == StringStreamType.RichTextFormat ? SaveRtf() : Text;
        }

        public TextFieldCollection GetTextFields(TextFieldType type)
        {
            return new TextFieldCollection(this);
        }

        internal void Load(string data, bool isRtf)
        {
            if (isRtf) Rtf.Split(this, data);
            else Bodies.Add(Rtf.FromPlain(data));
        }

        internal string SaveRtf()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"{\rtf1\ansi\ansicpg").Append(CodePage).Append(@"\deff").Append(DefaultFont);
            sb.Append(Header ?? @"{\fonttbl{\f0\fswiss Arial;}}");
            foreach (string body in Bodies) sb.Append('{').Append(body).Append('}');
            return sb.Append('}').ToString();
        }
    }

    public class Selection
    {
        private readonly TextControl tx;
        internal Selection(TextControl tx) { this.tx = tx; }

        /// <summary>Kept only as a value: all insertions go to the end of the document.</summary>
        public int Start { get; set; }

        /// <summary>Inserts plain text; reading gives the visible text of the document.</summary>
        public string Text
        {
            get { return tx.Text; }
            set { tx.Load(value ?? "", false); }
        }

        public void Load(string fileName, StreamType type, LoadSettings settings)
        {
            tx.Load(File.ReadAllText(fileName, Encoding.Default), type == StreamType.RichTextFormat);
        }

        public void Load(string data, StringStreamType type, LoadSettings settings)
        {
            tx.Load(data, type == StringStreamType.RichTextFormat);
        }

        public void Save(out string text, StringStreamType type)
        {
            tx.Save(out text, type);
        }
    }

    /// <summary>The field groups ({\field ...}) of the document at the time it was asked for.</summary>
    public class TextFieldCollection
    {
        private readonly TextControl tx;
        internal TextFieldCollection(TextControl tx) { this.tx = tx; }

        public int Count
        {
            get
            {
                int n = 0;
                foreach (string body in tx.Bodies) n += Rtf.Fields(body).Count;
                return n;
            }
        }

        /// <summary>
        /// Removes every field. With keepText the field's result (its visible text) stays in the
        /// document, otherwise it goes with the field.
        /// </summary>
        public void Clear(bool keepText)
        {
            for (int i = 0; i < tx.Bodies.Count; i++)
                tx.Bodies[i] = Rtf.RemoveFields(tx.Bodies[i], keepText);
        }
    }

    public class ApplicationField
    {
        public ApplicationField(ApplicationFieldFormat format, string typeName, string text, string[] parameters)
        {
            Format = format;
            TypeName = typeName;
            Text = text;
            Parameters = parameters;
        }

        public ApplicationFieldFormat Format { get; private set; }
        public string TypeName { get; private set; }
        public string Text { get; set; }
        public string[] Parameters { get; set; }
        public bool Editable { get; set; }
        public bool Deleteable { get; set; }
    }

    public class ApplicationFieldCollection
    {
        private readonly TextControl tx;
        internal ApplicationFieldCollection(TextControl tx) { this.tx = tx; }

        /// <summary>Appends the field as an RTF field group: type name and parameters, then its text.</summary>
        public void Add(ApplicationField field)
        {
            string inst = field.TypeName;
            if (field.Parameters != null) inst += " " + string.Join(" ", field.Parameters);
            tx.Bodies.Add(@"{\field{\*\fldinst{ " + Rtf.FromPlain(inst) + @" }}{\fldrslt{"
                + Rtf.FromPlain(field.Text ?? "") + "}}}");
        }
    }
}
