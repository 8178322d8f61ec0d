/*
 * Fixed lengths, decimal places, format patterns and identifiers used when building GAEB data.
 */
namespace JalnoNix
{
    class CKonstante
    {
        #region Typlängen
        
        /// <summary>
        /// Each tgNormalizedString constant holds the length that appears in its own name.
        /// </summary>
        public const int tgNormalizedString10 = 10;
        public const int tgNormalizedString100 = 100;
        public const int tgNormalizedString12 = 12;
        public const int tgNormalizedString120 = 120;
        public const int tgNormalizedString15 = 15;
        public const int tgNormalizedString20 = 20;
        public const int tgNormalizedString256 = 256;
        public const int tgNormalizedString3 = 3;
        public const int tgNormalizedString30 = 30;
        public const int tgNormalizedString4 = 4;
        public const int tgNormalizedString40 = 40;
        public const int tgNormalizedString5 = 5;
        public const int tgNormalizedString55 = 55;
        public const int tgNormalizedString60 = 60;
        public const int tgNormalizedString8 = 8;
        public const int tgNormalizedString80 = 80;
        public const string tgRebVersion1979 = "REB23003-1979";
        public const string tgRebVersion2009 = "REB23003-2009";
        public const int tgNormalizedString50 = 50;
        /// <summary>
        /// Each tgDecimal constant holds only the number of decimal places, the last number in its
        /// name.
        /// </summary>
        public const int tgDecimal_5_2 = 2;
        public const int tgDecimal_13_3 = 3;
        public const int tgDecimal_13_2 = 2;
        /// <summary>
        /// Patterns for DateTime.ToString, in the form that Fkt_FmtString takes.
        /// </summary>
        public const string tgYearMonth = "yyyy-MM";
        public const string tgDate = "yyyy-MM-dd";
        /// <summary>
        /// 24-hour time, as GAEB XML expects it.
        /// </summary>
        public const string tgTime = "HH:mm:ss";
        public const string gaebVersion = "XXXX-XXXX-XXXX-XXXX-XXXX";
        public const string konverterVersion = "211709";

        /// <summary>
        /// The same length of 250, once as text and once as a number.
        /// </summary>
        public const string STR_CHARLEN = "250";
        public const int NUM_CHARLEN = 250;


        public const string ADR_TYP_CREATOR = "ERSTELLER";
        public const string ADR_TYP_PROFILER = "PRUEFER";
        #endregion
    }
}
