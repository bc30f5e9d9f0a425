/*
 * Holds the traced instrument I/O records and the helpers around them.
 * SourceControlObjectCollection is a typed list of SourceControlObject items. The two event
 * classes create or open a named native event and wrap its handle in a managed event.
 * TraceEventCollection owns a set of unpackers, with VisaSiclDataUnpacker registered first as the
 * default. Every add method unpacks raw or XML data through that default unpacker, then either
 * appends or time-inserts the result, or merges an exit record into its matching enter record.
 * Help lookups use the help info gathered from each registered unpacker, in the order the
 * unpackers were added.
 */
using System;
using System.Collections;
using System.IO;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Strongly typed collection of SourceControlObject items
    /// </summary>
    [Serializable]
    public class SourceControlObjectCollection : CollectionBase
    {
        #region NestedClasses

        /// <summary>
        /// Strongly typed SourceControlObjectCollection object for enumerating.
        /// </summary>
        public class SourceControlObjectEnumerator : IEnumerator
        {
            /// <summary>
            /// Underlying non-generic enumerator that does the real work. Every member of this
            /// class forwards to it.
            /// </summary>
            IEnumerator baseEnumerator;
            /// <summary>
            /// Keeps the collection typed as IEnumerable. The interface call then reaches
            /// CollectionBase's own enumerator and not the hidden typed GetEnumerator, which
            /// returns this class and would recurse without end.
            /// </summary>
            IEnumerable collection;
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="mappings">SourceControlObjectCollection to enumerate</param>
            public SourceControlObjectEnumerator(SourceControlObjectCollection mappings)
            {
                // The cast must happen before GetEnumerator is called so that the base list
                // enumerator is the one returned.
                this.collection = ((IEnumerable)(mappings));
                this.baseEnumerator = collection.GetEnumerator();
            }
            /// <summary>
            /// Current item
            /// </summary>
            public SourceControlObject Current
            { 
                get
                {
                    // The cast assumes every stored item is a SourceControlObject, which the typed
                    // Add, Insert, AddRange and indexer keep true. Reading Current before MoveNext
                    // or after the end throws, as the base enumerator does.
                    return ((SourceControlObject)(baseEnumerator.Current));
                }
            }

            object IEnumerator.Current 
            { 
                get
                {
                    return baseEnumerator.Current ;
                }
            }

            /// <summary>
            /// Move MoveNext
            /// </summary>
            /// <returns>Status</returns>
            public bool MoveNext()
            {
                // Returns false once the last item has been passed. Both the public and the
                // explicit interface versions share the same base enumerator state.
                return baseEnumerator.MoveNext() ;
            }
            bool IEnumerator.MoveNext()
            {
                return baseEnumerator.MoveNext() ;
            }
            /// <summary>
            /// Reset
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset() ;
            }
            void IEnumerator.Reset()
            {
                baseEnumerator.Reset() ;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SourceControlObjectCollection() : base()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">Values to build the new collection</param>
        public SourceControlObjectCollection(SourceControlObjectCollection value) : base()
        {
            // Copies item references one by one in order, so the new collection shares the same
            // SourceControlObject instances. A null argument throws when its Count is read.
            this.AddRange(value);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">Values to build the new collection</param>
        public SourceControlObjectCollection(SourceControlObject[] value) : base()
        {
            this.AddRange(value);
        }
        #endregion

        #region Properties
        /// <summary>
        /// SourceControlObject indexer object for accessing array elements
        /// </summary>
        public SourceControlObject this[int index]
        {
            get
            {
                // Delegates range checking to the base list, so an index outside 0 to Count-1
                // throws ArgumentOutOfRangeException.
                return ((SourceControlObject)(List[index]));
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Add
        /// </summary>
        /// <param name="value">SourceControlObject to add</param>
        /// <returns>index where added</returns>
        public int Add(SourceControlObject value)
        {
            return (List.Add(value));
        }
        
        /// <summary>
        /// AddRange
        /// </summary>
        /// <param name="value">SourceControlObject[] to add</param>
        public void AddRange(SourceControlObject[] value)
        {
            // Adds in array order, so the items end up after any existing ones in that same order.
            // A null array throws on Length.
            for (int i = 0; (i < value.Length); i = (i + 1))
            {
                this.Add(value[i]);
            }
        }
        
        /// <summary>
        /// AddRange
        /// </summary>
        /// <param name="value">SourceControlObjectCollection to add</param>
        public void AddRange(SourceControlObjectCollection value)
        {
            for (int i = 0; (i < value.Count); i = (i + 1))
            {
                this.Add(value[i]);
            }
        }
        
        /// <summary>
        /// Contains
        /// </summary>
        /// <param name="value">SourceControlObject to check</param>
        /// <returns>Contains</returns>
        public bool Contains(SourceControlObject value)
        {
            // Uses the base list's Equals-based search, so the result depends on how
            // SourceControlObject defines equality.
            return (List.Contains(value));
        }
        /// <summary>
        /// CopyTo
        /// </summary>
        /// <param name="array">Array to copy to</param>
        /// <param name="index">Index to start copy from</param>
        public void CopyTo(SourceControlObject[] array, int index)
        {
            base.List.CopyTo(array, index);
        }
        /// <summary>
        /// IndexOf
        /// </summary>
        /// <param name="value">Item to get</param>
        /// <returns>Index found</returns>
        public int IndexOf(SourceControlObject value)
        {
            return (List.IndexOf(value));
        }
        /// <summary>
        /// Insert
        /// </summary>
        /// <param name="index">Index to insert at</param>
        /// <param name="value">Item to Insert</param>
        public void Insert(int index, SourceControlObject value)
        {
            List.Insert(index, value);
        }
        /// <summary>
        /// GetEnumerator
        /// </summary>
        /// <returns>SourceControlObjectEnumerator object</returns>
        public new SourceControlObjectEnumerator GetEnumerator()
        {
            // Hides CollectionBase.GetEnumerator so that foreach over this type gets typed items.
            // The enumerator itself goes through the IEnumerable interface to avoid calling back
            // here.
            return (new SourceControlObjectEnumerator(this));
        }
        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="value">SourceControlObject to remove</param>
        public void Remove(SourceControlObject value)
        {
            this.List.Remove(value);
        }
        #endregion
    }

    /// <summary>
    /// Abstracts the functionality to activate a manual reset event managing the object
    /// </summary>
    public class ManualResetEventObject
    {
        /// <summary>
        /// Member representing the windows manual reset event
        /// </summary>
        private System.Threading.ManualResetEvent m_manualResetEvent = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ManualResetEventObject() : this(string.Empty, 0)
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="name">Name to assign to the object</param>
        public ManualResetEventObject(string name) : this(name, 0)
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="name">Name to assign to the object</param>
        /// <param name="initialState">Initial manual reset status </param>
        public ManualResetEventObject(string name, int initialState)
        {
            // Tries to create the named event with the second argument set to 1. The auto reset
            // class passes 0 here, and that is the only difference between the two classes.
            IntPtr hEvent = (IntPtr)EventCreateWIN32API.CreateEvent(0, 1, initialState, name);
            if ( hEvent == IntPtr.Zero )
            {
                // Reached only when creation returned a zero handle. It then tries to open an
                // existing event with the same name.
                hEvent = (IntPtr)EventCreateWIN32API.OpenEvent(0x001F0003, 0, name);
            }
            if (hEvent != IntPtr.Zero)
            {
                // The managed event's own initial state mirrors initialState, which is treated as
                // false only when it is exactly 0. Its handle is then replaced by the native one.
                // If both native calls returned zero, the field stays null.
                m_manualResetEvent = new System.Threading.ManualResetEvent(initialState != 0);
                m_manualResetEvent.Handle = hEvent;
            }
        }
    }

    /// <summary>
    /// Abstracts the functionality to activate a auto reset event managing the object
    /// </summary>
    public class AutoResetEventObject
    {
        /// <summary>
        /// Member representing the windows auto reset event
        /// </summary>
        private System.Threading.AutoResetEvent m_autoResetEvent = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public AutoResetEventObject() : this(string.Empty, 0)
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="name">Name to assign to the object</param>
        public AutoResetEventObject(string name) : this(name, 0)
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="name">Name to assign to the object</param>
        /// <param name="initialState">Initial auto reset status </param>
        public AutoResetEventObject(string name, int initialState)
        {
            // Same create, then open, then wrap sequence as the manual reset class, but with 0 as
            // the second argument.
            IntPtr hEvent = (IntPtr)EventCreateWIN32API.CreateEvent(0, 0, initialState, name);
            if ( hEvent == IntPtr.Zero )
            {
                hEvent = (IntPtr)EventCreateWIN32API.OpenEvent(0x001F0003, 0, name);
            }
            if (hEvent != IntPtr.Zero)
            {
                // Any nonzero initialState counts as signaled. The wrapped handle replaces the one
                // created here.
                m_autoResetEvent = new System.Threading.AutoResetEvent(initialState != 0);
                m_autoResetEvent.Handle = hEvent;
            }
        }
    }

    /// <summary>
    /// Abstracts the methods to manage the traces generated
    /// </summary>
    public class TraceEventCollection : CollectionBase
    {
        /// <summary>
        /// Member declarations
        /// </summary>
        private TraceEventDataUnpackerCollection m_unpackers = null;
        /// <summary>
        /// Used for every unpack call. It stays null if the constructor failed, and then the add
        /// methods unpack nothing and leave itemPos untouched.
        /// </summary>
        private IEventDataUnpacker m_defaultUnpacker = null;
        /// <summary>
        /// An empty array means not yet built. SupportedLayerInfos fills it the first time it is
        /// read.
        /// </summary>
        private LayerInfo[] m_layerInfos = new LayerInfo[0];
        private string[] m_supportedLayers = new string[0];
        private int[] m_supportedLayerIDs = new int[0];

        /// <summary>
        /// The four string arrays below grow by concatenation through CopyStringArray, one block
        /// per registered unpacker, so they stay aligned by position.
        /// </summary>
        private string[] HelpFileLocation = new string[0];
        private string[] m_helpAvailableLayers = new string[0];
        private string[]  m_helpTopicPrefixes = new string[0];
        private string[]  m_helpTopicSuffixes = new string[0];
        private string[]  m_helpFilePaths = new string[0];
        /// <summary>
        /// Holds one ContextHelpInfo array per registered unpacker, in registration order.
        /// HelpAvailableFor searches this list.
        /// </summary>
        private ArrayList m_helpInfoList = new ArrayList();

        /// <summary>
        /// Constructor 
        /// </summary>
        public TraceEventCollection()
        {
            try
            {
                // The default unpacker is registered first, so its help entries come first in
                // every lookup.
                m_unpackers = new TraceEventDataUnpackerCollection();
                IEventDataUnpacker eventDataUnpacker = new VisaSiclDataUnpacker();
                if (eventDataUnpacker != null)
                {
                    m_defaultUnpacker = eventDataUnpacker;
                    m_unpackers.Add(eventDataUnpacker);
                    m_helpInfoList.Add(eventDataUnpacker.DynamicHelpInfoArray);
                    // Appends the unpacker's help strings to the accumulated arrays. If any step
                    // throws, the steps after it do not run.
                    CopyStringArray(eventDataUnpacker.HelpAvailableLayers, ref m_helpAvailableLayers);
                    CopyStringArray(eventDataUnpacker.HelpTopicPrefixes, ref m_helpTopicPrefixes);
                    CopyStringArray(eventDataUnpacker.HelpTopicSuffixes, ref m_helpTopicSuffixes);
                    CopyStringArray(eventDataUnpacker.HelpFilePaths, ref m_helpFilePaths);
                }
            }
            catch (Exception)
            {
                // The exception is caught, so construction never throws. A failure can leave
                // m_defaultUnpacker null.
            }
        }

        /// <summary>
        /// Member Accessor for the variable
        /// </summary>
        public string[]  SupportedLayers
        {
            get
            {
                // The value is cached only once it is non-empty. If the unpackers report no
                // layers, they are asked again on every read.
                if (m_supportedLayers.Length == 0 && m_unpackers != null)
                {
                    m_supportedLayers = m_unpackers.SupportedLayers;
                }
                return m_supportedLayers;
            }
        }

        /// <summary>
        /// Member Accessor for the variable
        /// </summary>
        public int[]  SupportedLayerIDs
        {
            get
            {
                if (m_supportedLayerIDs.Length == 0 && m_unpackers != null)
                {
                    m_supportedLayerIDs = m_unpackers.SupportedLayerIDs;
                }
                return m_supportedLayerIDs;
            }
        }

        /// <summary>
        /// Member Accessor for the variable
        /// </summary>
        public  LayerInfo[]  SupportedLayerInfos
        {
            get
            {
                if (m_layerInfos.Length == 0)
                {
                    // SupportedLayers and SupportedLayerIDs are read by the same index, so both
                    // must have the same length and order.
                    int layerLength = this.SupportedLayers.Length;
                    m_layerInfos = new LayerInfo[layerLength];

                    for(int i = 0 ; i < layerLength ; ++i)
                    {
                        // Each new entry goes through Insert. The array fills in descending layer
                        // ID order rather than in source order, and the result is cached once
                        // non-empty.
                        LayerInfo linfo = new LayerInfo(this.SupportedLayers[i], this.SupportedLayerIDs[i], string.Empty);
                        this.Insert(m_layerInfos, i, linfo);
                    }
                }
                return m_layerInfos;
            }
        }

        /// <summary>
        /// Add an item to the collection
        /// </summary>
        /// <param name="ed">The item to be added</param>
        public void Add(IEventData ed)
        {
            // Appends without time ordering or merging, unlike the other add methods.
            List.Add(ed);
        }

        /// <summary>
        /// Is help file available for the layer
        /// </summary>
        /// <param name="layerName">Layer Name</param>
        /// <param name="helpTopicPrefix">Help Topic Prefix</param>
        /// <param name="helpTopicSuffix">Help Topic Suffix</param>
        /// <param name="helpFilePath">Help FilePath</param>
        /// <returns>True if help is available, false otherwise</returns>
        public bool HelpAvailableFor(string layerName, ref string helpTopicPrefix, ref string helpTopicSuffix, ref string helpFilePath)
        {
            bool helpFound = false;
            // Searches unpackers in registration order and entries in array order. The first entry
            // whose layer name matches exactly wins, and the comparison is case sensitive.
            foreach (ContextHelpInfo[] contextHelpInfoArray in m_helpInfoList)
            {
                for (int i = 0; i < contextHelpInfoArray.Length; ++i)
                {
                    // On a match, all three ref outputs are overwritten. When nothing matches,
                    // false is returned and the caller's values are left as they were.
                    if (  String.Compare(contextHelpInfoArray[i].m_helpAvailableLayer, layerName) == 0 )
                    {
                        helpTopicPrefix = contextHelpInfoArray[i].m_helpTopicPrefix;
                        helpTopicSuffix = contextHelpInfoArray[i].m_helpTopicSuffix;
                        helpFilePath = contextHelpInfoArray[i].m_helpFilePath;
                        return true;
                    }
                }
            }
            return helpFound;
        }

        /// <summary>
        /// Adds the event to the list
        /// </summary>
        /// <param name="xmlEventData">XML data</param>
        /// <param name="itemPos">Item position</param>
        /// <returns>The data that was added to the list</returns>
        public IEventData AddXmlData(string xmlEventData, ref int itemPos)
        {
            IEventData ied = null;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, references in the XML to external entities or DTDs are not fetched
            // while loading.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xmlEventData);
                System.Xml.XmlElement rootNode = doc.DocumentElement;
                System.Xml.XmlNodeList nodeList = rootNode.ChildNodes;
                // Only a root element carrying a TraceSource attribute is unpacked. Its value is
                // passed to the unpacker as the source.
                if (rootNode != null && rootNode.HasAttribute("TraceSource"))
                {
                    string source = rootNode.GetAttribute("TraceSource");
                    if (m_defaultUnpacker != null)
                    {
                        ied = m_defaultUnpacker.UnpackEventData(rootNode, nodeList, source);
                        if (ied != null && !ied.IsEmpty)
                        {
                            // An exit record is not stored on its own. It is merged into its
                            // newest matching enter record, and itemPos becomes that record's
                            // index, or -1 if none matched.
                            if (ied.IsExitEvent)
                            {
                                itemPos = this.Merge(ied);
                            }
                            else
                            {
                                // A non-exit record is always appended at the end, with no time
                                // ordering. itemPos is set to the old Count, which is the new
                                // item's index.
                                itemPos = List.Count;
                                this.List.Add(ied);
                            }
                        }
                    }
                }
            }
            catch
            {
                ///Suppress Errors
            }
            return ied;
        }

        /// <summary>
        /// Adds the event at the right index position in the array collection
        /// </summary>
        /// <param name="description">Description string</param>
        /// <param name="eventData">Event buffer</param>
        /// <param name="ieInfo">Iviname</param>
        /// <param name="itemPos">Item position in the list where it has been added</param>
        public void Add(string description, System.Array eventData, IviEventInfo ieInfo, ref int itemPos)
        {
            IEventData ied = null;

            // The role is the text after the first bar. For example, "a|b" gives "b" and "x|y|z"
            // gives "y|z". A name with no bar is used whole.
            int lIndex = ieInfo.m_roleName.IndexOf("|");
            string role = string.Empty;
            if (lIndex >= 0)
            {
                role = ieInfo.m_roleName.Substring(lIndex +1);
            }
            else
            {
                role = ieInfo.m_roleName;
            }

            if (m_defaultUnpacker != null)
            {
                ied = m_defaultUnpacker.UnpackEventData(description, eventData, ieInfo, role);
                if (ied != null && !ied.IsEmpty)
                {
                    lock(this)
                    {
                        // The lock keeps the search for the slot and the insert together against
                        // other callers of this method, so the found index is still right when
                        // inserting.
                        if (this.List.Count == 0)
                        {
                            itemPos = 0;
                            this.List.Add(ied) ;
                        }
                        else if (ied.CompareEventTime(this.Item(this.List.Count - 1)) >= 0)
                        {
                            itemPos = List.Count;
                            this.List.Add(ied);
                        }
                        else
                        {
                            // The last item was already shown to be later, so the backward scan
                            // starts one before it. For times [1,3,5] and a new time of 4, it
                            // stops at index 1, because 4 is not before 3, and inserts at 2,
                            // giving [1,3,4,5].
                            int indexLength = this.List.Count - 2;
                            if (indexLength >= 0)
                            {
                                for (; ((indexLength >= 0) && (ied.CompareEventTime(this.Item(indexLength)) < 0)); --indexLength)
                                {
                                    ///find the spot
                                }
                            }
                            // When the new record is earlier than everything, the scan ends at -1
                            // and the record goes in at 0. Equal times are placed after existing
                            // records, so the order among equal times is kept.
                            this.List.Insert(indexLength + 1, ied);
                            itemPos = indexLength + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the event to the list
        /// </summary>
        /// <param name="description">Description string</param>
        /// <param name="eventData">Event buffer</param>
        /// <param name="ieInfo">Iviname</param>
        /// <param name="itemPos">Array Index in soruce control data buffer</param>
        /// <returns>The data that was added to the list</returns>
        public IEventData AddMerge(string description, System.Array eventData, IviEventInfo ieInfo, ref int itemPos)
        {
            IEventData ied = null;

            // Same role extraction as Add: the text after the first bar, or the whole name when
            // there is none.
            int lIndex = ieInfo.m_roleName.IndexOf("|");
            string role = string.Empty;
            if (lIndex >= 0)
            {
                role = ieInfo.m_roleName.Substring(lIndex +1);
            }
            else
            {
                role = ieInfo.m_roleName;
            }

            if (m_defaultUnpacker != null)
            {
                ied = m_defaultUnpacker.UnpackEventData(description, eventData, ieInfo, role);
                if (ied != null && !ied.IsEmpty)
                {
                    // Every record passed here is treated as something to merge and is never
                    // appended. If no earlier enter record matches it, it is dropped and itemPos
                    // is -1.
                    itemPos = this.Merge(ied);
                    if (itemPos < 0)
                    {
                        ied = null;
                    }
                    else
                    {
                        // Returns the stored enter record after the merge, not the freshly
                        // unpacked record.
                        ied = this.Item(itemPos);
                    }
                }
            }
            return ied;
        }

        /// <summary>
        /// Remove a given item from the collection
        /// </summary>
        /// <param name="index">Index of the item to remove</param>
        public void Remove(int index)
        {
            // An index outside the list is ignored silently instead of throwing.
            if (index > this.Count - 1 || index < 0)
            {
                return;
            }
            this.List.RemoveAt(index);
        }

        /// <summary>
        /// Returns the item at the given index in the collection
        /// </summary>
        /// <param name="index"></param>
        /// <returns>The generic event data</returns>
        public IEventData Item(int index)
        {
            return (IEventData)this.List[index];
        }

        /// <summary>
        /// Merge
        /// </summary>
        /// <param name="ed">Event Data</param>
        /// <returns>position</returns>
        private int Merge(IEventData ed)
        {
            int itemPos = -1;
            IEventData prevEd = null;
            // Scans from newest to oldest, so the most recent enter record that matches receives
            // the exit data. Only that one record is merged.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                prevEd = this.Item(i);
                // The matching rule belongs to IEventData.IsEnterEventFor. The list item is
                // changed in place and no item is removed.
                if (prevEd.IsEnterEventFor(ed))
                {
                    prevEd.Merge(ed);
                    itemPos = i;
                    break;
                }
            }
            return itemPos;
        }

        /// <summary>
        /// Copies the second array and say the dest string array
        /// </summary>
        /// <param name="source">Source string</param>
        /// <param name="dest">Destination string</param>
        private void CopyStringArray(string[] source, ref string[] dest)
        {
            // Builds a new array with dest's items first and source's after them. For example,
            // dest [a,b] and source [c] give [a,b,c]. Both arrays must be non-null.
            int length = source.Length + dest.Length;
            string[] holder = new string[length];

            int index = 0;
            for (; index < dest.Length; index++)
            {
                holder[index] = string.Copy(dest[index]);
            }

            int source_index = 0;
            // Continues from the end of dest's items, so the index i and source_index advance
            // together until the new array is full.
            for (int i = index; i < length; i++)
            {
                holder[i] = string.Copy(source[source_index++]);
            }

            // The caller's variable now refers to the combined array through the ref parameter.
            dest = holder;
        }

        /// <summary>
        /// Loading the unpacker from the given path if it exists
        /// </summary>
        /// <param name="filepath">User unpacker</param>
        /// <returns>An unpacker who can be used by  the the source control container,
        /// if found NULL otherwise</returns>
        private IEventDataUnpacker LoadUnpacker(string filepath)
        {
            IEventDataUnpacker iedUnpacker = null;
            // A missing file returns null without trying to load anything.
            if (File.Exists(filepath) == false)
            {
                return iedUnpacker;
            }

            try
            {
                // Loads the assembly into the process from the given path. Its types are then
                // scanned in the order GetTypes returns them.
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(filepath);
                Type[] assemblyType = assembly.GetTypes();
                String objectQualifiedClassName = "";
                foreach (Type type in assemblyType)
                {
                    if (type.IsClass)
                    {
                        // The interface is matched by name, ignoring case, and the first class
                        // that has it is chosen.
                        Type iedUnpackerInterface = type.GetInterface("IEventDataUnpacker", true);
                        if (iedUnpackerInterface != null)
                        {
                            objectQualifiedClassName = type.FullName;
                            break;
                        }
                    }
                }
                // The new instance is registered like the default one: added to the unpackers, to
                // the help info list and to the accumulated help strings.
                iedUnpacker = (IEventDataUnpacker)assembly.CreateInstance(objectQualifiedClassName);
                m_unpackers.Add(iedUnpacker);
                m_helpInfoList.Add(iedUnpacker.DynamicHelpInfoArray);
                CopyStringArray(iedUnpacker.HelpAvailableLayers, ref m_helpAvailableLayers);
                CopyStringArray(iedUnpacker.HelpTopicPrefixes, ref m_helpTopicPrefixes);
                CopyStringArray(iedUnpacker.HelpTopicSuffixes, ref m_helpTopicSuffixes);
                CopyStringArray(iedUnpacker.HelpFilePaths, ref m_helpFilePaths);
            }
            catch (Exception)
            {
                // Any load, scan or creation error is swallowed. The method then returns whatever
                // instance had been created so far, which may be null.
            }
            return iedUnpacker;
        }

        /// <summary>
        /// Insert the layerinfo at the position based on the layerid
        /// </summary>
        /// <param name="layerInfos">layerInfos array</param>
        /// <param name="pos">Insert position, default position that was calculated based on the array length</param>
        /// <param name="linfo">Layerinfo object</param>
        /// <returns>Position where it should be inserted</returns>
        private int Insert(LayerInfo[] layerInfos, int pos, LayerInfo linfo)
        {
            // Finds the first slot among the first pos entries whose layer ID is not greater than
            // the new one. This keeps the filled part sorted in descending ID order.
            int index = 0;
            for (; pos > index; index++)
            {
                if (linfo.m_layerID >= layerInfos[index].m_layerID)
                    break;
            }

            // If no earlier entry has a smaller or equal ID, the new entry goes into the next free
            // slot at pos.
            if (index == pos)
            {
                layerInfos[pos] = linfo;
            }
            else
            {
                // Shifts entries right to open a slot. For IDs [5,3] and a new ID of 4, index is
                // 1, slot 2 takes 3, and slot 1 takes 4, giving [5,4,3]. The array must have room
                // at pos.
                for (int i = pos; i > index; i--)
                {
                    layerInfos[i] = layerInfos[i - 1];
                }
                layerInfos[index] = linfo;
            }
            // Returns the slot where the entry was placed, which the caller does not use.
            return index;
        }
    }
}
