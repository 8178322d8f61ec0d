/*
 * Runs import and export jobs on a one-item GAEB file and checks how its text markup turns into
 * the stored RTF long text and text-complement rows, and back into XML. Each test instance gets
 * new random file names and deletes both files in Dispose. All tests share /pid=5, so each test
 * imports before it reads or exports. Variants of the base document sG_Lv are made by string
 * Replace on its markup.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace JalnoNix.Tests
{
    /// <summary>
    /// Long texts as RTF (option rtfk on, the default) through the import and export jobs: the toolbox
    /// stand-in turns GAEB text markup into RTF and back, text complements into bookmarks.
    /// </summary>
    public class RtfTextTests : IDisposable
    {
        // Relative lower-case names: COptionen splits the arguments at '/' and lowers /gaeb.
        private readonly string sG_In = "rtf_" + Guid.NewGuid().ToString("N") + ".x83";
        private readonly string sG_Out = "rtf_" + Guid.NewGuid().ToString("N") + ".x83";

        /// <summary>
        /// xUnit creates one instance per test, so each test's files are removed after it.
        /// </summary>
        public void Dispose() { File.Delete(sG_In); File.Delete(sG_Out); }

        /// <summary>
        /// Category 01 with item 0010: one paragraph with a bold span, then one holding a Bidder
        /// complement with caption, body and tail, plus an outline text.
        /// </summary>
        private const string sG_Lv =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<GAEB xmlns=""http://www.gaeb.de/GAEB_DA_XML/DA83/3.2"">
  <GAEBInfo><Version>3.2</Version><ProgSystem>Test</ProgSystem></GAEBInfo>
  <Award><DP>83</DP>
    <BoQ ID=""B1"">
      <BoQInfo><Name>LV</Name>
        <BoQBkdn><Type>BoQLevel</Type><Length>2</Length><Num>Yes</Num></BoQBkdn>
        <BoQBkdn><Type>Item</Type><Length>4</Length><Num>Yes</Num></BoQBkdn>
      </BoQInfo>
      <BoQBody>
        <BoQCtgy ID=""C1"" RNoPart=""01""><LblTx><p><span>Rohbau</span></p></LblTx>
          <BoQBody><Itemlist>
            <Item ID=""I1"" RNoPart=""0010""><Qty>2</Qty><QU>St</QU><Description><CompleteText>
              <DetailTxt><Text>
                <p><span>Tür liefern, </span><span style=""font-weight:bold;"">feuerhemmend</span></p>
                <p><span>Fabrikat: </span><TextComplement Kind=""Bidder"" MarkLbl=""1""><ComplCaption><p><span>Hersteller </span></p></ComplCaption><ComplBody><p><span>.....</span></p></ComplBody><ComplTail><p><span> oder gleichwertig</span></p></ComplTail></TextComplement></p>
              </Text></DetailTxt>
              <OutlineText><OutlTxt><TextOutlTxt><p><span>Tür</span></p></TextOutlTxt></OutlTxt></OutlineText>
            </CompleteText></Description></Item>
          </Itemlist></BoQBody>
        </BoQCtgy>
      </BoQBody>
    </BoQ>
  </Award>
</GAEB>";

        [Fact]
        public void ImportAndExport_LongTextWithBoldUmlautAndBidderComplement_RoundTrips()
        {
            File.WriteAllText(sG_In, sG_Lv);
            Assert.Equal(0, Job.Run("/pid=5", "/do=import", "/gaeb=" + sG_In));

            CGaeb g = Job.Rows();
            string sL_Rtf = Assert.Single(g.LpoTable.Select())["l_lpo_langtext"].ToString();
            Assert.StartsWith(@"{\rtf1", sL_Rtf);
            // ü is stored as \'fc and the bold span as a {\b ...} group, and the paragraph ends in
            // \par.
            Assert.Contains(@"T\'fcr liefern, {\b feuerhemmend}\par", sL_Rtf);
            // The complement becomes MERGEFIELD TB1, with the caption after \\b and the tail after
            // \\f. Caption, body and tail together form the field result.
            Assert.Contains(@"Fabrikat: {\field{\*\fldinst{ MERGEFIELD TB1 \\b ""Hersteller "" \\f "" oder gleichwertig"" }}{\fldrslt{Hersteller ..... oder gleichwertig}}}", sL_Rtf);
            // Complements are kept as fields, not as bookmarks.
            Assert.DoesNotContain("bkmk", sL_Rtf);
            // The complement's parts are stored separately in one texterg row with id TB1.
            DataRow r = Assert.Single(g.TextergTable.Select());
            Assert.Equal("TB1", r["c_texterg_id"]);
            Assert.Equal("Hersteller ", r["c_texterg_caption"]);
            Assert.Equal(".....", r["l_texterg_body"]);
            Assert.Equal(" oder gleichwertig", r["c_texterg_tail"]);

            Assert.Equal(0, Job.Run("/pid=5", "/do=export", "/art=XML3.2", "/gaeb=" + sG_Out));

            XNamespace ns = "http://www.gaeb.de/GAEB_DA_XML/DA83/3.2";
            XElement clText = XDocument.Load(sG_Out).Descendants(ns + "DetailTxt").Single().Element(ns + "Text");
            XElement[] aL_P = clText.Elements(ns + "p").ToArray();
            // The export rebuilds the two paragraphs, with the bold style on the last span and the
            // complement with its kind, label and three parts.
            Assert.Equal(2, aL_P.Length);
            Assert.Equal("Tür liefern, feuerhemmend", aL_P[0].Value);
            Assert.Equal("font-weight:bold;", (string)aL_P[0].Elements(ns + "span").Last().Attribute("style"));
            XElement tc = aL_P[1].Element(ns + "TextComplement");
            Assert.Equal("Bidder", (string)tc.Attribute("Kind"));
            Assert.Equal("1", (string)tc.Attribute("MarkLbl"));
            Assert.Equal("Hersteller ", tc.Element(ns + "ComplCaption").Value);
            Assert.Equal(".....", tc.Element(ns + "ComplBody").Value);
            Assert.Equal(" oder gleichwertig", tc.Element(ns + "ComplTail").Value);
            Assert.Equal("Fabrikat: ", aL_P[1].Elements(ns + "span").First().Value);
        }

        [Fact]
        public void Import_OwnerComplementBetweenTextsAndFontOption_GiveFieldParagraphAndFont()
        {
            // Puts an italic and underlined span, a br and a second span into a new first Text,
            // then an Owner complement with MarkLbl 2 and two body paragraphs before the original
            // Text.
            File.WriteAllText(sG_In, sG_Lv.Replace("<DetailTxt><Text>", "<DetailTxt><Text><p><span style=\"font-style:italic; text-decoration:underline;\">Vor</span><br/><span>satz</span></p></Text>" +
                "<TextComplement Kind=\"Owner\" MarkLbl=\"2\"><ComplBody><p><span>a</span></p><p><span>b</span></p></ComplBody></TextComplement><Text>"));
            // /font=Courier New;12 sets the font table entry and \fs24, since RTF counts font size
            // in half points.
            Assert.Equal(0, Job.Run("/pid=5", "/do=import", "/font=Courier New;12", "/gaeb=" + sG_In));

            CGaeb g = Job.Rows();
            string sL_Rtf = Assert.Single(g.LpoTable.Select())["l_lpo_langtext"].ToString();
            // Each paragraph restarts with \pard\plain\f0\fs24, br becomes \line, and the Owner
            // complement becomes MERGEFIELD TA2 with a line break as its \\b text.
            Assert.Contains(@"{\fonttbl{\f0\fnil\fcharset0 Courier New;}}\pard\plain\f0\fs24 {\i\ul Vor}\line satz\par\pard\plain\f0\fs24 {\field{\*\fldinst{ MERGEFIELD TA2 \\b """ + Environment.NewLine + @""" ", sL_Rtf);
            // The body's two paragraphs appear as a\par b between line breaks in the field result,
            // followed by \par and the original text.
            Assert.Contains(@"{\fldrslt{" + Environment.NewLine + @"a\par b" + Environment.NewLine + @"}}}\par\pard\plain\f0\fs24 T\'fcr liefern", sL_Rtf);
            Assert.Contains("MERGEFIELD TB1", sL_Rtf);
            DataRow[] aL_Rows = g.TextergTable.Select("", "c_texterg_id");
            // Both complements get a row, and sorting by id puts TA2 before TB1.
            Assert.Equal(new[] { "TA2", "TB1" }, aL_Rows.Select(r => r["c_texterg_id"].ToString()));
            // Body paragraphs are joined with CR LF, and the missing caption is stored as an empty
            // string.
            Assert.Equal("a\r\nb", aL_Rows[0]["l_texterg_body"]);
            Assert.Equal("", aL_Rows[0]["c_texterg_caption"]);

            Assert.Equal(0, Job.Run("/pid=5", "/do=export", "/art=XML3.2", "/gaeb=" + sG_Out));

            XNamespace ns = "http://www.gaeb.de/GAEB_DA_XML/DA83/3.2";
            XElement tc = XDocument.Load(sG_Out).Descendants(ns + "TextComplement").First();
            Assert.Equal("Owner", (string)tc.Attribute("Kind"));
            Assert.Equal("2", (string)tc.Attribute("MarkLbl"));
            // An Owner complement with empty caption and tail is written without those elements,
            // and its body comes back as one paragraph of span, br, span.
            Assert.Null(tc.Element(ns + "ComplCaption"));
            Assert.Null(tc.Element(ns + "ComplTail"));
            Assert.Equal(new[] { "span", "br", "span" }, tc.Element(ns + "ComplBody").Element(ns + "p").Elements().Select(e => e.Name.LocalName));
        }

        [Fact]
        public void ExportAsPlainText_LeavesNoTempFileBehind()
        {
            // A random mark makes the file search below match only text from this test.
            string sL_Mark = Guid.NewGuid().ToString("N");
            File.WriteAllText(sG_In, sG_Lv.Replace("feuerhemmend", sL_Mark));
            Assert.Equal(0, Job.Run("/pid=5", "/do=import", "/gaeb=" + sG_In));
            // /nortfk exports the long text as plain text.
            Assert.Equal(0, Job.Run("/pid=5", "/do=export", "/nortfk", "/art=XML3.2", "/gaeb=" + sG_Out));

            Assert.Contains(sL_Mark, File.ReadAllText(sG_Out));
            // Other programs use the temp folder too: only a file holding this text counts.
            Func<string, bool> fL_HasMark = f => { try { return File.ReadAllText(f).Contains(sL_Mark); } catch (IOException) { return false; } };
            // A tmp*.tmp file still holding the mark would be one this export left behind; files
            // that cannot be read count as not holding it.
            Assert.DoesNotContain(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp"), f => fL_HasMark(f));
        }

        [Fact]
        public void Import_ReferenceTextsPerformanceDescriptionAndHints_KeepEveryText()
        {
            string sL_Text = "<Description><CompleteText><DetailTxt><Text><p>{0}</p></Text></DetailTxt></CompleteText></Description>";
            // Adds to category 01 a Remark before the items, performance description P1, item 0020
            // referring to it and item 0030 with a RefDescr. Then adds category 02 with two items,
            // an empty Remark between them and a hint Remark after them.
            File.WriteAllText(sG_In, sG_Lv.Replace("<Itemlist>", "<Remark>" + string.Format(sL_Text, "Vorbemerkung") + "</Remark><Itemlist>" +
                "<PerfDescr ID=\"P1\"><PerfNo>1</PerfNo><PerfLbl>Beton</PerfLbl>" + string.Format(sL_Text, "C25/30") + "</PerfDescr>" +
                "<Item ID=\"I2\" RNoPart=\"0020\"><Qty>1</Qty><QU>m3</QU><RefPerfNo IDRef=\"P1\"/>" + string.Format(sL_Text, "Wand") + "</Item>" +
                "<Item ID=\"I3\" RNoPart=\"0030\"><Qty>1</Qty><QU>m3</QU><RefDescr>Ref</RefDescr>" + string.Format(sL_Text, "Decke") + "</Item>")
                .Replace("</BoQCtgy>", "</BoQCtgy><BoQCtgy ID=\"C2\" RNoPart=\"02\"><BoQBody><Itemlist><Item RNoPart=\"0010\"><Qty>1</Qty></Item>" +
                "<Remark><Description/></Remark><Item RNoPart=\"0020\"><Qty>1</Qty></Item><Remark>" + string.Format(sL_Text, "Hinweis") + "</Remark></Itemlist></BoQBody></BoQCtgy>"));
            Assert.Equal(0, Job.Run("/pid=5", "/do=import", "/gaeb=" + sG_In));

            CGaeb g = Job.Rows();
            // The item referring to P1 gets the description's heading with its number and label
            // before its own text, and the item with RefDescr gets a reference heading before its
            // own.
            string[] aL_Items = g.LpoTable.Select("", "lpo_nummer").Select(r => r["l_lpo_langtext"].ToString()).ToArray();
            Assert.Contains("hrungsbeschreibung 1 (Beton)", aL_Items[0]);
            Assert.Contains("Wand", aL_Items[0]);
            Assert.Contains("Bezugsbeschreibung", aL_Items[1]);
            Assert.Contains("Decke", aL_Items[1]);
            // Title forewords are sorted by title number, and the first one gathers the Remark and
            // the whole performance description P1.
            string[] aL_Titles = g.TitTable.Select("", "tit_nummer").Select(r => r["l_tit_tvor"].ToString()).ToArray();
            Assert.Contains("Vorbemerkung", aL_Titles[0]);
            Assert.Contains("hrungsbeschreibung 1 (Beton)", aL_Titles[0]);
            Assert.Contains("C25/30", aL_Titles[0]);
            // A title whose only text is the hint after its items.
            Assert.StartsWith(@"{\rtf1", aL_Titles[1]);
            // The hint names the item it follows, 02.0020.
            Assert.Contains("Position 02.0020", aL_Titles[1]);
            Assert.Contains("Hinweis", aL_Titles[1]);
        }

        [Fact]
        public void Export_EditorRtfOfForewordAndItem_GivesParagraphsBreaksStylesAndCharacters()
        {
            File.WriteAllText(sG_In, sG_Lv);
            Assert.Equal(0, Job.Run("/pid=5", "/do=import", "/gaeb=" + sG_In));
            // As the editor saves them: the foreword of the title and the item's long text, no complements left.
            string sL_Rtf = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss\fcharset0 Arial;}{\f1\froman Times;}}{\colortbl ;\red255\green0\blue0;}" +
                @"{\*\generator Editor;}{\info{\title x}}\viewkind4\uc1\pard\plain\f0\fs20 Ma\'dfe {\i kursiv} \ul unter\ulnone\line 5 \u8364? netto\par" + Environment.NewLine +
                @"\pard\plain\f1\fs20\b Fett\b0  \{x\}\par}";
            CTableView v = new CTableView("5");
            // Complement rows are deleted so that the long texts hold no fields. The same RTF then
            // goes into every item and title row of pid 5, with quotes doubled for the SQL literal
            // and i_gaeb_2 set to its length; Create returns 0 on success.
            Assert.Equal(0, v.Create("DELETE FROM te_gaeb WHERE c_gaeb_table = 'pe_texterg'"));
            Assert.Equal(0, v.Create(string.Format("UPDATE te_gaeb SET l_gaeb_1 = '{0}', i_gaeb_2 = {1} WHERE c_gaeb_table IN ('pe_lpo', 'pe_tit')", sL_Rtf.Replace("'", "''"), sL_Rtf.Length)));

            Assert.Equal(0, Job.Run("/pid=5", "/do=export", "/art=XML3.2", "/gaeb=" + sG_Out));

            XNamespace ns = "http://www.gaeb.de/GAEB_DA_XML/DA83/3.2";
            XDocument d = XDocument.Load(sG_Out, LoadOptions.PreserveWhitespace);   // keeps the span holding one blank
            XElement[] aL_Texts = d.Descendants(ns + "DetailTxt").Select(e => e.Element(ns + "Text")).ToArray();
            Assert.Equal(2, aL_Texts.Length);   // the foreword as Remark, then the item
            Assert.Single(aL_Texts[0].Ancestors(ns + "Remark"));
            foreach (XElement t in aL_Texts)
            {
                XElement[] aL_P = t.Elements(ns + "p").ToArray();
                Assert.Equal(2, aL_P.Length);
                Assert.Equal(new[] { "Maße |", "kursiv|font-style:italic;", " |", "unter|text-decoration:underline;", "|br", "5 € netto|" },
                    aL_P[0].Elements().Select(e => e.Name.LocalName == "br" ? "|br" : e.Value + "|" + (string)e.Attribute("style")));
                // \b0 ends the bold run, and the escaped braces come out as the literal " {x}".
                Assert.Equal(new[] { "Fett|font-weight:bold;", " {x}|" }, aL_P[1].Elements().Select(e => e.Value + "|" + (string)e.Attribute("style")));
            }
        }
    }
}
