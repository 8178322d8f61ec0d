/*
 * Reads and writes GAEB DA XML files through the GaebToolBoxV330 objects, in the same call order
 * as the application's readers and writers, and checks what comes back. Each test instance has its
 * own temporary file, which Dispose deletes. The constructor initialises CGlobal once and sets the
 * XML3.2 art and phase 83 in the shared options before any format is set up. Loading always sets
 * the serial number, then calls Fkt_InitGaebFormat, then gRead. Walk turns a tree into one line
 * per category and item, so a whole bill of quantities can be compared as one string array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaebToolBoxV330;
using Xunit;

namespace JalnoNix.Tests
{
    /// <summary>GAEB DA XML files through the toolbox stand-in, called as Form1/CReadXml/CWriteXml/CGaebError call it.</summary>
    public class GaebToolBoxTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the Guid gives every test its own file.
        /// </summary>
        private readonly string sG_File = Path.Combine(Path.GetTempPath(), "gtb_" + Guid.NewGuid().ToString("N") + ".X83");

        public GaebToolBoxTests()
        {
            // Because an instance is created for each test, CGlobal.Init is guarded so it runs
            // only while no log exists yet.
            if (CGlobal.clLog == null) CGlobal.Init();
            COptionen.stcG_Optionen.sArt = "XML3.2";
            COptionen.stcG_Optionen.sPhase = "83";
        }

        public void Dispose() { File.Delete(sG_File); }

        private const string sG_Lv =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<GAEB xmlns=""http://www.gaeb.de/GAEB_DA_XML/DA83/3.3"">
  <GAEBInfo><Version>3.3</Version><ProgSystem>Test</ProgSystem></GAEBInfo>
  <Award><DP>83</DP>
    <BoQ ID=""B1"">
      <BoQInfo><Name>LV</Name>
        <BoQBkdn><Type>BoQLevel</Type><Length>2</Length><Num>Yes</Num><Alignment>right</Alignment></BoQBkdn>
        <BoQBkdn><Type>Item</Type><Length>4</Length><Num>Yes</Num><Alignment>right</Alignment></BoQBkdn>
      </BoQInfo>
      <BoQBody>
        <BoQCtgy ID=""C1"" RNoPart=""1""><LblTx><p><span>Erdarbeiten</span></p></LblTx>
          <BoQBody><Itemlist>
            <Item ID=""I1"" RNoPart=""10""><Qty>12.5</Qty><QU>m3</QU><Description><CompleteText>
              <DetailTxt><Text><p><span>Boden lösen</span></p><p><span>und </span><span>laden</span></p></Text></DetailTxt>
              <OutlineText><OutlTxt><TextOutlTxt><p><span>Aushub</span></p></TextOutlTxt></OutlTxt></OutlineText>
            </CompleteText></Description></Item>
            <Item ID=""I2"" RNoPart=""20""><Qty>3</Qty><QU>St</QU><Description><CompleteText>
              <OutlineText><OutlTxt><TextOutlTxt><p><span>Schacht</span></p></TextOutlTxt></OutlTxt></OutlineText>
            </CompleteText></Description></Item>
          </Itemlist></BoQBody>
        </BoQCtgy>
        <BoQCtgy ID=""C2"" RNoPart=""02""><LblTx><p><span>Pflaster</span></p></LblTx>
          <BoQBody><Itemlist>
            <Item ID=""I3"" RNoPart=""0010""><Qty>100</Qty><QU>m2</QU><Description><CompleteText>
              <OutlineText><OutlTxt><TextOutlTxt><p><span>Betonpflaster</span><br/><span>grau</span></p></TextOutlTxt></OutlTxt></OutlineText>
            </CompleteText></Description></Item>
          </Itemlist></BoQBody>
        </BoQCtgy>
      </BoQBody>
    </BoQ>
  </Award>
</GAEB>";

        // Walks the tree as CReadXml does: Nodes and type tests, one line per category and item.
        private static void Walk(G_Object clP_Node, List<string> listP_Out)
        {
            // Goes depth first in document order and descends into every child, but only
            // categories and items add a line. With the 2-digit and 4-digit breakdown, category C1
            // gives "01 Erdarbeiten" and item I1 gives "01.0010 12.5 m3 Aushub".
            foreach (G_Object child in clP_Node.Nodes)
            {
                if (child is GX_BoQCtgy clCtgy)
                    listP_Out.Add(((G_Object)clCtgy).gGetFormattedRNo() + " " + clCtgy.LblTx().gText);
                else if (child is GX_Item clItem)
                    listP_Out.Add(((G_Object)clItem).gGetFormattedRNo() + " " + clItem.Qty + " " + clItem.QU + " " + clItem.Description().gTextOutlineText());
                Walk(child, listP_Out);
            }
        }

        private GX_GAEB Load(string sP_File, bool bP_Read = true)
        {
            GX_GAEB clGaeb = new GX_GAEB();
            clGaeb.gSetSerialNumber("<GAEB_TOOLBOX_SERIAL>");
            // bP_Read is passed on to Fkt_InitGaebFormat, which has to run before gRead.
            CGlobal.Fkt_InitGaebFormat(clGaeb, bP_Read);
            clGaeb.gRead(sP_File);
            return clGaeb;
        }

        [Fact]
        public void Read_LvWithTwoCategories_WalkSeesEveryCategoryAndItem()
        {
            File.WriteAllText(sG_File, sG_Lv);
            GX_GAEB clGaeb = Load(sG_File);
            var listL_Out = new List<string>();
            Walk(clGaeb, listL_Out);

            // The file type string ends in a space.
            Assert.Equal("GAEBDAXML ", clGaeb.gGetFileType(sG_File));
            Assert.Empty(clGaeb.Errors);
            // A br element inside a paragraph reads back as CRLF, as the last line shows.
            Assert.Equal(new[] { "01 Erdarbeiten", "01.0010 12.5 m3 Aushub", "01.0020 3 St Schacht",
                "02 Pflaster", "02.0010 100 m2 Betonpflaster\r\ngrau" }, listL_Out);
            GX_Item clItem = clGaeb.Award().BoQ().BoQBody().Nodes.OfType<GX_BoQCtgy>().First().BoQBody().Itemlist().Item();
            // The two paragraphs are joined with CRLF, while the two spans of the second paragraph
            // are joined with no separator.
            Assert.Equal("Boden lösen\r\nund laden", clItem.Description().gTextCompleteText());
            // I1 has no unit price element, so UP_isEmpty is true.
            Assert.True(clItem.UP_isEmpty());
        }

        [Fact]
        public void Write_CreateChains_ReadBackGivesSameValuesAndCheckFindsNothing()
        {
            GX_GAEB clGaeb = new GX_GAEB();
            // Clears the tree and any errors before the format is set up for writing.
            clGaeb.gFlush();
            clGaeb.gFlushError();
            CGlobal.Fkt_InitGaebFormat(clGaeb, false);
            clGaeb.create_GAEBInfo().ProgName = "JalnoNix";
            GX_Award clAward = clGaeb.create_Award();
            GX_BoQ clBoQ = clAward.create_BoQ();
            clAward.DP = "83";
            clBoQ.att_ID = "ID1";
            GX_BoQInfo clInfo = clBoQ.create_BoQInfo();
            GX_BoQBkdn clBkdn = clInfo.create_BoQBkdn();
            clBkdn.Length = 2; clBkdn.Type = "BoQLevel";
            clBkdn = clInfo.create_BoQBkdn();
            clBkdn.Type = "Item"; clBkdn.Length = 4;
            clInfo.Name = "LV";
            GX_BoQBody clBody = clBoQ.create_BoQBody();
            for (int i = 1; i <= 2; i++)
            {
                GX_BoQCtgy clCtgy = clBody.create_BoQCtgy();
                clCtgy.att_ID = "C" + i;
                clCtgy.att_RNoPart = "0" + i;
                clCtgy.create_LblTx().gText = "Titel " + i;
                GX_Itemlist clList = clCtgy.create_BoQBody().create_Itemlist();
                for (int j = 1; j <= 2; j++)
                {
                    GX_Item clItem = clList.create_Item();
                    // j of 1 and 2 gives 0010 and 0020; the categories get 01 and 02.
                    clItem.att_RNoPart = "00" + j + "0";
                    // Only the first item gets a long text; the second passes null and keeps only
                    // its outline text.
                    clItem.create_Description().gTextCompleteAndOutlineText(j == 1 ? "Lang\ntext" : null, "Kurz " + i + j);
                    clItem.QU = "m";
                    // For i 1 and j 2 this is 10 + 2 + 0.125 = 12.125, the quantity Walk prints
                    // for 01.0020.
                    clItem.Qty = i * 10 + j + 0.125;
                    if (j == 2)
                    {
                        GX_QtySplit clSplit = clItem.create_QtySplit();
                        clSplit.Qty = 1.5;
                        GX_CtlgAssign clAssign = clSplit.create_CtlgAssign();
                        clAssign.CtlgCode = "0";
                        // The value holds angle brackets; the read-back assertion expects it to
                        // come back unchanged.
                        clAssign.create_Object("GAEB90", "LOKALIT").gXml("Raum <1>");
                        clAssign.CtlgID = "IK1";
                    }
                }
            }

            clGaeb.gWrite(sG_File);
            // Flushing after the write empties the tree, so everything asserted below comes from
            // reading the file back.
            clGaeb.gFlush();
            clGaeb.gFlushError();
            clGaeb.gRead(sG_File);
            clGaeb.gCheck(1);

            Assert.Empty(clGaeb.Errors);
            // The written namespace is DA83 3.2, in line with the XML3.2 art and phase 83 set in
            // the constructor, even though the hand-written input declares 3.3.
            Assert.Contains("xmlns=\"http://www.gaeb.de/GAEB_DA_XML/DA83/3.2\"", File.ReadAllText(sG_File));
            var listL_Out = new List<string>();
            Walk(clGaeb, listL_Out);
            Assert.Equal(new[] { "01 Titel 1", "01.0010 11.125 m Kurz 11", "01.0020 12.125 m Kurz 12",
                "02 Titel 2", "02.0010 21.125 m Kurz 21", "02.0020 22.125 m Kurz 22" }, listL_Out);
            GX_Item clFirst = clGaeb.Award().BoQ().BoQBody().BoQCtgy().BoQBody().Itemlist().Item();
            // The \n in the long text reads back as CRLF.
            Assert.Equal("Lang\r\ntext", clFirst.Description().gTextCompleteText());
            // Nodes[1] is the second item of the first category, and only second items were given
            // a QtySplit; the GAEB90 object is picked out by its schema among the catalogue
            // assignment's children.
            G_Object clLokalit = clGaeb.Award().BoQ().BoQBody().BoQCtgy().BoQBody().Itemlist().Nodes[1].Nodes
                .OfType<GX_QtySplit>().Single().Nodes.OfType<GX_CtlgAssign>().Single().Nodes.Single(n => n.gSchema() == "GAEB90");
            Assert.Equal("LOKALIT", clLokalit.gName());
            Assert.Equal("Raum <1>", clLokalit.gValue);
        }

        [Fact]
        public void BrokenFile_GivesFehlerWithItsRow_ForLeseFehler()
        {
            File.WriteAllText(sG_File, sG_Lv.Replace("<QU>m3</QU>", "<QU>m3</Q>"));
            GX_GAEB clGaeb = Load(sG_File);
            bool bL_ErrorTyp = false;

            // The call returns the number of errors it found and sets bL_ErrorTyp; a fresh
            // stcError and CGaeb are enough here.
            int nL_Count = CGaebError.Fkt_LeseFehler(clGaeb, ref bL_ErrorTyp, new stcError(), new CGaeb());

            // The file type is still recognised even though the file does not parse.
            Assert.Equal("GAEBDAXML ", clGaeb.gGetFileType(sG_File));
            Assert.Equal(1, nL_Count);
            Assert.True(bL_ErrorTyp);
            Assert.Equal(13, clGaeb.Errors[0].gRow());
            // The parse error leaves the tree empty.
            Assert.True(clGaeb.gIsEmpty());
        }
    }
}
