using System;
using System.Windows.Forms;
using System.Text;
using System.Data.Odbc;
using System.Globalization;

public class CConvert
{
    //*************************************************************************
    /// <summary> 
    ///  ToDouble: Zeichenkette als Double mit Nachkommastellen übergeben 
    ///
    /// </summary>
    //*************************************************************************
    public double ToDouble(string sP_Value, int nP_Scale)
    {
        // With useUserOverride false, '.' is always the decimal separator and ',' the group
        // separator, whatever the machine settings, so "1,234.5" parses to 1234.5.
        CultureInfo culture = new CultureInfo("en-US", false);
        double fValue = 0.0;
        try
        {
            // "" gives 0.0 without parsing. Null passes this test, makes Double.Parse throw, and
            // also ends as 0.0.
            if (sP_Value != "")
            {
                fValue = Double.Parse(sP_Value, culture);
                // Math.Round rounds halves to even, so 0.125 at scale 2 gives 0.12. A scale
                // outside 0 to 15 throws and the catch returns 0.0.
                fValue = Math.Round(fValue, nP_Scale);
            }
        }
        catch (Exception)
        {
            fValue = 0.0;
        }
        return fValue;
    }
    //*************************************************************************
    /// <summary> 
    ///  ToInt: Zeichenkette als Int übergeben 
    ///
    /// </summary>
    //*************************************************************************
    public int ToInt(string sP_Value)
    {
        int fValue = 0;
        try
        {
            if (sP_Value != "")
            {
                // AllowThousands permits group separators but no sign or spaces. "1,234" becomes
                // "01,234" and parses to 1234 under en-US. "-5" becomes "0-5" and ends as 0, as
                // does overflow. Null gives "0", which also yields 0.
                string sV = "0" + sP_Value;
                fValue = Int32.Parse(sV, NumberStyles.AllowThousands);
            }
        }
        catch (Exception)
        {
            fValue = 0;
        }
        return fValue;
    }
    //*************************************************************************
    /// <summary> 
    ///  DoubleToString: Double mit Nachkommastellen als locale Zeichenkette übergeben 
    ///
    /// </summary>
    //*************************************************************************
    public String DoubleToString(string sP_Value, int nP_Scale)
    {
        string sString = "";
        try
        {
            // "1234.567" at scale 2 parses and rounds to 1234.57, then formats as "1234.57", or as
            // "1234,57" when the current culture uses a decimal comma.
            double dValue = ToDouble(sP_Value, nP_Scale);
            sString = FormatDouble(dValue, nP_Scale);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        return sString;
    }
    //*************************************************************************
    /// <summary> 
    ///  IntToString: Int  als locale Zeichenkette übergeben
    ///
    /// </summary>
    //*************************************************************************
    public string IntToString(string sP_Value)
    {
        string sString = "";
        try
        {
            int dValue = ToInt(sP_Value);
            sString = FormatInt(dValue);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        return sString;
    }
    //*************************************************************************
    /// <summary> 
    ///  FormatDouble: Double mit vorzugebenen Nachkommastellen als  Zeichenkette übergeben 
    ///
    /// </summary>
    //*************************************************************************
    public string FormatDouble(double dP_Value, int nP_Scale)
    {
        string sString = "";
        try
        {
            string sFormat = "{0}";
            // Zero prints as "0" with no decimals. Any other value uses the fixed-point format "f"
            // plus the scale, so 3.5 at scale 2 gives "3.50".
            if (dP_Value != 0.0)
                sFormat = "{0:f" + nP_Scale.ToString() + "}";

            // The absolute value is formatted and an ASCII "-" is added in front, so -3.5 gives
            // "-3.50". A tiny negative such as -0.001 at scale 2 gives "-0.00".
            bool bNeg = (dP_Value < 0) ? true : false;
            sString = String.Format(sFormat, Math.Abs(dP_Value));
            if (bNeg)
                sString = "-" + sString;
        }
        catch (Exception)
        {
            // A negative scale yields an invalid format such as "{0:f-1}", which throws and ends
            // here as "0".
            sString = "0";
        }
        return sString;
    }
    //*************************************************************************
    /// <summary> 
    ///  FormatInt: Int als locale Zeichenkette übergeben 
    ///
    /// </summary>
    //*************************************************************************
    public string FormatInt(int nP_Value)
    {
        string sString = "";
        string sFormat = "{0}";
        // "#,0" groups thousands in the current culture. 1234567 gives "1,234,567" under en-US,
        // and 5 gives "5". Zero skips the pattern and prints "0".
        if (nP_Value != 0)
            sFormat = "{0:#,0}";

        sString = String.Format(sFormat, nP_Value);
        return sString;
    }
    //***************************************************************************
    /// <summary>
    ///  Datum in Datetype zurückgeben
    ///  ist das Datum korrekt. Datum muss mit Punkten getrennt sein und zweistellige Daten
    ///
    ///  ist das Jahr nur zweistellig, wird 2000 aufaddiert.
    /// </summary>
    //***************************************************************************
    public DateTime ToDate(string sP_Datum)
    {
        // Expects day, month and year split by dots. "5.3.24" gives 5 March 2024. If any part is
        // empty or 0, as in "5.3.", the current time is returned instead. Fewer than three parts,
        // non-digits, null or an impossible date such as "31.2.24" throw, and the catch rethrows
        // the error message.
        DateTime zeitp = DateTime.Now;
        string sDatum = sP_Datum;
        try
        {
            int iTag = 0;
            int iMonat = 0;
            int iJahr = 0;

            char[] sep = { '.' };
            if (sDatum.Split(sep)[0] != "")
                iTag = System.Convert.ToInt32(sDatum.Split(sep)[0]);
            if (sDatum.Split(sep)[1] != "")
                iMonat = System.Convert.ToInt32(sDatum.Split(sep)[1]);
            
            if (sDatum.Split(sep)[2] != "")
            {
                iJahr = System.Convert.ToInt32(sDatum.Split(sep)[2]);
                // A year with one or two digits becomes 20xx, so "99" gives 2099.
                if (iJahr < 100)
                    iJahr += 2000;
            }

            if (iTag != 0 && iMonat != 0 && iJahr != 0)
            {
                zeitp = new DateTime(iJahr, iMonat, iTag);
                sDatum = zeitp.ToString("dd.MM.yyyy");
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        return zeitp;
    }
    //***************************************************************************
    /// <summary>
    ///  2 Int Werte als String addieren
    ///  anhand Umwandlung mit Strings möglich
    ///  
    /// </summary>    
    //***************************************************************************
    public String IntAddToString(string sP_Value1, string sP_Value2)
    {
        // Each operand goes through ToInt, so text that does not parse counts as 0: "12" and "x"
        // give "12".
        int nResult = ToInt(sP_Value1);
        nResult += ToInt(sP_Value2);

        return nResult.ToString();
    }
    //***************************************************************************
    /// <summary>
    ///  Encoding Text zurückgeben
    ///  
    /// </summary>    
    //***************************************************************************
    public Encoding GetStringEncoding(string sP_Content)
    {
        return Encoding.Default;
    }
}
