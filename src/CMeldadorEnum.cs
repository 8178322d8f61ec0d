/*
 * Defines KstArt as eight consecutive integers, Lohnkst = 0 through FremdkstSum = 7.
 */
namespace JalnoNix
{
    public static class CMeldadorEnum
    {
        public enum KstArt
        {
            Lohnkst = 0
            , Matkst
            , Maschkst
            , Sonstkst
            , Fremdkst1
            , Fremdkst2
            , Fremdkst3
            , FremdkstSum
        }
    }
}
