/*
 * Drives the program's command-line jobs end to end. Each test builds arguments, Job.Run parses
 * them into the static COptionen state and constructs Form1, which runs the job, and the result
 * code is read from the static CGlobal.Error. Job.Rows then loads through CGaeb the tables that
 * the job left for the parsed /pid. Options and error code are process-wide, so Job.Options
 * re-initialises the options and clears the error before every run. Most tests use /pid values
 * that no other test uses. Many tests chain jobs (import, export, re-import) and compare what the
 * imports stored.
 */
using System;
using System.Data;
using System.IO;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Gaeb;
using Xunit;

namespace JalnoNix.Tests
{
    /// <summary>
    /// Runs a job as Program.Main does: options parsed, then Form1 (silent: the job runs in its
    /// constructor). The database is stubs/sql.ini's TEAMBAU, a SQLite file in the working folder.
    /// </summary>
    internal static class Job
    {
        /// <summary>
        /// The fixed entries come first, so the caller's options follow /protdir=. in the list. A
        /// parse failure fails the test with COptionen.Error as its message. The complete list is
        /// returned because Form1 is constructed with that same list.
        /// </summary>
        public static string[] Options(params string[] aP_Args)
        {
            string[] aL_Args = new[] { "JalnoNix.exe", "/protdir=." }.Concat(aP_Args).ToArray();
            COptionen.stcG_Optionen.Init();
            Assert.True(COptionen.Fkt_Optionen(aL_Args), COptionen.Error);
            // The RTF merge buffer is one process-wide instance, and it is marked available before
            // every job so that each run starts with the same setting.
            CRtfMerge.getInstance().AssemblyAvailable = true;
            // Run reports CGlobal.Error after the job, so a code left by an earlier test is
            // cleared here first.
            CGlobal.Error = CGlobal.ERR_NONE;
            // The log is set up once for the process, and later runs reuse it.
            if (CGlobal.clLog == null)
                CGlobal.Init();
            return aL_Args;
        }

        /// <summary>Silent run of a job; gives the return code.</summary>
        public static int Run(params string[] aP_Args)
        {
            // Every job runs silent and reads sql.ini; the caller's /do, /pid, /gaeb and other
            // options follow these two.
            string[] aL_Args = Options(new[] { "/silent", "/ini=sql.ini" }.Concat(aP_Args).ToArray());
            // In silent mode the job runs inside the constructor, so the form is disposed at once
            // without being shown, and the outcome is read from the static error code.
            new Form1(aL_Args).Dispose();
            return CGlobal.Error;
        }

        /// <summary>The rows of the views of the current /pid.</summary>
        public static CGaeb Rows()
        {
            CGaeb clL_Gaeb = new CGaeb();
            // FillDataset reads the rows of the /pid parsed last, so Rows must come after the Run
            // whose data a test checks.
            Assert.True(clL_Gaeb.FillDataset(), clL_Gaeb.Error);
            return clL_Gaeb;
        }
    }

    public class JobTests
    {
        private static string[] Items(CGaeb clP_Gaeb)
        {
            // Sorted by lpo_nummer, with ordinal, short text, unit and quantity joined by single
            // blanks, e.g. "01.0020 Baugrube ausheben m3 180.5".
            return clP_Gaeb.LpoTable.Select("", "lpo_nummer").Select(r => r["c_lpo_ordnung"] + " " + r["c_lpo_ktext01"] + " " + r["c_lpo_einheit"] + " " + r["r_lpo_blankmenge"]).ToArray();
        }

        /// <summary>A quantity take-off (phase 31) with the given breakdown and body.</summary>
        private static string X31(string sP_Bkdn, string sP_Body)
        {
            // The breakdown goes straight into BoQ ahead of BoQBody, and the body fills BoQBody,
            // so callers pass BoQBkdn elements and BoQCtgy/Itemlist markup.
            return @"<?xml version=""1.0"" encoding=""utf-8""?>
<GAEB xmlns=""http://www.gaeb.de/GAEB_DA_XML/DA31/3.2""><GAEBInfo><Version>3.2</Version><ProgSystem>Test</ProgSystem></GAEBInfo>
  <QtyDeterm><DP>31</DP><QtyDetermInfo><MethodDescription>REB23003-2009</MethodDescription><OrdDescr>Aufmass</OrdDescr></QtyDetermInfo>
    <BoQ>" + sP_Bkdn + "<BoQBody>" + sP_Body + "</BoQBody></BoQ></QtyDeterm></GAEB>";
        }

        private static string X31Item(string sP_RNoPart, string sP_RNoIndex, string sP_Row)
        {
            // Each item holds exactly one QTakeoff row. RNoIndex is always written, so an empty
            // index gives RNoIndex="".
            return string.Format("<Item RNoPart=\"{0}\" RNoIndex=\"{1}\"><QtyDeterm><QDetermItem><QTakeoff Row=\"{2}\"/></QDetermItem></QtyDeterm></Item>", sP_RNoPart, sP_RNoIndex, sP_Row);
        }

        [Fact]
        public void InitTable_CreatesTableAndEmptyViews()
        {
            // For a new pid, inittable leaves the views in place but without rows.
            Assert.Equal(0, Job.Run("/do=inittable", "/pid=21"));
            CGaeb clL_Gaeb = Job.Rows();
            Assert.Empty(clL_Gaeb.LvsTable.Rows);
            Assert.Empty(clL_Gaeb.InfoTable.Rows);
        }

        [Fact]
        public void Import_FillsLvTitlesItemsAndInfo()
        {
            Assert.Equal(0, Job.Run("/do=import", "/pid=22", "/gaeb=rohbau.x83"));
            CGaeb clL_Gaeb = Job.Rows();
            Assert.Equal("Rohbauarbeiten Lagerhalle", Assert.Single(clL_Gaeb.LvsTable.Select())["c_lvs_bezeich"]);
            Assert.Equal(new[] { "01 Erdarbeiten", "02 Betonarbeiten" }, clL_Gaeb.TitTable.Select().Select(r => r["c_tit_ordnung"] + " " + r["c_tit_bezeich"]));
            Assert.Equal(5, Items(clL_Gaeb).Length);
            // Index 1 of the sorted list is the second item; its quantity 180.5 and unit m3 come
            // from the file.
            Assert.Equal("01.0020 Baugrube ausheben m3 180.5", Items(clL_Gaeb)[1]);
            // The fourth item by number carries this phrase in its long text.
            Assert.Contains("Bodenplatte d = 20 cm", clL_Gaeb.LpoTable.Select("", "lpo_nummer")[3]["l_lpo_langtext"].ToString());
            Assert.Equal("GAEBDAXML", Assert.Single(clL_Gaeb.InfoTable.Select())["FileType"]);
        }

        [Fact]
        public void Info_WritesTheInfoRowOnly()
        {
            // The info job reads the file but writes only the info row, so the LV, title and item
            // tables stay empty.
            Assert.Equal(0, Job.Run("/do=info", "/pid=23", "/gaeb=rohbau.x83"));
            CGaeb clL_Gaeb = Job.Rows();
            Assert.Equal("83", Assert.Single(clL_Gaeb.InfoTable.Select())["Kennung"]);
            Assert.Empty(clL_Gaeb.LvsTable.Rows);
            Assert.Empty(clL_Gaeb.TitTable.Rows);
            Assert.Empty(clL_Gaeb.LpoTable.Rows);
        }

        [Fact]
        public void Export_WritesAFileThatImportsToTheSameItems()
        {
            // Deleting first means the checks below read this run's output rather than a file left
            // by an earlier run.
            File.Delete("export.x83");
            Assert.Equal(0, Job.Run("/do=import", "/pid=24", "/gaeb=rohbau.x83"));
            string[] aL_Items = Items(Job.Rows());
            Assert.Equal(0, Job.Run("/do=export", "/pid=24", "/art=XML3.2", "/gaeb=export.x83"));
            Assert.Contains("http://www.gaeb.de/GAEB_DA_XML/DA83/3.2", File.ReadAllText("export.x83"));
            // The export cuts the LV name to eight characters: "Rohbauarbeiten Lagerhalle" becomes
            // "Rohbauar".
            Assert.Contains("<Name>Rohbauar</Name>", File.ReadAllText("export.x83"));
            // Re-importing under a fresh pid and comparing with the first import's items checks
            // that export and import agree item for item.
            Assert.Equal(0, Job.Run("/do=import", "/pid=25", "/gaeb=export.x83"));
            Assert.Equal(aL_Items, Items(Job.Rows()));
        }

        [Fact]
        public void Export_StlbItemKeepsItsCatalogueAndIds()
        {
            Assert.Equal(0, Job.Run("/do=import", "/pid=40", "/gaeb=rohbau.x83"));
            CDbColumn clL_Stlb = new CDbColumn();
            // Binds an STLBBau fragment holding a catalogue and ids as the text parameter
            // :l_gaeb_2.
            clL_Stlb.Add("l_gaeb_2", OdbcType.Text, @"<STLBBau xmlns=""http://www.gaeb.de/GAEB_DA_XML/200407"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">" +
                "<STLBBauCtlg><CtlgName>STLB-Bau 012</CtlgName><Group>3</Group></STLBBauCtlg>" +
                "<STLBBauID><ArtChrIdent>11</ArtChrIdent><ArtChIdx>2</ArtChIdx><ChVIdent>3</ChVIdent></STLBBauID></STLBBau>");
            // Changes item 01.0010 directly in te_gaeb40, setting c_gaeb_14 to 'S' and l_gaeb_2 to
            // the fragment; Execute returns an empty string when the statement succeeds.
            Assert.Equal("", new CDB().Execute(clL_Stlb, "UPDATE te_gaeb40 SET c_gaeb_14 = 'S', l_gaeb_2 = :l_gaeb_2 WHERE c_gaeb_table = 'pe_lpo' AND c_gaeb_1 = '01.0010'"));

            Assert.Equal(0, Job.Run("/do=export", "/pid=40", "/art=XML3.2", "/gaeb=stlb.x83"));
            string sL_Xml = File.ReadAllText("stlb.x83");
            Assert.Contains("<CtlgName>STLB-Bau 012</CtlgName>", sL_Xml);
            Assert.Contains("<ArtChrIdent>11</ArtChrIdent>", sL_Xml);
        }

        [Fact]
        public void Export_SubRowBecomesSubDescriptionOfItsItemWithItsPrice()
        {
            // No titles: in phase 84 (PSP) the positions then go through the LPO rows as well.
            File.WriteAllText("unterzeile.x83", @"<?xml version=""1.0"" encoding=""utf-8""?>
<GAEB xmlns=""http://www.gaeb.de/GAEB_DA_XML/DA83/3.2""><GAEBInfo><Version>3.2</Version><ProgSystem>Test</ProgSystem></GAEBInfo>
  <Award><DP>83</DP><BoQ ID=""B1""><BoQInfo><Name>LV</Name><BoQBkdn><Type>Item</Type><Length>4</Length></BoQBkdn></BoQInfo><BoQBody><Itemlist>
    <Item ID=""I1"" RNoPart=""0010""><Qty>2</Qty><QU>St</QU><Description><CompleteText><OutlineText><OutlTxt><TextOutlTxt><p>Tür</p></TextOutlTxt></OutlTxt></OutlineText></CompleteText></Description>
      <SubDescr><SubDNo>1</SubDNo><Qty>5</Qty><QU>m</QU><UP>12.5</UP><Description><CompleteText><OutlineText><OutlTxt><TextOutlTxt><p>Zarge</p></TextOutlTxt></OutlTxt></OutlineText></CompleteText></Description></SubDescr></Item>
    <Item ID=""I2"" RNoPart=""0020""><Qty>3</Qty><QU>m2</QU><Description><CompleteText><OutlineText><OutlTxt><TextOutlTxt><p>Wand</p></TextOutlTxt></OutlTxt></OutlineText></CompleteText></Description></Item>
  </Itemlist></BoQBody></BoQ></Award></GAEB>");
            Assert.Equal(0, Job.Run("/do=import", "/pid=30", "/gaeb=unterzeile.x83"));
            // The same pid is exported with /phase=84, which gives the DA84 namespace read below.
            Assert.Equal(0, Job.Run("/do=export", "/pid=30", "/phase=84", "/art=XML3.2", "/gaeb=unterzeile.x84"));

            XNamespace ns = "http://www.gaeb.de/GAEB_DA_XML/DA84/3.2";
            XElement[] aL_Items = XDocument.Load("unterzeile.x84").Descendants(ns + "Item").ToArray();
            Assert.Equal(new[] { "0010", "0020" }, aL_Items.Select(i => (string)i.Attribute("RNoPart")));
            // The first item has exactly one sub-description, and it keeps number 1, quantity 5,
            // unit m and unit price 12.5 as imported.
            XElement clSub = Assert.Single(aL_Items[0].Elements(ns + "SubDescr"));
            Assert.Equal(new[] { "1", "5", "m", "12.5" }, new[] { "SubDNo", "Qty", "QU", "UP" }.Select(n => (string)clSub.Element(ns + n)));
        }

        [Fact]
        public void Export_PspItemsKeepQuantityAndUnit()
        {
            // Phase 85 stores PSP and LPO rows; phase 84 writes its items from the PSP rows.
            File.WriteAllText("rohbau.x85", File.ReadAllText("rohbau.x83").Replace("DA83", "DA85").Replace("<DP>83</DP>", "<DP>85</DP>"));
            // Importing the file as phase 85 stores the rows that the phase 84 export reads.
            Assert.Equal(0, Job.Run("/do=import", "/pid=31", "/gaeb=rohbau.x85"));
            Assert.Equal(0, Job.Run("/do=export", "/pid=31", "/phase=84", "/art=XML3.2", "/gaeb=psp.x84"));

            XNamespace ns = "http://www.gaeb.de/GAEB_DA_XML/DA84/3.2";
            // Each of the five items, in document order, keeps its quantity and unit, e.g. 180.5
            // m3 for the second.
            Assert.Equal(new[] { "250 m2", "180.5 m3", "42 m3", "310 m2", "1 psch" },
                XDocument.Load("psp.x84").Descendants(ns + "Item").Select(i => (string)i.Element(ns + "Qty") + " " + (string)i.Element(ns + "QU")));
        }

        [Fact]
        public void Import_AfterAFailedImport_ReadsTheNextFileWhole()
        {
            // Keeps only the first 600 characters of a valid file, which gives a cut-off document.
            File.WriteAllText("kaputt.x83", File.ReadAllText("rohbau.x83").Substring(0, 600));
            Assert.Equal(CGlobal.ERR_GAEB_ERROR, Job.Run("/do=import", "/pid=43", "/gaeb=kaputt.x83"));
            // The same pid is imported again: the full file imports cleanly and all five items are
            // stored, so nothing from the failed read carries over.
            Assert.Equal(0, Job.Run("/do=import", "/pid=43", "/gaeb=rohbau.x83"));
            Assert.Equal(5, Items(Job.Rows()).Length);
        }

        [Fact]
        public void Import_ItemWithCostSharesSplitAndSubDescriptions_KeepsEachRowItsOwnValues()
        {
            File.WriteAllText("unterpos.x83", @"<?xml version=""1.0"" encoding=""utf-8""?>
<GAEB xmlns=""http://www.gaeb.de/GAEB_DA_XML/DA83/3.2""><GAEBInfo><Version>3.2</Version><ProgSystem>Test</ProgSystem></GAEBInfo>
  <Award><DP>83</DP><BoQ ID=""B1""><BoQInfo><Name>LV</Name>
    <BoQBkdn><Type>BoQLevel</Type><Length>2</Length></BoQBkdn><BoQBkdn><Type>Item</Type><Length>4</Length></BoQBkdn>
    <NoUPComps>2</NoUPComps><LblUPComp1>Lohnkst</LblUPComp1><LblUPComp2>Matkst</LblUPComp2>
    <Ctlg><CtlgID>K1</CtlgID><CtlgType>locality</CtlgType><CtlgName>Raum</CtlgName></Ctlg></BoQInfo>
    <BoQBody><BoQCtgy RNoPart=""01""><BoQBody><Itemlist><Item RNoPart=""0010""><Qty>2</Qty><QU>St</QU><UPComp1>10</UPComp1><UPComp2>5</UPComp2>
      <QtySplit><Qty>2</Qty><CtlgAssign><CtlgID>K1</CtlgID></CtlgAssign></QtySplit>
      <SubDescr><SubDNo>1</SubDNo><Qty>1</Qty><QU>St</QU><Description><CompleteText><DetailTxt><Text><p>Teil eins</p></Text>
        <TextComplement Kind=""Bidder"" MarkLbl=""1""><ComplBody><p>...</p></ComplBody></TextComplement></DetailTxt></CompleteText></Description></SubDescr>
      <SubDescr><SubDNo>2</SubDNo><Qty>1</Qty><QU>St</QU><Description><CompleteText><DetailTxt><Text><p>Teil zwei</p></Text></DetailTxt></CompleteText></Description></SubDescr>
    </Item></Itemlist></BoQBody></BoQCtgy></BoQBody></BoQ></Award></GAEB>");
            Assert.Equal(0, Job.Run("/do=import", "/pid=44", "/gaeb=unterpos.x83"));
            CGaeb clL_Gaeb = Job.Rows();
            // Sorted by item number, then by the sub-row counter i_lpo_uposlfd.
            DataRow[] aL_Rows = clL_Gaeb.LpoTable.Select("", "lpo_nummer, i_lpo_uposlfd");
            // The item row comes first with an empty art, then its two sub-descriptions with art
            // U.
            Assert.Equal(new[] { "", "U", "U" }, aL_Rows.Select(r => r["c_lpo_art"].ToString()));
            Assert.Equal(3, aL_Rows.Select(r => r["lpo_nummer"]).Distinct().Count());
            // The split belongs to the item, the labour share to the item alone.
            Assert.Equal(aL_Rows[0]["lpo_nummer"], Assert.Single(clL_Gaeb.AppTable.Select())["lpo_nummer"]);
            // UPComp1 of 10 (labelled Lohnkst) lands on the item, and both sub rows hold 0.
            Assert.Equal(new[] { 10.0, 0.0, 0.0 }, aL_Rows.Select(r => Convert.ToDouble(r["r_lpo_lohnkst"])));
            // Each sub-description has its own long text, also next to a text complement.
            Assert.Contains("Teil eins", aL_Rows[1]["l_lpo_langtext"].ToString());
            Assert.Contains("Teil zwei", aL_Rows[2]["l_lpo_langtext"].ToString());
            // The second sub row's text holds none of the first one's.
            Assert.DoesNotContain("Teil eins", aL_Rows[2]["l_lpo_langtext"].ToString());
        }

        [Fact]
        public void QuantityTakeoff_ImportsWithoutErrorsAndExportsAsPhase31()
        {
            File.WriteAllText("aufmass.x31", @"<?xml version=""1.0"" encoding=""utf-8""?>
<GAEB xmlns=""http://www.gaeb.de/GAEB_DA_XML/DA31/3.2""><GAEBInfo><Version>3.2</Version><ProgSystem>Test</ProgSystem></GAEBInfo>
  <QtyDeterm><DP>31</DP><QtyDetermInfo><MethodDescription>REB23003-2009</MethodDescription><OrdDescr>Aufmass</OrdDescr></QtyDetermInfo>
    <BoQ><BoQBkdn><Type>BoQLevel</Type><Length>2</Length></BoQBkdn><BoQBkdn><Type>Item</Type><Length>4</Length></BoQBkdn>
      <BoQBody><BoQCtgy RNoPart=""01""><BoQBody><Itemlist><Item RNoPart=""0010""><QtyDeterm>
        <QDetermItem><QTakeoff Row=""  01    12.50*4.00""/></QDetermItem><QDetermItem><QTakeoff Row=""  02    3.00*2.00""/></QDetermItem>
      </QtyDeterm></Item></Itemlist></BoQBody></BoQCtgy></BoQBody></BoQ></QtyDeterm></GAEB>");
            Assert.Equal(0, Job.Run("/do=import", "/pid=28", "/gaeb=aufmass.x31"));
            CGaeb clL_Gaeb = Job.Rows();
            // Both take-off rows are read without error rows and give two X31 rows.
            Assert.Empty(clL_Gaeb.ErrorTable.Rows);
            Assert.Equal(2, clL_Gaeb.X31Table.Rows.Count);

            Assert.Equal(0, Job.Run("/do=export", "/pid=28", "/phase=31", "/art=XML3.2", "/gaeb=export.x31"));
            Assert.Equal(0, Job.Run("/do=import", "/pid=29", "/gaeb=export.x31"));
            // Each row is kept verbatim, blanks included, after the ordinal 01.0010 built from
            // category 01 and item 0010. Sorting by c_x31_zeile puts row 01 before 02.
            Assert.Equal(new[] { "01.0010   01    12.50*4.00", "01.0010   02    3.00*2.00" },
                Job.Rows().X31Table.Select("", "c_x31_zeile").Select(r => r["c_lpo_ordnung"] + " " + r["c_x31_zeile"]));
        }

        [Fact]
        public void QuantityTakeoff_IndexItemsOfOneTitleKeepTheirNumberAndRows()
        {
            // The breakdown is a level of 2, an item of 4 and an index of 1, and both items in
            // category 01 carry index A.
            File.WriteAllText("index.x31", X31("<BoQBkdn><Type>BoQLevel</Type><Length>2</Length></BoQBkdn><BoQBkdn><Type>Item</Type><Length>4</Length></BoQBkdn><BoQBkdn><Type>Index</Type><Length>1</Length></BoQBkdn>",
                "<BoQCtgy RNoPart=\"01\"><BoQBody><Itemlist>" + X31Item("0010", "A", "  01    12.50*4.00") + X31Item("0020", "A", "  02    3.00*2.00") + "</Itemlist></BoQBody></BoQCtgy>"));
            Assert.Equal(0, Job.Run("/do=import", "/pid=32", "/gaeb=index.x31"));
            Assert.Equal(0, Job.Run("/do=export", "/pid=32", "/phase=31", "/art=XML3.2", "/gaeb=index_export.x31"));
            Assert.Equal(0, Job.Run("/do=import", "/pid=33", "/gaeb=index_export.x31"));
            // The index becomes the third part of the ordinal, so 01, 0010 and A give 01.0010.A,
            // and each item keeps its own row.
            Assert.Equal(new[] { "01.0010.A   01    12.50*4.00", "01.0020.A   02    3.00*2.00" },
                Job.Rows().X31Table.Select("", "c_x31_zeile").Select(r => r["c_lpo_ordnung"] + " " + r["c_x31_zeile"]));
        }

        [Fact]
        public void ErrorExits()
        {
            File.WriteAllText("kein_gaeb.txt", "Das ist keine GAEB-Datei.");
            // A missing file gives ERR_GAEB, a readable file without GAEB content gives
            // ERR_GAEB_NOGAEBCONTENT, and a job without /pid gives ERR_NOPID.
            Assert.Equal(CGlobal.ERR_GAEB, Job.Run("/do=import", "/pid=26", "/gaeb=fehlt.x83"));
            Assert.Equal(CGlobal.ERR_GAEB_NOGAEBCONTENT, Job.Run("/do=import", "/pid=26", "/gaeb=kein_gaeb.txt"));
            Assert.Equal(CGlobal.ERR_NOPID, Job.Run("/do=inittable"));

            // Export: a missing folder, phase 84 without PSP rows, a take-off with two lot levels.
            Assert.Equal(0, Job.Run("/do=import", "/pid=26", "/gaeb=rohbau.x83"));
            Assert.Equal(CGlobal.ERR_GAEB_ERROR, Job.Run("/do=export", "/pid=26", "/art=XML3.2", "/gaeb=fehlt\\export.x83"));
            // rohbau.x83 was imported as phase 83, so this pid holds no PSP rows.
            Assert.Equal(CGlobal.ERR_GAEB_ERROR, Job.Run("/do=export", "/pid=26", "/phase=84", "/art=XML3.2", "/gaeb=export.x84"));
            // The breakdown Lot, level, Lot, item nests categories 1, 01 and 2 around one item
            // with an empty index.
            File.WriteAllText("lose.x31", X31("<BoQBkdn><Type>Lot</Type><Length>1</Length></BoQBkdn><BoQBkdn><Type>BoQLevel</Type><Length>2</Length></BoQBkdn><BoQBkdn><Type>Lot</Type><Length>1</Length></BoQBkdn><BoQBkdn><Type>Item</Type><Length>4</Length></BoQBkdn>",
                "<BoQCtgy RNoPart=\"1\"><BoQBody><BoQCtgy RNoPart=\"01\"><BoQBody><BoQCtgy RNoPart=\"2\"><BoQBody><Itemlist>" + X31Item("0010", "", "  01    1.00") + "</Itemlist></BoQBody></BoQCtgy></BoQBody></BoQCtgy></BoQBody></BoQCtgy>"));
            Assert.Equal(0, Job.Run("/do=import", "/pid=26", "/gaeb=lose.x31"));
            // Importing that structure succeeds, but the phase 31 export rejects it.
            Assert.Equal(CGlobal.ERR_GAEB_ERROR, Job.Run("/do=export", "/pid=26", "/phase=31", "/art=XML3.2", "/gaeb=lose_export.x31"));

            // Without /ini the ODBC data source CRGUP is used, which this machine does not have.
            string[] aL_Args = Job.Options("/silent", "/do=inittable", "/pid=26");
            // Job.Options is called directly instead of Run, so /ini=sql.ini is not added, and the
            // silent constructor still runs the job.
            new Form1(aL_Args).Dispose();
            Assert.Equal(CGlobal.ERR_DSN, CGlobal.Error);
        }

        [Fact]
        public void Window_AsksForThePidThenRunsTheJob()
        {
            // Without /silent the form is shown, and since no /pid is given it asks for one.
            string[] aL_Args = Job.Options("/do=inittable", "/ini=sql.ini");
            // Set by the timer handler once the pid dialog has been seen. It tells the handler
            // when to close the main form and lets the test check afterwards that the dialog
            // appeared.
            bool bL_Asked = false;
            using (Form1 frmL_Main = new Form1(aL_Args))
            using (Timer clL_Timer = new Timer { Interval = 100 })
            {
                // Ticks every 100 ms on the thread running Application.Run. While the pid dialog
                // is open it types 27 into txtPID and clicks pb_Change; on the first tick after
                // the dialog has closed, it closes the main form.
                clL_Timer.Tick += (sender, e) =>
                {
                    Dlg_Parameter dlgL_Pid = Application.OpenForms.OfType<Dlg_Parameter>().FirstOrDefault();
                    if (dlgL_Pid != null)
                    {
                        bL_Asked = true;
                        dlgL_Pid.Controls.Find("txtPID", true)[0].Text = "27";
                        ((Button)dlgL_Pid.Controls.Find("pb_Change", true)[0]).PerformClick();
                    }
                    else if (bL_Asked)
                        frmL_Main.Close();
                };
                clL_Timer.Start();
                // Blocks until the timer handler closes the form; if the dialog never appeared, it
                // would not return.
                Application.Run(frmL_Main);
            }
            Assert.True(bL_Asked);
            // The job ran for the entered pid: there is no error, sPid is 27, and inittable left
            // its views empty.
            Assert.Equal(0, CGlobal.Error);
            Assert.Equal("27", COptionen.stcG_Optionen.sPid);
            Assert.Empty(Job.Rows().LvsTable.Rows);
        }
    }
}
