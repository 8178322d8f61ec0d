/*
 * Copies each error held by a GAEB toolbox instance into an stcError record, logs it and hands it
 * to CGaeb.InsertError, while tracking whether any entry has the type text "FEHLER".
 */
using System;
using GaebToolBoxV330;

namespace JalnoNix
{
    static class CGaebError
    {
        /// <summary>
        /// A failed InsertError is only logged with clGaeb.Error, and the loop goes on with the
        /// next error; an exception ends the loop and is logged.
        /// </summary>
        public static int Fkt_LeseFehler(GX_GAEB clP_GaebToolBox, ref bool bP_ErrorTyp, stcError stcP_Error, CGaeb clGaeb)
        {
            bP_ErrorTyp = false;
            int nL_AnzFehler = clP_GaebToolBox.Errors.Count;

            try
            {
                if (nL_AnzFehler > 0)
                {
                    foreach (G_Error clError in clP_GaebToolBox.Errors)
                    {
                        stcP_Error.Column = clError.gColumn();
                        stcP_Error.Row = clError.gRow();
                        stcP_Error.Text = clError.gString();
                        stcP_Error.TypNum = clError.gType();
                        stcP_Error.CodeNum = clError.gCode();
                        stcP_Error.MessageCodeNum = clError.gMessageCode();
                        stcP_Error.Typ = clError.gErrorType().ToString();
                        // Once true, the flag stays true: the types other, "FEHLER", other give
                        // false, true, true.
                        bP_ErrorTyp = (bP_ErrorTyp || stcP_Error.Typ == "FEHLER");
                        stcP_Error.Code = clError.gErrorCode().ToString();
                        stcP_Error.MessageCode = clError.gMessageErrorCode().ToString();

                        CGlobal.clLog.WriteAlways("Fkt_LeseFehler", string.Format("----- INSERT ERROR: {0}", stcP_Error.Text));
                        if (!clGaeb.InsertError(stcP_Error))
                        {
                            CGlobal.clLog.WriteAlways("Fkt_LeseFehler", "Fehler beim Einfügen: " + clGaeb.Error);
                        }
                        stcP_Error.Init();
                    }
                }
            }
            catch(Exception ex)
            {
                CGlobal.clLog.WriteException("Fkt_LeseFehler", ex, ex.Message);
            }
            // Returns the count read before the loop, so failed inserts or an exception do not
            // lower it.
            return nL_AnzFehler;
        }

    }
}
