/*
 * Checks that GAEB records written through CGaeb reach the staging database and come back through
 * the tables of its dataset, and that CTableView and CDB return the codes and values the program
 * relies on. Every test first sets the shared COptionen state through Job.Options, so the ini and
 * pid in force are whatever the latest call gave. Most tests also delete TEAMBAU so they start
 * from an empty file. Fkt_Init with Create_Table runs before any insert, and FillDataset runs
 * after the inserts so the tables show them.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace JalnoNix.Tests
{
    /// <summary>
    /// Staging table and views through CGaeb/CTableView/CDB with /ini=sql.ini (stubs/sql.ini, copied
    /// into the test output folder): no DSN, so CDB takes the SQLBase provider, whose stand-in keeps
    /// the database TEAMBAU as the SQLite file TEAMBAU in the working directory.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Tests share the static COptionen state, so each one sets the ini and pid itself instead
        /// of relying on what an earlier test left.
        /// </summary>
        private static void Options(string sP_Pid)
        {
            Job.Options("/ini=sql.ini", "/pid=" + sP_Pid);
        }

        /// <summary>
        /// Deleting TEAMBAU first makes Fkt_Init build the table and views in a fresh file, so rows
        /// from other tests cannot break the single-row assertions.
        /// </summary>
        private static CGaeb NewDatabase(string sP_Pid)
        {
            Options(sP_Pid);
            File.Delete("TEAMBAU");
            CGaeb clL_Gaeb = new CGaeb();
            clL_Gaeb.Fkt_Init(CGaeb.InitLevel.Create_Table);
            return clL_Gaeb;
        }

        private static stcTit Tit(string sP_Bezeichnung)
        {
            stcTit stcL_Tit = new stcTit();
            stcL_Tit.Init();
            stcL_Tit.Ordnung = "01";
            stcL_Tit.Bezeichnung = sP_Bezeichnung;
            stcL_Tit.TitNummer = 1;
            return stcL_Tit;
        }

        [Fact]
        public void Import_RowsComeBackThroughThePidViewsWithTheirValues()
        {
            CGaeb g = NewDatabase("7");
            // These values are read from sql.ini; the file check confirms that Fkt_Init created
            // TEAMBAU on disk.
            Assert.Equal("", COptionen.stcG_Optionen.sDsn);
            Assert.Equal("localhost", COptionen.stcG_Optionen.sHost);
            Assert.Equal("server1", COptionen.stcG_Optionen.sDbmsServer);
            Assert.True(File.Exists("TEAMBAU"));

            // 1000 characters plus an 8-character tail with an apostrophe gives 1008, the length
            // i_lvs_textlen must report; the apostrophe would end a quoted SQL literal, so getting
            // the text back whole shows it was stored intact.
            string sL_Long = new string('v', 1000) + " O'Brien";
            stcLvs lvs = new stcLvs();
            lvs.Init();
            lvs.Ordnung = "01";
            lvs.Bezeichnung = "Rohbau";
            lvs.Mwst = 19.0;
            lvs.Langtext = sL_Long;
            lvs.BestellNr = "B-1";
            lvs.BestellTitel = "";
            lvs.VertragDat = "";
            lvs.TotalGross = 1190.5;
            stcLpo lpo = new stcLpo();
            lpo.Init();
            lpo.Ordnung = "01.0010";
            lpo.KText1 = new string('k', 300);
            lpo.Einheit = "m2";
            lpo.TitNummer = 1;
            lpo.Menge = 2.5;
            lpo.Preis = 12.25;
            lpo.KstAnz = 3;

            Assert.True(g.InsertLvs(lvs), g.Error);
            Assert.True(g.InsertTit(Tit("Erdarbeiten")), g.Error);
            Assert.True(g.InsertLpo(lpo, "83"), g.Error);
            Assert.True(g.FillDataset());
            Assert.Equal("", g.Error);

            DataRow l = Assert.Single(g.LvsTable.Select());
            Assert.Equal("Rohbau", l["c_lvs_bezeich"]);
            Assert.Equal(19.0, Convert.ToDouble(l["r_lvs_mwst"]));
            Assert.Equal(sL_Long, l["l_lvs_vorwort"]);
            Assert.Equal(sL_Long.Length, Convert.ToInt32(l["i_lvs_textlen"]));
            Assert.Equal("B-1", l["c_lvs_bestellnr"]);
            Assert.Equal(1190.5, Convert.ToDouble(l["r_totalgross"]));
            DataRow t = Assert.Single(g.TitTable.Select());
            Assert.Equal("Erdarbeiten", t["c_tit_bezeich"]);
            Assert.Equal(1, Convert.ToInt32(t["tit_nummer"]));
            DataRow p = Assert.Single(g.LpoTable.Select());
            Assert.Equal("01.0010", p["c_lpo_ordnung"]);
            // The 300-character short text from KText1 comes back cut to its first 250 characters.
            Assert.Equal(new string('k', 250), p["c_lpo_ktext01"]);
            Assert.Equal("m2", p["c_lpo_einheit"]);
            Assert.Equal(2.5, Convert.ToDouble(p["r_lpo_blankmenge"]));
            Assert.Equal(12.25, Convert.ToDouble(p["r_lpo_preis"]));
            Assert.Equal(3, Convert.ToInt32(p["i_lpo_kstnr"]));
        }

        [Fact]
        public void InitAgainOnTheSameDatabase_RebuildsTableAndViewsAndDropsOldRows()
        {
            CGaeb g = NewDatabase("7");
            Assert.True(g.InsertTit(Tit("alt")), g.Error);

            // A second CGaeb on the same pid and file, without deleting TEAMBAU; its Fkt_Init must
            // rebuild everything, so only the row it inserts remains.
            CGaeb g2 = new CGaeb();
            g2.Fkt_Init(CGaeb.InitLevel.Create_Table);
            Assert.True(g2.InsertTit(Tit("neu")), g2.Error);
            Assert.True(g2.FillDataset());

            Assert.Equal("", g2.Error);
            Assert.Equal("neu", Assert.Single(g2.TitTable.Select())["c_tit_bezeich"]);
        }

        [Fact]
        public void DropTable_KeepsTheViewsOfAnotherPid()
        {
            CGaeb g77 = NewDatabase("77");
            Assert.True(g77.InsertTit(Tit("Pid 77")), g77.Error);

            // Initialising pid 7 in the same file must leave pid 77's rows and views in place; the
            // new CGaeb for 77 reads them without calling Fkt_Init.
            Options("7");
            new CGaeb().Fkt_Init(CGaeb.InitLevel.Create_Table);
            Options("77");
            CGaeb g = new CGaeb();

            Assert.True(g.FillDataset());
            Assert.Equal("", g.Error);
            Assert.Equal("Pid 77", Assert.Single(g.TitTable.Select())["c_tit_bezeich"]);
        }

        [Fact]
        public void Create_GivesSqlBaseCodeForMissingTableAndSqliteMessageOtherwise()
        {
            Options("7");
            File.Delete("TEAMBAU");
            CTableView v = new CTableView("7");

            // Create returns 601 when the dropped table is missing, 0 on success (the PCTFREE
            // clause included), and another non-zero code with the message in Error for other
            // failures.
            Assert.Equal(601, v.Create("DROP TABLE te_gaeb"));
            Assert.Equal(0, v.Create("CREATE TABLE te_gaeb (c_gaeb_1 CHAR(250)) PCTFREE 10"));
            int nL_Ret = v.Create("INSERT INTO te_gaeb (c_nix) VALUES ('x')");

            Assert.NotEqual(0, nL_Ret);
            Assert.NotEqual(601, nL_Ret);
            Assert.Contains("no column named c_nix", v.Error);
        }

        [Fact]
        public void Export_FromADatabaseThatDoesNotOpen_FailsAtTheConnectCheck()
        {
            // The database named by /db=nodb must not open, so Job.Run is expected to stop with
            // CGlobal.ERR_INIT before any export.
            Directory.CreateDirectory("NODB");

            Assert.Equal(CGlobal.ERR_INIT, Job.Run("/do=export", "/pid=7", "/db=nodb", "/art=XML3.2", "/gaeb=nodb.x83"));
        }

        [Fact]
        public void Insert_BindsNullTextsAndDecimals()
        {
            CGaeb g = NewDatabase("7");
            stcTexterg stcL_Texterg = new stcTexterg();
            stcL_Texterg.Init();
            // A null Caption must still insert; the check below expects it to read back as an
            // empty string.
            stcL_Texterg.Caption = null;
            Assert.True(g.InsertTextErg(stcL_Texterg), g.Error);

            // Writes straight into te_gaeb7 with bound parameters, a decimal among them; with
            // c_gaeb_table set to pe_tit, the row shows up in TitTable, where r_gaeb_1 reads as
            // r_tit_sonstp. Execute returns an empty string on success.
            CDbColumn clL_Columns = new CDbColumn();
            clL_Columns.Add("c_gaeb_table", System.Data.Odbc.OdbcType.NVarChar, "pe_tit");
            clL_Columns.Add("r_gaeb_1", System.Data.Odbc.OdbcType.Numeric, 2.5m);
            Assert.Equal("", new CDB().Execute(clL_Columns, "INSERT INTO te_gaeb7 (" + clL_Columns.InsertColumnList + ") VALUES (" + clL_Columns.InsertPlaceholder + ")"));
            Assert.True(g.FillDataset());

            Assert.Equal("", Assert.Single(g.TextergTable.Select())["c_texterg_caption"]);
            Assert.Equal(2.5, Convert.ToDouble(Assert.Single(g.TitTable.Select())["r_tit_sonstp"]));
        }
    }
}
