//***********************************************************************
/// <summary>
///   CBookmark  
/// </summary>
//***********************************************************************
namespace JalnoNix
{
    /// <summary>
    /// Holds one bookmark's id, caption, body and tail and renders them as RTF text. WriteTag wraps
    /// them in bookmark start and end groups, and ReadTag renders them as a MERGEFIELD field. The
    /// two tags read the values through the properties, not the fields.
    /// </summary>
    public class CBookmark
    {
        #region Private
        private string sCaption;
        private string sTail;
        private string sBody;
        private string sId;

        //**************************************************************
        //  Actions: public Constructor CBookmark
        //
        //  Initial every value
        //**************************************************************
        public CBookmark(string sP_Id, string sP_Caption, string sP_Tail, string sP_Body)
        {
            sId = sP_Id;
            sCaption = sP_Caption;            
            sTail = sP_Tail;
            // Body newlines become the RTF control word "\line ", so "a" + NewLine + "b" is stored
            // as "a\line b". A null sP_Body throws here. The Body setter stores its value without
            // this conversion.
            sBody = sP_Body.Replace(System.Environment.NewLine, @"\line ");
        }
        #endregion

        #region Public
        //**************************************************************
        //  Actions: Returns all content as bookmark
        //**************************************************************
        public string Caption
        {
            get
            {
                // A null or empty value reads as Environment.NewLine, never as "". Tail and Body
                // follow the same rule, so every slot in the tags gets some text.
                return ((string.IsNullOrEmpty(sCaption)) ? System.Environment.NewLine : sCaption);
            }
            set
            {
                sCaption = value;
            }
        }
        public string Tail
        {
            get
            {
                return ((string.IsNullOrEmpty(sTail)) ? System.Environment.NewLine : sTail);
            }
            set
            {
                sTail = value;
            }
        }
        public string Body
        {
            get
            {
                return ((string.IsNullOrEmpty(sBody)) ? System.Environment.NewLine : sBody);
            }
            set
            {
                sBody = value;
            }
        }
        public string Id
        {
            get
            {
                return sId;
            }
        }
        public string WriteTag
        {
            get{
                // "{{" and "}}" are literal braces. Id B1, caption C, body X and tail T give
                // "{{\*\bkmkstart B1}C{{\*\bkmkstart FeldB1}X{\*\bkmkend FeldB1}}T{\*\bkmkend
                // B1}}". An inner bookmark "Feld"+Id encloses only the body.
                string sB = string.Format(@"{{{{\*\bkmkstart {0}}}{1}{{{{\*\bkmkstart Feld{0}}}{2}{{\*\bkmkend Feld{0}}}}}{3}{{\*\bkmkend {0}}}}}", Id, Caption, Body, Tail);
                return sB;
            }
        }
        public string ReadTag
        {
            get
            {
                // The same values give "{\field{\*\fldinst{ MERGEFIELD B1 \\b "C" \\f "T"
                // }}{\fldrslt{CXT}}}". Caption and tail appear in the instruction and again,
                // around the body, in the field result.
                string sB = string.Format(@"{{\field{{\*\fldinst{{ MERGEFIELD {0} \\b ""{1}"" \\f ""{3}"" }}}}{{\fldrslt{{{1}{2}{3}}}}}}}",Id, Caption, Body, Tail);
                // Every "\line" left by the constructor, in caption and tail too, becomes "\par",
                // so body line breaks turn into paragraph breaks inside the field.
                return sB.Replace(@"\line", @"\par");
            }
        }

        #endregion
   }
}
