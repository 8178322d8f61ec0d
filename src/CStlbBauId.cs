/*
 * Holds one STLB-Bau ID entry: three integer codes and an optional outline text.
 */
namespace JalnoNix
{
    internal class CStlbBauID
    {
        public int ArtChrIdent { get; set; }

        public int ArtChIdx { get; set; }

        public int ChVIdent { get; set; }

        public string OutlTextPart { get; set; }
    }
}
