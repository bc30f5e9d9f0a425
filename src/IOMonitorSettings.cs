using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Pane sizes, column widths and display options of the monitor, kept in a plain XML file.
    /// </summary>
    public class IOMonitorSettings
    {
        public int MessageListViewHeight = 250;
        public int ParameterListViewWidth = 320;
        public int MaxDisplayItems = 10000;
        public bool OptimizeSpeed = false;
        public List<int> MessageListColumnWidths = new List<int>();
        public List<int> ParameterListColumnWidths = new List<int>();
        public List<int> BufferListColumnWidths = new List<int>();

        /// <summary>
        /// Reads the settings file, or gives the defaults when there is none.
        /// </summary>
        public static IOMonitorSettings Load(string path)
        {
            if (!File.Exists(path))
                return new IOMonitorSettings();
            using (FileStream stream = File.OpenRead(path))
            {
                return (IOMonitorSettings)new XmlSerializer(typeof(IOMonitorSettings)).Deserialize(stream);
            }
        }

        public void Save(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(IOMonitorSettings)).Serialize(stream, this);
            }
        }
    }
}
