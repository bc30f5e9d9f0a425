/*
 * Maps list rows to their event data with a Hashtable keyed by MainListViewItem, so rows are
 * matched by that class's Equals and GetHashCode, which both use first-column text.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// LookUpTable class used to map an EventData object to 
    /// a ListViewItem.
    /// </summary>
    public class LookUpTable : Hashtable
    {
        // Constructor
        public LookUpTable()
        {
        }

        public void AddItem(MainListViewItem lvitem, IEventData eventData)
        {
            // Hashtable.Add throws if an equal row is already a key.
            base.Add(lvitem,eventData);
        }

        public IEventData LookUpItem(MainListViewItem lvitem)
        {
            return (IEventData)base[lvitem];
        }

        public bool RemoveItem(MainListViewItem lvitem)
        {
            bool found = base.ContainsKey(lvitem);
            if(found)
            {
                base.Remove(lvitem);
            }
            return found;
        }
    }
}
