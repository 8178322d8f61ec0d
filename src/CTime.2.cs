/*
 * Reformats date strings. Each method parses its input with the current culture and returns an
 * empty string when the input is null, empty or unparseable.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;

namespace JalnoNix
{
	/// <summary>
	/// Date conversion helpers.
	/// </summary>
	static class CTime
	{
		#region Funktionen (oeffentlich)

        /// <summary>
        /// Uses the short date pattern "d", which in de-DE gives day.month.year.
        /// </summary>
        public static string Fkt_ToGermanDate(string sP_Date)
        {
            return Fkt_ToCultureDate(sP_Date, "de-DE", "d");
        }

        public static string Fkt_ToUSADate(string sP_Date)
        {
            return Fkt_ToCultureDate(sP_Date, "en-US", "d");
        }

        /// <summary>
        /// Builds a composite format such as {0:yyyy-MM-dd} from sP_Format and applies it with the
        /// current culture, whereas Fkt_ToCultureDate takes the culture by name.
        /// </summary>
        public static string Fkt_ToDateFormat(string sP_Date, string sP_Format)
        {
            string sReturn = "";
            if (!string.IsNullOrEmpty(sP_Date))
            {
                DateTime dT;
                if (DateTime.TryParse(sP_Date, out dT))
                {
                    string sF = "{0:" + sP_Format + "}";
                    sReturn = string.Format(sF, dT);
                }
            }
            return sReturn;
        }




        public static string Fkt_ToCultureDate(string sP_Date, string sP_Culture, string sP_Format)
        {
            string sReturn = "";
            if (!string.IsNullOrEmpty(sP_Date))
            {
                DateTime dT;
                if (DateTime.TryParse(sP_Date, out dT))
                {
                    // An unknown culture name makes the CultureInfo constructor throw, and nothing
                    // here catches it.
                    sReturn = dT.ToString(sP_Format, new CultureInfo(sP_Culture));
                }
            }
            return sReturn;
        }
		#endregion
    }
}
