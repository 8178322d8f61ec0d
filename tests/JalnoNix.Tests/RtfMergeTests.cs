/*
 * Exercises the process-wide CRtfMerge buffer. Each test clears the singleton, adds RTF or text
 * files and inline text, then reads the merged document back as RTF or as visible plain text.
 * PlainOf checks any RTF by loading it into the same buffer after a Clear, so it discards whatever
 * the test merged before.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace JalnoNix.Tests
{
    /// <summary>The shared RTF buffer CRtfMerge, on the TXTextControl stand-in.</summary>
    public class RtfMergeTests
    {
        private static readonly string NL = Environment.NewLine;

        // Loads the text through a temp file, as CReadXml/CWriteXml do (written with Encoding.Default).
        private static void AddFile(string sP_Text, bool bP_Rtf)
        {
            string sL_File = Path.GetTempFileName();
            try
            {
                // CConvert chooses the file's encoding from the text itself, and the finally block
                // deletes the temp file even when the add throws.
                File.WriteAllText(sL_File, sP_Text, new CConvert().GetStringEncoding(sP_Text));
                if (bP_Rtf) CRtfMerge.getInstance().AddRtfFile(sL_File);
                else CRtfMerge.getInstance().AddTextFile(sL_File);
            }
            finally { File.Delete(sL_File); }
        }

        private static string PlainOf(string sP_Rtf)
        {
            CRtfMerge.getInstance().Clear();
            AddFile(sP_Rtf, true);
            return CRtfMerge.getInstance().ReadPlainText();
        }

        [Fact]
        public void ImportMerge_FragmentsAndHeadingGiveOneDocumentWithBookmarksUnchanged()
        {
            string sL_Tag = new CBookmark("TB1", "Vor", "Nach", "Mitte").WriteTag;
            string sL_Frag1 = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}{\colortbl ;\red255\green0\blue0;}" +
                @"\pard\f0\fs20 Eins " + sL_Tag + @"\par" + NL + "}" + NL;
            string sL_Frag2 = @"{\rtf1\ansi{\fonttbl{\f0 Times;}}\pard Zwei \'e4\par}";
            CRtfMerge m = CRtfMerge.getInstance();

            m.Clear();
            AddFile(sL_Frag1, true);
            m.AddText("Überschrift" + NL);
            AddFile(sL_Frag2, true);
            string sL_Rtf = m.ReadRtf();

            Assert.StartsWith(@"{\rtf1", sL_Rtf);
            // Merging two documents leaves a single \rtf1 header and a single font table.
            Assert.Equal(sL_Rtf.IndexOf(@"{\rtf1"), sL_Rtf.LastIndexOf(@"{\rtf1"));
            Assert.Equal(2, sL_Rtf.Split(new[] { @"\fonttbl" }, StringSplitOptions.None).Length);
            Assert.Contains(@"\pard\f0\fs20 Eins " + sL_Tag + @"\par", sL_Rtf);
            Assert.Contains(@"\pard Zwei \'e4\par", sL_Rtf);
            // The tag from CBookmark("TB1", "Vor", "Nach", "Mitte") reads as "VorMitteNach", and
            // each fragment and the heading end in a line break.
            Assert.Equal("Eins VorMitteNach" + NL + "Überschrift" + NL + "Zwei ä" + NL, PlainOf(sL_Rtf));
        }

        [Fact]
        public void PlainText_GivesVisibleTextOnly()
        {
            string sL_Rtf = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}{\colortbl ;\red0\green0\blue0;}" +
                @"{\*\generator Test;}\uc1\pard\b Gr\'f6\'dfe\b0  {\*\bkmkstart A}\{x\}\\y\line " +
                @"{\field{\*\fldinst{ MERGEFIELD A }}{\fldrslt{Wert}}}\tab \u8364?\par{\pict 0a0b}Ende\par}";

            Assert.Equal("Größe {x}\\y" + NL + "Wert\t€" + NL + "Ende" + NL, PlainOf(sL_Rtf));
        }

        [Fact]
        public void TextFile_BecomesEscapedRtfAndReadsBack()
        {
            string sL_Text = "Maß {1}\\2" + NL + "Zeile\t2";
            CRtfMerge m = CRtfMerge.getInstance();

            m.Clear();
            AddFile(sL_Text, false);
            string sL_Rtf = m.ReadRtf();

            Assert.Contains(@"Ma\u223? \{1\}\\2\par Zeile\tab 2", sL_Rtf);
            Assert.Equal(sL_Text, PlainOf(sL_Rtf));
        }

        [Fact]
        public void DeleteFields_KeepsResultText()
        {
            string sL_Field = new CBookmark("TB7", "Vor ", " Nach", "Mitte").ReadTag;
            string sL_Rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\pard A " + sL_Field + @" Z\par}";
            CRtfMerge m = CRtfMerge.getInstance();

            m.Clear();
            AddFile(sL_Rtf, true);
            m.DeleteFields();
            string sL_Out = m.ReadRtf();

            Assert.DoesNotContain(@"\field", sL_Out);
            Assert.DoesNotContain("MERGEFIELD", sL_Out);
            // The field's result remains as text, and the spaces in "Vor " and " Nach" give "Vor
            // Mitte Nach".
            Assert.Equal("A Vor Mitte Nach Z" + NL, m.ReadPlainText());
        }

        [Fact]
        public void GetTextLen_CountsVisibleTextOnly()
        {
            CRtfMerge m = CRtfMerge.getInstance();

            m.Clear();
            Assert.Equal(0, m.GetTextLen(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\*\bkmkstart X}{\*\bkmkend X}\pard\plain}"));
            m.Clear();
            Assert.Equal(3, m.GetTextLen(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\pard\b a\'e4\u8364?}"));
        }

        [Fact]
        public void AddRtfFile_BrokenRtfThrows()
        {
            CRtfMerge.getInstance().Clear();

            // Both unbalanced braces and text without an RTF header throw a FormatException or a
            // subtype of it.
            Assert.ThrowsAny<FormatException>(() => AddFile(@"{\rtf1\ansi {\b x}", true));
            Assert.ThrowsAny<FormatException>(() => AddFile("kein rtf", true));
        }
    }
}
