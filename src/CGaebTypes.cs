/*
 * Lists the cost component kinds that CGlobal maps cost types to.
 */
namespace JalnoNix
{
	public class CGaebTypes
	{
		public enum UpCompType 
		{
			Wages = 0,
			Materials = 1,
			Plant = 2,
			Miscellaneous = 3,
            Unknown       = 4     // für Fremdkst1-3 und FremdkstSum!!
		};
	}
}
