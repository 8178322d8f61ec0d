namespace JalnoNix
{
    /// <summary>
    /// One row of the cost-type table: program cost type, GAEB component type and PE_LPO column.
    /// </summary>
    public class MeldadorKst
    {
        public CMeldadorEnum.KstArt   art;        // type of cost unit  (Lohn, Material, Gerät, Sonstiges)
        public CGaebTypes.UpCompType  type;        // Art of component (Wages, Material, Plant, Varia)
        public string  lpoColumn;   // corresponding column in table TEAMBAU.PE_LPO

        public MeldadorKst(CMeldadorEnum.KstArt art, CGaebTypes.UpCompType type, string lpoColumn)
        {
            this.art = art;
            this.type = type;
            this.lpoColumn = lpoColumn;
        }
    }
}
