/*
 * Hands out running numbers per group number: Add returns the group's next number and advances it,
 * while GetLfd reads the number the next Add would return without changing it. Both share one list
 * of group/counter pairs, each group stored at most once.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Gupta.SQLBase.Data;

namespace JalnoNix
{
    class CAlternative
    {
        #region member
            private ArrayList clArray = new ArrayList();

        #endregion

        #region constructor
        public CAlternative()
        {
        }
        #endregion

        #region public-implementation
        public uint Add(uint nP_GrpNo)
        {
            // A group not yet seen gets 1 and is stored with 2, so repeated calls for one group
            // return 1, 2, 3.
            uint nResult = 1;
            bool bGrpNoFound = false;
            if (this.clArray.Count > 0)
            {
                for (int i = 0; i < this.clArray.Count; i++)
                {
                    stcCount p_Working = (stcCount)this.clArray[i];
                    if (p_Working.GrpNo == nP_GrpNo)
                    {
                        bGrpNoFound = true;
                        nResult = p_Working.Lfd;
                        p_Working.Lfd++;
                        // stcCount is a struct boxed in the ArrayList, so the incremented copy
                        // must be written back or the stored counter would stay unchanged.
                        this.clArray[i] = p_Working;
                        break;
                    }
                }
            }
            if (!bGrpNoFound)
            {
                this.clArray.Add(new stcCount() { GrpNo = nP_GrpNo, Lfd = 2 });
            }
            return nResult;
        }

        public uint GetLfd(int nP_GrpNo)
        {
            // 0 means the group was never passed to Add.
            uint nResult = 0;
            if (this.clArray.Count > 0)
            {
                foreach (stcCount p_Working in this.clArray)
                {
                    if (p_Working.GrpNo == nP_GrpNo)
                    {
                        nResult = p_Working.Lfd;
                    }
                }
            }
            return nResult;
        }
        #endregion

        #region struct

        private struct stcCount
        {
            public UInt32 GrpNo;
            public UInt32 Lfd;
        }
        
        #endregion

    }
        
}
