/*
 * Holds one address record from the se_adr buffer as string fields behind get/set properties, plus
 * an Error text. Init should run before each record is filled. It puts "se_adr" into Table and an
 * empty string into every other field. This matters because Name1 and Name2 append rather than
 * replace, so text left over from an earlier record would carry into the next one.
 */
using System;

namespace JalnoNix
{
    public struct stcAdr
    {
        /// <summary>
        /// Init sets this to "se_adr". On a default instance this field and all the others hold
        /// null until Init or a setter runs.
        /// </summary>
        private string sG_Table;
        private string sG_Ort;
        private string sG_Ansprechpartner;
        private string sG_Email;
        private string sG_Fax;
        private string sG_Name1;
        private string sG_Name2;
        private string sG_Plz;
        private string sG_Tel;
        private string sG_Strasse;
        private string sG_SteuerId;
        private string sG_TypAdresse;
        private string sG_Error;

        /// <summory>
        /// Fehlerbeschreibung
        /// </summory>
        public string Error
        {
            set { sG_Error = value; }
            get { return sG_Error; }
        }

        // GAEB - Buffer "se_adr"
        /// <summory>
        /// Tablename
        /// </summory>
        public string Table
        {
            set { sG_Table = value; }
            get { return sG_Table; }
        }

        /// <summory>
        /// Ort
        /// </summory>
        public string Ort
        {
            set { sG_Ort = value; }
            get { return sG_Ort; }
        }

        /// <summory>
        /// Ansprechpartner
        /// </summory>
        public string Ansprechpartner
        {
            set { sG_Ansprechpartner = value; }
            get { return sG_Ansprechpartner; }
        }

        /// <summory>
        /// Welche Adresse ist es ? Bauherr, Planer, Bieter, ...
        /// </summory>
        public string TypAdresse
        {
            set { sG_TypAdresse = value; }
            get { return sG_TypAdresse; }
        }

        /// <summory>
        /// Mail-Adresse
        /// </summory>
        public string Email
        {
            set { sG_Email = value; }
            get { return sG_Email; }
        }

        /// <summory>
        /// Telefax-Nr
        /// </summory>
        public string Fax
        {
            set { sG_Fax = value; }
            get { return sG_Fax; }
        }

        /// <summory>
        /// Adresse
        /// </summory>
        public string Name1
        {
            // Appends instead of assigning: setting Name1 to "Bau" and then to "firma GmbH" yields
            // "Baufirma GmbH". On a default instance the field is null, and C# concatenation
            // treats null as empty, so the first set yields just the value. A second record filled
            // without Init in between keeps the first record's text in front.
            set { sG_Name1 += value; }
            get { return sG_Name1; }
        }

        /// <summory>
        /// Adresse
        /// </summory>
        public string Name2
        {
            // Same appending rule as Name1, applied to its own field.
            set { sG_Name2 += value; }
            get { return sG_Name2; }
        }

        /// <summory>
        /// Postleitzahl
        /// </summory>
        public string Plz
        {
            set { sG_Plz = value; }
            get { return sG_Plz; }
        }

        /// <summory>
        /// Telefonnummer
        /// </summory>
        public string Tel
        {
            set { sG_Tel = value; }
            get { return sG_Tel; }
        }

        /// <summory>
        /// Strasse
        /// </summory>
        public string Strasse
        {
            set { sG_Strasse = value; }
            get { return sG_Strasse; }
        }

        /// <summory>
        /// Steuer-Id
        /// </summory>
        public string SteuerId
        {
            set { sG_SteuerId = value; }
            get { return sG_SteuerId; }
        }

        /// <summory>
        /// alle Parameter werden zurückgesetzt 
        /// </summory>
        public void Init()
        {
            // Only Table gets a non-empty value. Every other field, Error included, becomes an
            // empty string, so Name1 and Name2 start their appends from nothing.
            sG_Table = "se_adr";
            sG_Ort = "";
            sG_Ansprechpartner = "";
            sG_Email = "";
            sG_Fax = "";
            sG_Name1 = "";
            sG_Name2 = "";
            sG_Plz = "";
            sG_Tel = "";
            sG_Strasse = "";
            sG_SteuerId = "";
            sG_TypAdresse = "";
            sG_Error = "";
        }

    }
}
