/*
 * Reformats date and time strings by parsing the input with DateTime.TryParse under the current
 * culture and writing it out with a given format, and a named culture where one is passed. Null,
 * empty or unparsable input yields an empty string instead of an exception. The German and USA
 * helpers only fix culture and format before calling Fkt_ToCultureDate.
 */
using System;
using System.Globalization;
namespace JalnoNix
{
  static class CTime
  {
    public static string Fkt_ToGermanDate(string sP_Date)
    {
      return Fkt_ToCultureDate(sP_Date, "de-DE", "d");
    }
    public static string Fkt_ToGermanTime(string sP_Time)
    {
      return Fkt_ToCultureDate(sP_Time, "de-DE", "T");
    }
    public static string Fkt_ToUSADate(string sP_Date)
    {
      return Fkt_ToCultureDate(sP_Date, "en-US", "d");
    }
    public static string Fkt_ToDateFormat(string sP_Date, string sP_Format)
    {
      string sT_Date = "";
      if (!String.IsNullOrEmpty(sP_Date))
      {
        DateTime dtT_Date;
        if (DateTime.TryParse(sP_Date, out dtT_Date))
        {
          // Builds a composite format such as "{0:yyyyMMdd}", so sP_Format is a .NET date format
          // applied under the current culture.
          string sT_Format = "{0:" + sP_Format + "}";
          sT_Date = String.Format(sT_Format, dtT_Date);
        }
      }
      return sT_Date;
    }
    public static string Fkt_ToCultureDate(string sP_Date, string sP_Culture, string sP_Format)
    {
      string sT_Date = "";
      if (!String.IsNullOrEmpty(sP_Date))
      {
        DateTime dtT_Date;
        if (DateTime.TryParse(sP_Date, out dtT_Date))
        {
          // An unknown culture name makes the CultureInfo constructor throw, and that exception is
          // not caught here.
          sT_Date = dtT_Date.ToString(sP_Format, new CultureInfo(sP_Culture));
        }
      }

      return sT_Date;
    }
    /// <summary>
    /// Umwandeln in die Uhrzeitform der angegebenen Kultur
    /// </summary>
    /// <param name="sP_Time"></param>
    /// <param name="sP_Culture"></param>
    /// <param name="sP_Format"></param>
    /// <returns></returns>
    public static string Fkt_ToCultureTime(string sP_Time, string sP_Culture, string sP_Format)
    {
      string sT_Time = "";
      if (!String.IsNullOrEmpty(sP_Time))
      {
        DateTime dtT_Time;
        if (DateTime.TryParse(sP_Time, out dtT_Time))
        {
          sT_Time = dtT_Time.ToString(sP_Format, new CultureInfo(sP_Culture));
        }
      }

      return sT_Time;
    }
  } // End der Klassse
}
