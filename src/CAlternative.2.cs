using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
using System.Security.Cryptography;

namespace JalnoNix
{
    class CAlternative
    {
        /// <summary>
        /// Zählweise für alternative Positionen im Leistungsverzeichnis
        /// Wir zählen von 1 bis zu xy je Ebene
        /// Es wird die Anzahl je Ebene zurückgegeben
        /// </summary>
        /// <param name="nP_GrpNo">GrpNo</param>
        /// <returns>Anzahl im Gruppenverband</returns>
        public uint Add(uint nP_GrpNo)
        {
            uint nReturn = 1;

            bool bKeyFound = false;

            if (clArray.Count > 0)
            {
                foreach (object io in clArray)
                {
                    // The struct is unboxed as a copy, so the increment below must be written back
                    // into the list at line 38 or it is lost.
                    stcCount stObj = (stcCount)io;
                    if (stObj.GrpNo == nP_GrpNo)
                    {
                        bKeyFound = true;
                        // Lfd holds the next number to hand out, so the caller gets the current
                        // value and the stored value moves on. Example: after three adds to group
                        // 5, this returns 3 and stores 4.
                        nReturn = stObj.Lfd;
                        stObj.Lfd++;
                        clArray[clArray.IndexOf(io)] = stObj;
                        break;
                    }
                }
            }

            // A new group returns 1 and stores 2, so its next Add returns 2.
            if (!bKeyFound)
            {
                stcCount stObj;
                stObj.GrpNo = nP_GrpNo;
                stObj.Lfd = 1;
                stObj.Lfd = (uint) stObj.Lfd + 1;
                clArray.Add(stObj);
            }

            return nReturn;
        }

    

        /// <summary>
        /// Abfrage vorhandener Position
        /// </summary>
        /// <param name="nP_GrpNo">0 = Leer / 1die erste vorhandene GrpNo</param>
        /// <returns>Poszahl</returns>
        public uint GetLfd(int nP_GrpNo)
        {
            uint nReturn = 0;

            if (clArray.Count > 0)
            {
                foreach (object io in clArray)
                {
                    stcCount stObj = (stcCount)io;

                    // The int and uint are compared as long, so a negative group never matches.
                    // Each group has only one entry because Add creates one only when none is
                    // found. The value is the next number to hand out, and 0 means the group is
                    // unknown.
                    if (stObj.GrpNo == nP_GrpNo)
                    {
                        nReturn = stObj.Lfd;
                    }
                }
            }
            return nReturn;
        }

        /// <summary>
        /// Klassenvariable
        /// </summary>
        private ArrayList clArray = new ArrayList();

        /// <summary>
        /// Trackingstruktur
        /// </summary>
        private struct stcCount
        {
            public uint GrpNo;
            public uint Lfd;
        }
    }
}
