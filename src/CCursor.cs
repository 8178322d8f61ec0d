/*
 * Switches the mouse pointer through the static WinForms Cursor. Constructing an instance already
 * calls Show, which sets the wait cursor, and Hide sets the default cursor and calls Cursor.Hide.
 */
using System.Windows.Forms;

//*******************************************************************************
/// <summary>
///  Mauscursor auf Duudelkasten stellen
/// </summary>
//*******************************************************************************
    public class CCursor 
    {
        public CCursor()
        {
            this.Show();        
        }   
        
        public void Show()
        {                
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
        }

        public void Hide()
        {
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }
    }
