/*
 * A list row whose identity is the text of its first column, used for both hashing and equality.
 * The row can also render itself as a fixed-width text line for printing.
 */
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// Summary description for MainListViewItem
	/// </summary>
	public class MainListViewItem : ListViewItem
	{
		public MainListViewItem( string[] item, int index ) : base( item, index )
		{
		}

        public override int GetHashCode()
        {
            string strSeq=SubItems[0].Text;
            char[] delimiters=new char[] {':','.'};
            string[] digits = strSeq.Split(delimiters);
            // Each piece that starts with a digit shifts the total two decimal places and is then
            // added; for "12:34.56" the total goes 12, 1234, 123456.
            int res = 0;
            foreach(string digit in digits)
            {
                if( Char.IsDigit(digit,0) )
                    res = int.Parse(digit) + res*100;
            }
            return res;
        }

        public override bool Equals(object obj)
        {
            MainListViewItem item = (MainListViewItem)obj;
            // Rows with the same first-column text are equal. This agrees with GetHashCode, which
            // depends only on that text.
            bool res = (SubItems[0].Text==item.SubItems[0].Text);
            return res;
        }

        public string LineForPrinting()
        {
            string line=string.Empty;
            System.Drawing.Font oFont = this.ListView.Font;

            int height = oFont.Height * 2/3;

            int nCol=0;
            try
            {
                foreach (ColumnHeader col in this.ListView.Columns)
                {
                    string text = this.SubItems[nCol++].Text;
                    int columnWidth = col.Width / height;
                    int columnHeaderLen = col.Text.Length + 2;

                    // Each column comes out exactly as wide as its header plus two. With header
                    // "Time", "ab" gets four trailing spaces and "abcdefgh" becomes "abcd" plus
                    // two spaces.
                    if (text.Length < columnHeaderLen)
                        text = text.PadRight(columnHeaderLen, ' ');
                    else
                        text = text.Substring(0, columnHeaderLen - 2) + "  ";
                    line += text;
                }
            }
            catch
            {
            }
            return line;
        } 
    }
}
