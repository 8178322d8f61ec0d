/*
 * Copies each error the GAEB toolbox collected into one error record, logs it, stores it through
 * CGaeb.InsertError, and resets the record before the next one. The caller gets back the toolbox's
 * error count and a flag telling whether any entry had the type text FEHLER.
 */
using System;

namespace JalnoNix
{
    internal static class CGaebError
    {
        public static int Fkt_LeseFehler(GaebToolBoxV330.GX_GAEB clP_GaebToolBox, ref bool bP_ErrorTyp, stcError stcP_Error, CGaeb clGaeb)
        {
            // Reset first so the flag reflects only the errors read in this call.
            bP_ErrorTyp = false;

            // Read before the loop, so the returned count is the toolbox's full count even if the
            // loop stops early on an exception.
            int nL_Count = clP_GaebToolBox.Errors.Count;

            try
            {
                if (nL_Count > 0)
                {
                    foreach (GaebToolBoxV330.G_Error g in clP_GaebToolBox.Errors)
                    {
                        stcP_Error.Column = g.gColumn();
                        stcP_Error.Row = g.gRow();
                        stcP_Error.Text = g.gString();
                        stcP_Error.TypNum = g.gType();
                        stcP_Error.CodeNum = g.gCode();
                        stcP_Error.MessageCodeNum = g.gMessageCode();
                        stcP_Error.Typ = g.gErrorType().ToString();
                        // The OR keeps the flag set once any earlier error matched, so a later
                        // warning cannot clear it.
                        bP_ErrorTyp = bP_ErrorTyp || (stcP_Error.Typ == "FEHLER");
                        stcP_Error.Code = g.gErrorCode().ToString();
                        stcP_Error.MessageCode = g.gMessageErrorCode().ToString();
                        
                        CGlobal.clLog.WriteAlways(
                            "Fkt_LeseFehler",
                            string.Format("----- INSERT ERROR: {0}", stcP_Error.Text)
                           );
   
                        // A failed insert is only logged with CGaeb's error text; the loop goes on
                        // with the next error.
                        if (!clGaeb.InsertError(stcP_Error))
                        {
                            CGlobal.clLog.WriteAlways(
                                "Fkt_LeseFehler",
                                "Fehler beim Einfügen: " + clGaeb.Error
                               );
                        };
                        // Clears the record so fields from this error do not carry into the next
                        // one.
                        stcP_Error.Init();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so errors after that point are not inserted.
                CGlobal.clLog.WriteException("Fkt_LeseFehler", ex, ex.Message);       
            }
            return nL_Count;
        }
    }
}
