/*
 * Turns traced instrument-I/O calls into event objects that can be listed, shown in detail, merged
 * with their matching exit event and written back out as XML. Events arrive in one of two ways: as
 * a live description string with an array of per-parameter XML strings, or as an XmlElement with
 * its parameter node list read from a saved file. Each parameter becomes a VisaSiclParam inside a
 * VisaSiclParamCollection, and adding a parameter with array data flags the owning event as
 * holding a buffer. Merge(IEventData) folds an exit event into its entry event by pairing
 * parameters by name, and keeps the exit object so DumpToXml can write the pair either as one
 * Method_Complete element or as the exit alone. The static StringResource must be set before any
 * method that builds column headers or titles, because those read the shared ResourceManager.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.InstrumentIO.Tracing  
{
    /// <summary>
    /// One instance per traced event. After Merge it stands for both halves of the call: its
    /// parameters hold entry values in slot 0 and exit values in slot 1, and m_exitEventData keeps
    /// the exit object.
    /// </summary>
    public class VisaSiclData : IEventData
    {
        /// <summary>
        /// Ordered parameters of one event. The owner reference lets Add raise the owner's
        /// m_hasBuffer flag, so array parameters must be added through the constructor that takes
        /// the owner.
        /// </summary>
        public class VisaSiclParamCollection : System.Collections.CollectionBase
        {
            #region Private DATA
            /// <summary>
            /// Owning event. Add writes m_hasBuffer on it, so it must be non-null before an array
            /// parameter is added.
            /// </summary>
            private	VisaSiclData	m_vsd;
            #endregion
            #region CTOR
            public VisaSiclParamCollection()
            {
            }
            public VisaSiclParamCollection( VisaSiclData vsd )
            {
                m_vsd   =   vsd;
            }
            #endregion
            #region PROPERTIES

            /// <summary>
            /// Scans in list order and returns the m_retVal of the first parameter flagged RetVal.
            /// When no parameter has that flag the result is 0, which cannot be told apart from a
            /// real return of 0.
            /// </summary>
            public int ReturnValue
            {
                get
                {
                    int ret = 0;
                    foreach( VisaSiclParam vsp in this )
                    {
                        if( vsp.HasReturnValue )
                        {
                            ret = vsp.m_retVal;
                            break;
                        }
                    }
                    return ret;
                }
            }
            #endregion

            #region METHODS
            /// <summary>
            /// Pairs an exit parameter with the entry parameter of the same name. The loop does not
            /// stop at a hit, so with duplicate names the last match wins. The result is null when
            /// nothing matches, and callers then skip that exit parameter.
            /// </summary>
            public VisaSiclParam FindMatchingEntryParm( VisaSiclParam exitParm )
            {

                VisaSiclParam matchesEntryParm = null;
                foreach( VisaSiclParam vsp in this )
                {
                    // String.CompareTo is a culture-sensitive, case-sensitive comparison, so names
                    // must match exactly in case.
                    if( vsp.ParamName.CompareTo( exitParm.ParamName ) == 0 )
                        matchesEntryParm = vsp;
                }
                return matchesEntryParm;
            }
            #region COLLECTIONBASE IMPLEMENTATION
            /// <summary>
            /// Any parameter that carries array data marks the owning event as having a buffer.
            /// ListViewItem and GetParamBufferCountMap only look at buffers when that flag is set.
            /// </summary>
            public void Add( VisaSiclParam parm)
            {
                if( parm.m_hasArrayData )
                    m_vsd.m_hasBuffer   =   true;

                List.Add(parm);
            }
            /// <summary>
            /// An out-of-range index is ignored instead of raising an exception, so callers get no
            /// signal that nothing was removed.
            /// </summary>
            public void Remove( int index )
            {
                // Check to see if there is an item at the supplied index.
                if (index > Count - 1 || index < 0)
                {
                    // do nothing...Nothing to remove
                }
                else
                {
                    List.RemoveAt(index);
                }
            }
            /// <summary>
            /// Positional access by list index, which is not the same as m_paramNumber once a
            /// parameter has failed to parse. An invalid index throws from the CollectionBase list.
            /// </summary>
            public VisaSiclParam Item (int index)
            {
                return ((VisaSiclParam)List[index]);
            }
            #endregion

            /// <summary>
            /// Gives the preview text for the list view's buffer column. Only the first parameter
            /// with array data is used. ArrayToString returns text only for BinHex data, so a
            /// buffer made of separate Element values yields an empty string here.
            /// </summary>
            internal string GetFirstBuffer()
            {
                string    bufferText     =   "";


                VisaSiclParam vsp   =   null;
                foreach( VisaSiclParam p in this )
                {
                    if( p.m_hasArrayData )
                    {
                        vsp  =   p;
                        break;
                    }
                }
                if( vsp != null )
                    bufferText  =   vsp.ArrayToString();

                return bufferText;
            }
            #region GetParamValueList()
            /// <summary>
            /// Finds the parameter by its parse position (m_paramNumber), not by its list index,
            /// and asks it for hex-dump rows. An empty jagged array comes back when no parameter
            /// has that position.
            /// </summary>
            internal string[][] GetParamValueList( int paramPos, ref string[]  columnHeaderText, int whichBuffer )
            {
                string[][] ret  =   new string[0][];
                foreach( VisaSiclParam p in this )
                {
                    if( p.m_paramNumber == paramPos )
                    {
                        ret =   p.GetParamValueList( ref columnHeaderText, whichBuffer );
                        break;
                    }

                }
                return ret;
            }
            #endregion
            #endregion
        }
        /// <summary>
        /// One traced parameter. Entry-side and exit-side data sit in two-slot arrays indexed by
        /// ParmConst (0 for entry, 1 for exit). Merge fills the exit slot from a separately parsed
        /// exit parameter.
        /// </summary>
        public class VisaSiclParam
        {
            #region CONSTANTS
            /// <summary>
            /// Bit flags combined in m_arrayCountMap. A value of 1 means an entry buffer exists, 2
            /// means an exit buffer exists, and 3 means both exist.
            /// </summary>
            const int InParamArrayBit   =   1;
            const int OutParamArrayBit  =   2;
            #endregion
            #region DATA
            /// <summary>
            /// Position the parameter had in the event's parameter list when it was parsed. Failed
            /// parameters still use up a number, so this can differ from the collection index.
            /// </summary>
            internal int m_paramNumber;

            // These data fields decribe the parameter
            private	string	m_paramName;
            /// <summary>
            /// Raw type text from the ParamType attribute. GetParamValues replaces it with the
            /// lower-cased element type when the type names an array.
            /// </summary>
            private	string	m_paramTypeString;
            /// <summary>
            /// Slot 0 holds the entry type and slot 1 the exit type. Both start equal, and only
            /// Merge can make slot 1 differ, which ParamTypeName then shows after a slash.
            /// </summary>
            private string[]    m_paramTypes;

            // This field contains the string version of the param value ( depends on
            // the parameter's type.
            private	string	 m_paramValueString;
            /// <summary>
            /// Exit-side scalar text copied by Merge.
            /// </summary>
            private string   m_outParamValueString;
            /// <summary>
            /// Scalar value text per side: slot 0 for entry, slot 1 for exit. It starts as two
            /// empty strings, so ParamValueString never sees null here.
            /// </summary>
            private string[] m_inOutValueString;

            /// <summary>
            /// Direction flags parsed from the InParam, OutParam and RetVal attributes. Each stays
            /// false when its attribute is missing or is not "true" or "false".
            /// </summary>
            private bool	m_isInParam;
            private bool	m_isOutParam;
            private	bool	m_isRetVal;
            /// <summary>
            /// Set when the type text starts with "void" or "pointer". Pointer parameters get a "*"
            /// prefix in ParamTypeName and show no BinHex fallback value.
            /// </summary>
            private	bool	m_isPointer;

            // For Array parameters
            private string[]   m_arrayValues;
            /// <summary>
            /// Entry-side array values that Merge assigns for in-parameters.
            /// </summary>
            private string[]   m_inArrayValues;
            private string[]   m_outArrayValues;
            /// <summary>
            /// Per-side array values, filled only when the array came as separate Element values
            /// and not as BinHex data.
            /// </summary>
            private string[][] m_inOutArrayValues;

            /// <summary>
            /// True once GetParamValues has seen an array type with at least one Element node, or
            /// once Merge has brought in exit array data.
            /// </summary>
            internal bool	m_hasArrayData;
            /// <summary>
            /// Set by any BinHexValue attribute. When it is set, BinHex data takes precedence over
            /// the per-element arrays everywhere the values are read.
            /// </summary>
            internal bool   m_hasBinHexData;

            /// <summary>
            /// Last BinHex string read, followed by copies into the in slot or the out slot
            /// according to the direction flags. An in/out parameter gets both copies.
            /// </summary>
            private string  m_binHexData;
            private string  m_inBinHexData;
            private string  m_outBinHexData;

            // Holds the data values as converted into the apporpriate system types
            internal int        m_retVal;
            /// <summary>
            /// Bits from InParamArrayBit and OutParamArrayBit that tell the detail view which side
            /// has a buffer.
            /// </summary>
            internal int        m_arrayCountMap;

            /// <summary>
            /// Event kind the parameter was parsed under. ParamValueString uses it to decide what
            /// to show for an out-parameter on an entry event.
            /// </summary>
            private	AgilentTraceEvent	m_agilentEventType;

            #endregion

            #region CTOR
            public VisaSiclParam()
            {
            }

            /// <summary>
            /// Defaults the event kind to MethodEntry.
            /// </summary>
            public VisaSiclParam( int pos, string xml )
                :this( pos, xml, AgilentTraceEvent.MethodEntry )
            {
            }
            /// <summary>
            /// Parses one parameter from a standalone XML string. Attributes are read first so that
            /// GetParamValues knows the type and direction, then every Element descendant is read
            /// as a value. A malformed string throws XmlException, and GetParameter catches it.
            /// </summary>
            public VisaSiclParam( int pos, string xml, AgilentTraceEvent eventType )
            {
                XmlDocument xmlDoc  =  new XmlDocument();
                // A null resolver stops LoadXml from fetching any external DTD or entity.
                xmlDoc.XmlResolver  =  null;
                xmlDoc.LoadXml( xml );
                XmlElement docElm   =   xmlDoc.DocumentElement;

                UnpackParm( pos, docElm, eventType );
                // Get the param value element(s).
                XmlNodeList valnodes   =   docElm.GetElementsByTagName( "Element" );
                GetParamValues( valnodes );
            }
            /// <summary>
            /// Parses a parameter element read from a saved file. When the first child is InValue,
            /// its Elements fill this parameter. An OutValue sibling is parsed into a temporary
            /// parameter marked MethodExit and folded in with Merge, which mirrors the layout
            /// DumpDataToXml writes for in/out parameters.
            /// </summary>
            public VisaSiclParam( int pos, XmlElement elm, AgilentTraceEvent eventType )
            {
                XmlDocument xmlDoc  =  new XmlDocument();
                xmlDoc.XmlResolver  =  null;

                UnpackParm( pos, elm, eventType );
                if( elm.HasChildNodes )
                {
                    XmlNode n   =   elm.FirstChild;
                    // Only the first child is checked, case-insensitively. A parameter whose first
                    // child is OutValue, or is a bare Element, goes to the else branch.
                    if( n.Name.ToLower().CompareTo("invalue") == 0 )
                    {
                        if( n.HasChildNodes )
                        {
                            string xml   = n.OuterXml;
                            // Loading OuterXml into a fresh document re-roots the search, so
                            // GetElementsByTagName finds only the InValue's own Elements and not
                            // the OutValue's.
                            xmlDoc.LoadXml( xml );
                            XmlNodeList valnodes   =   xmlDoc.GetElementsByTagName( "Element" );
                            GetParamValues( valnodes );
                        }
                        XmlNode sibling   =   n.NextSibling;
                        // The sibling must be named OutValue and have children. Otherwise the
                        // parameter keeps only its in-values.
                        if( null != sibling  &&  sibling.HasChildNodes  &&  sibling.Name.ToLower().CompareTo("outvalue") == 0 )
                        {
                            string xml   = sibling.OuterXml;
                            xmlDoc.LoadXml( xml );
                            XmlNodeList valnodes   =   xmlDoc.GetElementsByTagName( "Element" );
                            VisaSiclParam outParm   =   new VisaSiclParam();
                            // The temporary parameter reads the same attributes, so its direction
                            // flags and type match this one. Only its values come from the
                            // OutValue subtree.
                            outParm.UnpackParm( pos, elm, AgilentTraceEvent.MethodExit );
                            outParm.GetParamValues( valnodes );
                            Merge( outParm );
                        }
                    }
                    else
                    {
                        // Document doesn't contain either "INVALUE" nor "OUTVALUE" elements, 
                        // so the parameters only have one set of values. Process these values.
                        XmlNodeList valnodes   =   elm.GetElementsByTagName( "Element" );
                        GetParamValues( valnodes );
                    }
                }
            }

            /// <summary>
            /// Resets the per-value state and reads the parameter's attributes, matching names
            /// case-insensitively and ignoring unknown ones. It returns false only if something
            /// throws, and the constructors ignore that result.
            /// </summary>
            bool UnpackParm(  int pos, XmlElement elm, AgilentTraceEvent eventType )
            {
                bool ret     =    true;

                try
                {
                    m_paramNumber = pos;
                    // Both type slots start empty and are set together at the end, so the entry
                    // and exit types agree until Merge changes slot 1.
                    m_paramTypes    =   new string[2];      m_paramTypeString   =   String.Empty;
                    m_inOutValueString  =   new string[2];
                    m_inOutValueString[0]  =   m_inOutValueString[1]   =   string.Empty;
                    m_inOutArrayValues  =   new string[2][];
                    m_paramValueString  =   String.Empty;
                    m_isPointer =   false;
                    m_agilentEventType  =   eventType;

                    XmlAttributeCollection   attrs   =   elm.Attributes;
                    string lowerStr;
                    foreach( XmlAttribute attr in attrs )
                    {
                        switch( attr.Name.ToLower() )
                        {
                            case "name":
                                m_paramName =   attr.Value;
                                break;
                            case "inparam":
                                m_isInParam =   false;
                                // An unparsable Boolean leaves the flag false instead of failing
                                // the whole parameter.
                                try
                                {
                                    m_isInParam =   Boolean.Parse( attr.Value );
                                }
                                catch
                                {
                                }
                                break;
                            case "outparam":
                                m_isOutParam =   false;
                                try
                                {
                                    m_isOutParam =   Boolean.Parse( attr.Value );
                                }
                                catch
                                {
                                }
                                break;
                            case "retval":
                                m_isRetVal =   false;
                                try
                                {
                                    m_isRetVal =   Boolean.Parse( attr.Value );
                                }
                                catch
                                {
                                }
                                break;
                            case "paramtype":
                                m_paramTypeString   =   attr.Value;
                                lowerStr    =   m_paramTypeString.ToLower();
                                // The match is only on the start of the lower-cased type, so
                                // "Void*" and "pointer_to_x" both count as pointers, and
                                // "int_pointer" does not.
                                if( (lowerStr.IndexOf( "void") == 0) || (lowerStr.IndexOf( "pointer") == 0) )
                                    m_isPointer =   true;
                                break;
                        }
                    }
                    m_paramTypes[0]     =   m_paramTypes[1]     =   m_paramTypeString;

                }
                catch
                {
                    ret =   false;
                }
                return ret;
            }

            /// <summary>
            /// Reads the value nodes into scalar, array or BinHex storage. An array type is written
            /// "array-&gt;T" or "array_T" in either case, and the prefix is removed. For example,
            /// "Array_Int32" becomes "int32" and "array-&gt;Real64" becomes "real64", so the stored
            /// type is always lower-cased.
            /// </summary>
            void GetParamValues( XmlNodeList valnodes )
            {
                bool isArray    =   false;
                bool hasArrayValues =   false;
                int  numArrayValues =   0;
                string lowerStr =   m_paramTypeString.ToLower();
                int	   index    =   0;
                if( 0 == lowerStr.IndexOf( "array") )
                {
                    // After the "array" prefix, a separator can only appear at index 5 or later,
                    // so the "index > 0" test is enough to detect it.
                    index   =   lowerStr.IndexOf( "->" );       // open-vee style
                    if( index > 0 )
                    {
                        m_paramTypeString   =   lowerStr.Substring( index + 2 );
                        isArray     =   true;
                        m_paramTypes[0]     =   m_paramTypes[1]     =   m_paramTypeString;
                    }
                    else
                    {
                        index   =   lowerStr.IndexOf( "_" );       // C++ style (new)
                        if( index > 0 )
                        {
                            isArray     =   true;
                            m_paramTypeString   =   lowerStr.Substring( index + 1 );
                            m_paramTypes[0]     =   m_paramTypes[1]     =   m_paramTypeString;
                        }
                    }
                }
                // Array storage is allocated only when at least one Element exists. An array-typed
                // parameter with no Elements is left without array data and is handled as a
                // scalar.
                numArrayValues  =   valnodes.Count;
                if( isArray )
                {
                    if( numArrayValues > 0 )
                    {
                        m_arrayValues   =   new string[ numArrayValues ];
                        hasArrayValues  =   true;
                        m_hasArrayData  =   true;
                    }
                }

                int i   =   0;
                // Array slots are filled in document order. An Element that holds only BinHexValue
                // still takes up a slot, which then stays null.
                foreach( XmlElement elm in valnodes )
                {
                    XmlAttributeCollection   attrs   =   elm.Attributes;
                    foreach( XmlAttribute attr in attrs )
                    {
                        switch( attr.Name.ToLower() )
                        {
                            case "value":
                                // A scalar keeps only the last Value seen, and that value goes to
                                // both sides. Later steps narrow it by direction.
                                if( hasArrayValues )
                                    m_arrayValues[ i++]     =   attr.Value;
                                else
                                {
                                    m_paramValueString  =   attr.Value;
                                    m_inOutValueString[0]  =   m_inOutValueString[1]   =   attr.Value;
                                    if( m_isRetVal )
                                    {
                                        // A Value that is not a valid Int32 leaves m_retVal at its
                                        // previous value, which is 0 on a new parameter.
                                        try
                                        {
                                            m_retVal    =   Int32.Parse( m_paramValueString );
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                break;
                            // An in/out parameter stores the same BinHex string as both its in and
                            // its out data.
                            case "binhexvalue":
                                m_binHexData =  attr.Value;
                                if( m_isInParam )
                                    m_inBinHexData  =  m_binHexData;
                                if( m_isOutParam )
                                    m_outBinHexData =  m_binHexData; 
                                m_hasBinHexData  =  true;
                               break;
                        }
                    }
                }

                // Figure out which set of values to make available. BinHex data takes precedence
                //  over element values.
                if( isArray )
                {
                    if( m_isInParam )
                    {
                        if( hasArrayValues  &&  !m_hasBinHexData ) 
                            m_inOutArrayValues[0]    =   m_arrayValues;

                        m_arrayCountMap |= InParamArrayBit;
                    }
                    if( m_isOutParam )
                    {
                        if( hasArrayValues && !m_hasBinHexData )
                            m_inOutArrayValues[1]   =   m_arrayValues;
                        m_arrayCountMap |= OutParamArrayBit;
                    }
                }
                else
                {
                    if( m_isInParam )
                        m_inOutValueString[0]   =   m_paramValueString;
                    if( m_isOutParam )
                        m_inOutValueString[1]   =   m_paramValueString;
                }

            }

            void GetParamValue( string paramType, string hex )
            {
                string   lcPType     =   paramType.ToLower();

                if( 0 == lcPType.IndexOf( "array" ) )
                {
                    string baseType =   GetBaseType( lcPType );
                    switch( baseType )
                    {
                        case "int32":
                        break;

                    }
                }
            }
            string GetBaseType( string paramType )
            {
                string   baseType    =   String.Empty;

                return baseType;
            }
            #endregion


            #region METHODS
            /// <summary>
            /// Folds an exit-side parameter into this entry-side one. For example, an in/out array
            /// whose entry map is 1 ends with a map of 3 after the exit is merged. A scalar
            /// out-parameter clears the map to 0, so it reports no buffer.
            /// </summary>
            public void Merge( VisaSiclParam exitParm )
            {
                // The exit type replaces slot 1 only when the two differ, compared
                // case-insensitively.
                if( string.Compare( m_paramTypes[1],  exitParm.m_paramTypes[1], true ) != 0 )
                    m_paramTypes[1]     =   exitParm.m_paramTypes[1];

                // The return value comes from the exit event, where it was actually produced.
                if( m_isRetVal )
                {
                    m_retVal        =   exitParm.m_retVal;
                }
                if( exitParm.m_isOutParam )        // Set exit param values
                {
                    m_arrayCountMap |= OutParamArrayBit;

                    if( exitParm.m_hasArrayData )
                    {
                        m_hasArrayData  =   true;
                        if( exitParm.m_hasBinHexData )
                        {
                            m_outBinHexData =   exitParm.m_outBinHexData;
                            m_hasBinHexData =   true;
                        }
                        else
                        {
                            // The exit parameter's slot 1 is filled only when it was parsed as an
                            // out-parameter without BinHex data, so in any other case this copies
                            // null.
                            m_outArrayValues    =   exitParm.m_inOutArrayValues[1];
                            m_inOutArrayValues[1]   =   m_outArrayValues;
                        }
                    }
                    else
                    {
                        m_outParamValueString   =   exitParm.m_paramValueString;
                        m_inOutValueString[1]    =  exitParm.m_inOutValueString[1];
                        m_arrayCountMap =   0; // clear all previoous array state
                    }
                    m_isOutParam    =   exitParm.m_isOutParam;
                }
                else if( m_isInParam )      // update entry param values only if entry param was not out or invalid.
                {
                    m_arrayCountMap |= InParamArrayBit;
                    if( m_hasBinHexData )
                        m_inBinHexData  =   m_binHexData;
                    else if( m_hasArrayData )
                    {
                        m_inArrayValues =   m_arrayValues;
                        m_inOutArrayValues[0]   =   m_arrayValues;
                    }
                    else
                        m_arrayCountMap =   0; // clear all previoous array state
                }
            }

            /// <summary>
            /// Tells the detail view that the parameter has array data worth drilling into.
            /// </summary>
            public bool HasMoreData
            {
                get
                {
                    return m_hasArrayData;
                }
            }

            public bool HasReturnValue
            {
                get
                {
                    return m_isRetVal;
                }
            }
            public bool IsInParam
            {
                get
                {
                    return m_isInParam;
                }
            }
            public bool IsOutParam
            {
                get
                {
                    return m_isOutParam;
                }
            }
            public string ParamName
            {
                get
                {
                    return m_paramName;
                }
            }
            /// <summary>
            /// Builds a type label for the detail grid. RetVal takes precedence over the direction
            /// prefixes. Examples: an in/out int32 array gives "inout: int32[]", and an
            /// out-parameter whose exit type changed from string to int32 gives "out:
            /// string/int32".
            /// </summary>
            public string ParamTypeName
            {
                get
                {
                    string paramTypeText    =   "";
                    if( m_isRetVal )
                        paramTypeText    =   "ret: ";
                    else if( m_isInParam && m_isOutParam )
                        paramTypeText    =   "inout: ";
                    else if( m_isInParam )
                        paramTypeText    =   "in: ";
                    else if( m_isOutParam )
                        paramTypeText    =   "out: ";
                    if( m_isPointer )
                        paramTypeText    +=  "*";

                    paramTypeText   +=  m_paramTypeString;

                    // Pointers never get the "[]" suffix, even when they carry array data.
                    if( !m_isPointer  &&  m_hasArrayData )
                        paramTypeText   +=  "[]";

                    if( m_isOutParam  &&  string.Compare( m_paramTypes[0],  m_paramTypes[1], true ) != 0 )
                    {
                        paramTypeText   +=  "/";
                        paramTypeText   +=  m_paramTypes[1];
                        if( m_hasArrayData )
                            paramTypeText   +=  "[]";
                    }
                    
                    return paramTypeText;
                }
            }

            /// <summary>
            /// Gives the display text for one side, where 0 is entry and 1 is exit. The exit side
            /// is empty for parameters that are not out-parameters and for array parameters. The
            /// entry side is empty for return values. Any other index throws inside the try and
            /// yields "".
            /// </summary>
            public string ParamValueString(int which)
            {
                string ret  =   "";
                try
                {
                    if( which == ParmConst.ExitParmIndex )
                    {
                        if( !m_isOutParam )
                            return ret;
                        if( m_hasArrayData )
                            return ret;
                    }
                    string inOrOutParam =   m_inOutValueString[ which ];
                    if( !( which == ParmConst.EnterParmIndex  &&  m_isRetVal ) )
                    {
                        if( inOrOutParam.Length > 0 )
                            ret =   inOrOutParam;
                        else    // has no string value to be displayed
                        {
                            if( !m_hasArrayData )
                            {
                                // When the stored text is empty, BinHex data is shown only if the
                                // parameter is not a pointer and not an out-parameter seen on an
                                // entry event. Every other branch returns the same empty text.
                                if( AgilentTraceEvent.MethodEntry == m_agilentEventType  &&  m_isOutParam )
                                    ret =   inOrOutParam;
                                else if( m_isPointer )
                                    ret =   inOrOutParam;
                                else if( m_hasBinHexData )
                                    ret =   m_binHexData;
                                else
                                    ret     =   inOrOutParam;
                            }
                        }            
                    }
                }
                catch
                {
                }
                return ret;
            }
            /// <summary>
            /// Rebuilds the "array_" prefix that GetParamValues removed, so a dumped file parses
            /// back to the same element type. For example, "int32" with array data becomes
            /// "array_int32".
            /// </summary>
            public string	OriginalParamType( int inOrOut )
            {
                string    origType  =   m_paramTypes[inOrOut];
                if( m_hasArrayData )
                    origType    =   "array_" + origType;
                return origType;
            }
            /// <summary>
            /// In-parameters and in/out parameters report the in copy. Pure out-parameters report
            /// the out copy.
            /// </summary>
            public string BinHexValue
            {
                get
                {
                    string   ret     =   String.Empty;
                    if( m_hasBinHexData )
                    {
                        if( IsInParam )
                            ret =   m_inBinHexData;
                        else
                            ret =   m_outBinHexData;
                    }
                    return ret;
                }
            }
            public string[] ArrayData
            {
                get
                {
                    return   m_arrayValues;
                }
            }
            /// <summary>
            /// An index other than 0 or 1 gives an empty string.
            /// </summary>
            public string GetBinHexData( int inOrOut )
            {
                string   ret     =   String.Empty;
                if( inOrOut == ParmConst.EnterParmIndex )
                     ret =   m_inBinHexData;
                else if( inOrOut == ParmConst.ExitParmIndex )
                     ret =   m_outBinHexData;
                return ret;
            }
            /// <summary>
            /// An index other than 0 or 1 gives an empty array. A valid index can still give null
            /// if that side was never filled, which DumpInOrOutDataToXml checks for.
            /// </summary>
            public string[] GetArrayData( int inOrOut )
            {
                string[]   ret     =   new string[0];
                if( inOrOut == ParmConst.EnterParmIndex )
                     ret =   m_inOutArrayValues[0];
                else if( inOrOut == ParmConst.ExitParmIndex )
                     ret =   m_inOutArrayValues[1];
                return ret;
            }

            /// <summary>
            /// Only BinHex data produces preview text. Element-valued arrays give an empty string.
            /// </summary>
            public string ArrayToString()
            {
                string ret  =   String.Empty;
                if( m_hasBinHexData )
                {
                    string binHex;
                    if( m_isInParam )
                        binHex   =   m_inBinHexData;
                    else
                        binHex   =   m_outBinHexData;

                    ret =   BinHexToString( binHex );
                }
                return ret;
            }
            /// <summary>
            /// Builds a short preview of at most 32 bytes (64 hex characters), with characters that
            /// are not printable replaced by '.'. For example, "48656C6C6F0D" is 6 bytes, and 0x0D
            /// is a control character, so the result is "Hello.". A trailing odd hex digit is
            /// ignored, and invalid hex throws FormatException.
            /// </summary>
            string BinHexToString( string binHex )
            {
                string ret  =   string.Empty;
                int cnt     =   32;     // display only this many characters -- max
                int asciiSize =   binHex.Length / 2;
                int maxSize =   asciiSize > cnt ? cnt : asciiSize;
                byte[]  ba  =   new byte[ maxSize ];
                
                if( maxSize > 0 )
                {
                    //convert the data.
                    for( int i =0; i < maxSize; i++ )
                    {
                        ba[i]  =   Byte.Parse( binHex.Substring(i*2, 2), NumberStyles.AllowHexSpecifier );
                        // The printable check reads each byte as the char with that code before
                        // the bytes are decoded as UTF-8.
                        char   ch   =   (char)ba[i];
                        if( Char.IsControl( ch )  ||  !(Char.IsLetterOrDigit( ch ) || Char.IsPunctuation( ch ) || Char.IsSymbol( ch ) || Char.IsSeparator( ch ) ) )
                            ba[i]   =   (byte)UnprintingChar;
                    }
                    ret =   System.Text.Encoding.UTF8.GetString( ba );
                }
                return ret;
            }

            #region GetParamValueList()
            /// <summary>
            /// Rows exist only for BinHex arrays. The entry side reads the last BinHex string
            /// parsed, and the exit side reads the out copy set during parsing or by Merge.
            /// </summary>
            internal string[][]  GetParamValueList( ref string[]  columnHeaderText, int whichBuffer )
            {
                string[][] ret  =   new string[0][];
                if( m_hasArrayData )
                {
                    if( m_hasBinHexData )
                    {
                        string binHex;
                        if( whichBuffer == ParmConst.EnterParmIndex )
                            binHex   =   m_binHexData;
                        else
                            binHex   =   m_outBinHexData;
                        ret =   BinHexToList( ref columnHeaderText, binHex );
                    }
                }
                return ret;
            }

            /// <summary>
            /// Formats a BinHex string as 8 bytes per row, which is 16 hex characters. For example,
            /// 20 hex characters give (20+15)/16 = 2 rows. The second row has offset "00000008", 2
            /// hex pairs and 6 padding blocks of three spaces. The ASCII column is padded with
            /// spaces, and unlike GetBufferList it replaces no bytes.
            /// </summary>
            string[][]  BinHexToList( ref string[]  columnHeaderText, string binHex )
            {
                int i,j;
                string binText  =   "";
                int	binCount    =   0;
                int rowCount    =   (binHex.Length + 15) / 16;
                int index;

                byte[]  ba  =   new byte[8];
                string  hx;
                string[][]  ret =   new string[ rowCount ][];

                // Column headers come from the shared resource manager, so StringResource must
                // already be set.
                columnHeaderText =   new string[] { m_rm.GetString( "BufData_ColOffset" ),     // @"index", 
                                                    m_rm.GetString( "BufData_ColHex" ),        // "Hex", 
                                                    m_rm.GetString( "BufData_ColAscii" ) };    // "Ascii" };

                for( i = 0; i < rowCount; i++ )
                {
                    index   =   i*8;
                    for( j = 0 ; j < 8 ; j++ )
                    {
                        // Past the end of the data, a row is padded so every row has equal width:
                        // three spaces in the hex column and a space byte in the ASCII column.
                        if( binCount >= binHex.Length )
                        {
                            binText +=   "   ";
                            ba[j]    =   0x20;
                        }
                        else
                        {
                            hx      =   binHex.Substring( binCount, 2 );
                            binCount +=   2;
                            binText +=  " " + hx;
                            ba[j]    =   Byte.Parse( hx, NumberStyles.AllowHexSpecifier );
                        }
                    }
                    ret[i]  =   new string[3];
                    // The offset counts bytes, not hex characters, and is shown as eight
                    // zero-padded decimal digits.
                    ret[i][0] =   index.ToString("d8");
                    ret[i][1] =   binText;
                    binText   =   "";
                    ret[i][2] =   System.Text.Encoding.UTF8.GetString( ba );
                }
                return ret;
            }

            /// <summary>
            /// Same three-column dump, built from raw bytes. Row count is ceil(length/8), hex is
            /// written in lower case, and CR and LF bytes are replaced by '.' in the ASCII column
            /// so each row stays on one display line.
            /// </summary>
            string[][]  GetBufferList( ref string[]  columnHeaderText, byte[] ba )
            {
                int i,j;
                byte binByte;
                string binText  =   "";
                int	binCount    =   0;
                int rowCount    =   (ba.Length + 7) / 8;
                int index;

                byte[]  byteArray  =   new byte[8];
                string[][]  ret =   new string[ rowCount ][];

                columnHeaderText =   new string[] { m_rm.GetString( "BufData_ColOffset" ),     // @"index", 
                                                    m_rm.GetString( "BufData_ColHex" ),        // "Hex", 
                                                    m_rm.GetString( "BufData_ColAscii" ) };    // "Ascii" };

                for( i = 0; i < rowCount; i++ )
                {
                    index   =   i*8;
                    for( j = 0 ; j < 8 ; j++ )
                    {
                        if( binCount >= ba.Length )
                        {
                            binText +=   "   ";
                            byteArray[j]    =   0x20;
                        }
                        else
                        {
                            binByte  =   ba[ binCount++ ];
                            binText +=  " " + binByte.ToString("x2") ;

                            if( binByte == 0x0D  ||  binByte == 0x0A )
                              binByte   =   (byte)UnprintingChar;
                            byteArray[j]    =   binByte;
                        }
                    }
                    ret[i]  =   new string[3];
                    ret[i][0] =   index.ToString("d8");
                    ret[i][1] =   binText;
                    binText   =   "";
                    ret[i][2] =   System.Text.Encoding.UTF8.GetString( byteArray );
                }
                return ret;
            }

            /// <summary>
            /// Copies the first four bytes into the int in memory order, so the result follows the
            /// machine's byte order. The array must hold at least four bytes, and the class must be
            /// compiled with unsafe code allowed.
            /// </summary>
            unsafe int  ByteArrayToInt32( byte[] ba )
            {
                int ret;
                byte* b =   (byte*)&ret;
                for( int i = 0; i < 4; i++ )
                    *b++ =   ba[i];
                return   ret;
            }
            /// <summary>
            /// Same memory-order copy as ByteArrayToInt32, into a 4-byte float.
            /// </summary>
            unsafe float ByteArrayToReal32( byte[] ba )
            {
                float ret;
                byte* b =   (byte*)&ret;
                for( int i = 0; i < 4; i++ )
                    *b++ =   ba[i];
                return   ret;
            }
            /// <summary>
            /// Same memory-order copy, into an 8-byte double. The array needs at least eight bytes.
            /// </summary>
            unsafe double ByteArrayToReal64( byte[] ba )
            {
                double ret;
                byte* b =   (byte*)&ret;
                for( int i = 0; i < 8; i++ )
                    *b++ =   ba[i];
                return   ret;
            }
            /// <summary>
            /// Reads the first paramSize bytes as a big-endian number. For example, {0x01, 0x02}
            /// with a size of 2 gives 258. In an unchecked context, bytes beyond the eighth push
            /// the high bytes out.
            /// </summary>
            ulong ByteArrayToULong( byte[] ba, int paramSize )
            {
                ulong ret   =    0;
                for( int i = 0; i < paramSize; i++ )
                {
                    ret =   ret * 256 + ba[i];
                }
                return   ret;
            }
            /// <summary>
            /// Reinterprets the unsigned value. Eight bytes with the top bit set come out negative.
            /// </summary>
            long ByteArrayToLong( byte[] ba, int paramSize )
            {
                return   (long)ByteArrayToULong( ba, paramSize );
            }
            #endregion
            #endregion
        }
        #region Constants
        /// <summary>
        /// Replacement shown for bytes that would not print, in previews and hex dumps.
        /// </summary>
        private const char UnprintingChar    =    '.';
        /// <summary>
        /// Element name used when a merged entry/exit pair is written as one record. Unpack
        /// recognizes it case-insensitively when reading files back.
        /// </summary>
        private const string MethodComplete  =    "Method_Complete";
		/// <summary>
		/// Indexes into the two-slot per-parameter arrays: 0 for entry data and 1 for exit data.
		/// </summary>
		public class ParmConst
		{
			public const int EnterParmIndex	=	0;
			public const int ExitParmIndex	=	1;
		}
        #endregion
        // use API strings
        private string  m_typeName          = "VISA:SICL:Tulip";
        /// <summary>
        /// Shared by all instances and null until StringResource is assigned.
        /// GetApiDetailTitleString and the dump builders read it.
        /// </summary>
        private static ResourceManager m_rm;
        private AgilentTraceEvent   m_agilentTraceEvent;
        private string  m_xmlElmTypeName;
        private string  m_layerName;
        private UInt32  m_processID;
        private UInt32  m_threadID;
        private string  m_programName;
        private string  m_apiName;
        private Int32   m_paramCount;
        private Int32   m_actualParamCount;
        private string  m_devName;
        /// <summary>
        /// Elapsed time text exactly as received, written back unchanged as the ElapsedNS
        /// attribute.
        /// </summary>
        private string  m_elapsedNS;
        private string  m_timeStampString   =   "";
        /// <summary>
        /// Timestamp shown in the list view. For file events it is the raw attribute text, and
        /// IsEnterEventFor then compares it.
        /// </summary>
        private string	m_showTimeString    =   "";
        /// <summary>
        /// Elapsed time in milliseconds, derived from the nanosecond attribute.
        /// </summary>
        private double  m_elapsedShowTime;
        /// <summary>
        /// Starts at -1 and is set to 0 when the method header is parsed. It becomes positive only
        /// once an elapsed time is read or merged in, and ListViewItem treats a positive value as
        /// meaning the call has finished.
        /// </summary>
        private Int64   m_elapsedTime   =   -1;
        private sbyte   m_warningLevel;
        private Int32   m_returnStatus;
        private string  m_symStatusName;
        private bool    m_hasHresult;
        private Int32   m_hResult;
        /// <summary>
        /// Built only for live events. File events leave it null, which switches IsEnterEventFor to
        /// a string comparison.
        /// </summary>
        private TimeStamp   m_timeStamp;
        private Int32   m_hashNumber;

        /// <summary>
        /// Raised by VisaSiclParamCollection.Add and by Merge. It is never cleared once set.
        /// </summary>
        internal bool   m_hasBuffer;
        /// <summary>
        /// Set on both events by Merge, and on file records named Method_Complete. It makes
        /// DumpToXml write a single Method_Complete element.
        /// </summary>
        private bool    m_merged;
        private bool    m_isEmpty;
        public VisaSiclParamCollection  m_params;
        public VisaSiclParamCollection  m_exitParams;
        /// <summary>
        /// Exit event folded in by Merge. DumpToXml writes it in place of this object when asked to
        /// undo the merge.
        /// </summary>
        private VisaSiclData    m_exitEventData;

        #region CTOR
        public VisaSiclData()
        {
            m_params    =   new VisaSiclParamCollection( this );    
        }
        public VisaSiclData( Array eventData, string layer )
        {
        }
        /// <summary>
        /// Live-event constructor. The description must carry a Timestamp attribute, because the
        /// hash is computed from m_timeStamp.
        /// </summary>
        public VisaSiclData( string description, Array eventData, IviEventInfo ieInfo, string layer )
        {
			m_params	=	new VisaSiclParamCollection( this );
            Unpack( description, eventData, ieInfo, layer );
			m_hashNumber   =   this.ComputeHashNumber();
		}
        /// <summary>
        /// File-loading constructor. No hash is computed, because file events keep no TimeStamp
        /// object.
        /// </summary>
        public VisaSiclData( XmlElement method, XmlNodeList parms, string eventSource )
        {
            m_params    =   new VisaSiclParamCollection( this );
            Unpack( method, parms, eventSource );
        }
        #endregion

		/// <summary>
		/// Write-only. It must be set once before resource strings are needed, and the value is
		/// shared by every instance.
		/// </summary>
		public static ResourceManager StringResource
		{
			set
			{
				m_rm    =   value;
			}
		}

        #region IEventData MEMBERS
        public string TypeName
        {
            get
            {
                return	m_typeName;
            }
        }
        public string LayerName
        {
            get
            {
                return	m_layerName;
            }
        }
        /// <summary>
        /// Merge overwrites this with the exit parameters' ReturnValue.
        /// </summary>
        public Int32 ReturnStatus
        {
            get
            {
                return m_returnStatus;
            }
            set
            {
                m_returnStatus  =  value;       // should never be called
            }
        }
		public TimeStamp EventTimeStamp
		{
			get
			{
				return m_timeStamp;
			}
		}
		#region Supported Layer Info
        public string	SupportedLayer
        {
            get
            {
                return m_layerName;
            }
        }
        public int	SupportedLayerID
        {
            get
            {
                return	0;
            }
        }
		#endregion
        #region  File Outpu methods
        public bool	DumpToXml( XmlTextWriter writer )
        {
            return DumpToXml( writer, false );
        }
        /// <summary>
        /// Writes one event element. With undoMerge on a merged entry, the stored exit event is
        /// written instead. The header attributes still come from this object, while the element
        /// name, HRESULT, elapsed time and parameters come from the chosen event. Any exception
        /// gives false, and anything already written stays in the writer.
        /// </summary>
        public bool	DumpToXml( XmlTextWriter writer, bool undoMerge)
        {
            bool isSuccess  =   true;
            VisaSiclData entryData  =   this;
            if( undoMerge  &&  m_exitEventData != null )    // MergedEntry event
                entryData           =  m_exitEventData;

            try
            {
                string xmlElementName   =   entryData.m_xmlElmTypeName;
                int inOrOut = ParmConst.EnterParmIndex;

                // A merged event written normally becomes Method_Complete. An exit or error event
                // keeps its own name and writes its exit-side values.
                if( entryData.m_merged  &&  !undoMerge )
                    xmlElementName   =   MethodComplete;  
                else if( entryData.IsExitEvent )
                {
	                xmlElementName  =  entryData.m_xmlElmTypeName;
	                inOrOut =  ParmConst.ExitParmIndex;
                }                
                writer.WriteStartElement( xmlElementName );

                writer.WriteAttributeString( "TraceSource",     m_layerName );
                writer.WriteAttributeString( "MethodName",      m_apiName );
                writer.WriteAttributeString( "Timestamp",       m_showTimeString );
                writer.WriteAttributeString( "AppName",         m_programName );
                writer.WriteAttributeString( "ThreadID",        m_threadID.ToString() );
                writer.WriteAttributeString( "ProcessID",       m_processID.ToString() );
                writer.WriteAttributeString( "Address",         m_devName );
                writer.WriteAttributeString( "ParamCount",      m_paramCount.ToString() );

                if( entryData.m_hasHresult )
                    writer.WriteAttributeString( "HRESULT",     m_hResult.ToString() );
                // Elapsed time is written only when it can exist, that is for merged or exit
                // events.
                if( entryData.IsMergedData || entryData.IsExitEvent )
                    writer.WriteAttributeString( "ElapsedNS",   entryData.m_elapsedNS );

                string originalParamType;
                // The type written for an out-parameter comes from its exit slot, so a type
                // changed by the call is kept.
                foreach( VisaSiclParam vsp  in  entryData.m_params)
                {
                    writer.WriteStartElement( "Parameter" );
                    originalParamType   =   vsp.OriginalParamType(ParmConst.EnterParmIndex);
                    if( vsp.IsOutParam )
                        originalParamType   =   vsp.OriginalParamType(ParmConst.ExitParmIndex);
                    writer.WriteAttributeString( "Name",            vsp.ParamName );
                    writer.WriteAttributeString( "RetVal",          vsp.HasReturnValue.ToString() );
                    writer.WriteAttributeString( "InParam",         vsp.IsInParam.ToString() );
                    writer.WriteAttributeString( "OutParam",        vsp.IsOutParam.ToString() );
                    writer.WriteAttributeString( "ParamType",       originalParamType );
                    DumpDataToXml( vsp, writer, inOrOut );
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.Flush( );
            }   
            catch
            {
                isSuccess  = false;
            }
            return isSuccess;
        }   
        #region Protected implementation implementation
        /// <summary>
        /// An in/out parameter is wrapped in InValue and OutValue elements, which is the layout the
        /// XmlElement parameter constructor reads back. Every other parameter gets one value set
        /// for the event's side. Write failures surface as exceptions that DumpToXml catches.
        /// </summary>
        bool    DumpDataToXml( VisaSiclParam vsp, XmlTextWriter writer, int inOrOut )
        {
            bool isSuccess  =   true;
            if( vsp.IsInParam  &&  vsp.IsOutParam )
            {
                writer.WriteStartElement( "InValue" );
                isSuccess   =   DumpInOrOutDataToXml( vsp, writer, ParmConst.EnterParmIndex );
                writer.WriteEndElement();
                writer.WriteStartElement( "OutValue" );
                isSuccess   =   DumpInOrOutDataToXml( vsp, writer, ParmConst.ExitParmIndex );
                writer.WriteEndElement();
                writer.Flush();
            }
            else
            {
                isSuccess   =   DumpInOrOutDataToXml( vsp, writer, inOrOut );
            }
            return isSuccess;
        }
        /// <summary>
        /// Writes the Element children of one side. A BinHex array becomes one Element with
        /// BinHexValue. An element array becomes one Element per value, or nothing when there are
        /// no values. A scalar becomes one Element with Value.
        /// </summary>
        bool    DumpInOrOutDataToXml( VisaSiclParam vsp, XmlTextWriter writer, int inOrOut )
        {
            bool isSuccess  =   true;

            if( vsp.m_hasArrayData )
            {
                if( vsp.m_hasBinHexData )
                {
                    writer.WriteStartElement( "Element" );
                    // Only in/out parameters select BinHex data by side. Pure in- or
                    // out-parameters use the single copy that BinHexValue picks.
                    writer.WriteAttributeString( "BinHexValue", vsp.IsInParam && vsp.IsOutParam ? vsp.GetBinHexData( inOrOut ) : vsp.BinHexValue );
                    writer.WriteEndElement();
                }
                else
                {
                    string[] eVals  =   vsp.IsInParam && vsp.IsOutParam ? vsp.GetArrayData( inOrOut ) : vsp.ArrayData;
                    if( (eVals != null)  &&  eVals.Length > 0 )
                    {
                        foreach( string val in eVals )
                        {
                            writer.WriteStartElement( "Element" );
                            writer.WriteAttributeString( "Value", val );
                            writer.WriteEndElement();
                        }
                    }
                }
            }
            else
            {
                writer.WriteStartElement( "Element" );
                string valAsText =   vsp.ParamValueString( inOrOut );

                // MethodExit and MethodError targets could be from a merged collection, so 
                // we need to pick out the correct data.
                if( m_merged )
                {
                    if( vsp.IsOutParam  &&  vsp.HasReturnValue )
                        valAsText   =   vsp.m_retVal.ToString();
                    else if( vsp.IsInParam  &&  vsp.IsOutParam )
                        valAsText   =   vsp.ParamValueString( inOrOut );
                    else if( vsp.IsInParam )
                        valAsText   =   vsp.ParamValueString( ParmConst.EnterParmIndex);
                    else
                        valAsText   =   vsp.ParamValueString( ParmConst.ExitParmIndex);

                }   // original data from unmerged collection
                else if( vsp.IsOutParam  &&  vsp.HasReturnValue )
                        valAsText   =   vsp.m_retVal.ToString();


                writer.WriteAttributeString( "Value", valAsText );
                writer.WriteEndElement();
            }
            writer.Flush();
            return isSuccess;
        }
        #endregion
        #endregion
        /// <summary>
        /// Matches the event's layer against any of the given names, ignoring case. An empty array
        /// gives false.
        /// </summary>
        public bool SupportsOneOfLayers( string[] layerNames )  // Open-vee style Trace source
        {
            bool found  =   false;
            foreach( string name in layerNames )
            {
                if( name.ToLower().Equals( m_layerName.ToLower() ) )
                {
                    found   =   true;
                    break;
                }
            }
            return found;
        }
        /// <summary>
        /// Eight list-view columns: time, program, device, layer, API, buffer preview, status and
        /// elapsed milliseconds. Status and elapsed time are filled only once the call has
        /// finished. Otherwise they show "--" and "0".
        /// </summary>
        public string[] ListViewItem        // Used by ListView
        {
            get
            {
                string[]    ret =   new string[8];
                ret[0]  =   m_showTimeString;       // start sec
                ret[1]  =   m_programName;          // prog name
                ret[2]  =   m_devName;              // device origin
                char[] sep    =   new char[1] { ' '};
                // The split stops at three fields, so the third field keeps the rest of the name.
                // For example, "x y top" shows "SICL", while "x y top z" shows "SICL Detail".
                // Fewer than three fields shows the layer name as it is.
                string[] f    =   m_layerName.Trim().Split( sep, 3 );
                if( 3 == f.Length )
                {
                    if( f[2].ToLower().CompareTo( "top" ) == 0 )
                        ret[3]  =   "SICL";
                    else
                        ret[3]  =   "SICL Detail";
                }
                else
                    ret[3]  =   m_layerName;

                ret[4]  =   m_apiName;
                ret[5]  =   "";
                if( m_hasBuffer )
                {
                    ret[5]  =   m_params.GetFirstBuffer();
                }
                if( m_elapsedTime > 0 )
                {
                    // The layer name is compared case-insensitively with a fixed VISA layer name.
                    // For that layer, status codes are shown by symbolic name. Other layers show
                    // the number.
                    if( string.Compare( m_layerName, "Agilent VISA", true ) == 0 )
                        ret[6]  =   convertVisaStatusToString(this.m_params.ReturnValue);
                    else
                        ret[6]  =   m_params.ReturnValue.ToString();
                    // Three decimals in milliseconds. For example, 1500000 ns gives "1.500".
                    ret[7]  =   m_elapsedShowTime.ToString( "F3" );
                }
                else
                {
                    ret[6]  =   "--";
                    ret[7]  = 0.ToString("D") ;
                }
                return ret;
            }
        }
        /// <summary>
        /// MethodError maps to ErrorEvent. Any other value, including an unknown event, maps to
        /// OtherEvent.
        /// </summary>
        public TraceEventType TraceEventType
        {
            get
            {
                TraceEventType ret;
                switch( m_agilentTraceEvent )
                {
                    case AgilentTraceEvent.MethodEntry:
                        ret  =   TraceEventType.EnterEvent;
                        break;
                    case AgilentTraceEvent.MethodExit:
                        ret  =   TraceEventType.ExitEvent;
                        break;
                    case AgilentTraceEvent.MethodError:
                        ret  =   TraceEventType.ErrorEvent;
                        break;
                    case AgilentTraceEvent.MethodComplete:
                        ret  =   TraceEventType.CompleteEvent;
                        break;
                    default:
                        ret  =   TraceEventType.OtherEvent;
                        break;

                }
                return ret;
            }
        }
        public bool IsEntryEvent
        {
            get
            {
                return m_agilentTraceEvent == AgilentTraceEvent.MethodEntry;
            }
        }
        /// <summary>
        /// Error events count as exits, so DumpToXml writes their exit-side values.
        /// </summary>
        public bool IsExitEvent
        {
            get
            {
                return ((m_agilentTraceEvent == AgilentTraceEvent.MethodExit)
                            || (m_agilentTraceEvent == AgilentTraceEvent.MethodError));
            }
        }
        public bool IsMergedData
        {
            get
            {
                return m_merged;
            }
            set
            {
                m_merged    =   value;
            }
        }

        /// <summary>
        /// For the two fixed VISA layer names, non-negative HRESULTs are treated as success and
        /// reported as 0, while negative values pass through. For example, 5 becomes 0 and -3 stays
        /// -3. Other layers get the raw value.
        /// </summary>
        public Int32    ErrorValue
        {
            get
            {
                if( (m_layerName.ToLower().Trim() == "visacom")  || (m_layerName.ToLower().Trim() == "agilent visa"))
                {
                    if( m_hResult >= 0 )
                        return 0;
                    else
                        return m_hResult;
                }
                return m_hResult;
            }
        }
        public int    WarningLevel
        {
            get
            {
                return m_warningLevel;
            }
        }
        public bool	IsEmpty
        {
            get
            {
                return m_isEmpty;
            }
        }
        public string HelpPrefix
        {
            get
            {
                return m_layerName;
            }
        }
        /// <summary>
        /// Exact match on "SICL" or "VISA", ignoring case.
        /// </summary>
        public bool SupportHelpFor( string layerName ) // used by public dotNET helper plugin
        {
            bool ret   =   false;

            if( 0 == string.Compare( layerName, "SICL", true )  ||  0 == string.Compare( "VISA", layerName, true ) )
                ret   =   true;
            return ret;
        }
        /// <summary>
        /// Accepts an exact "SICL" or "VISA" ignoring case, or any layer name that contains either
        /// word in upper case. For example, "visa" and "IviVISA32" pass, but "visacom" does not.
        /// </summary>
        public bool SupportHelp     // used by Command form to show API helpfile link enabled in context menu
        {
            get
            {
                bool ret   =   false;

                if( 0 == string.Compare( m_layerName, "SICL", true )  ||  0 == string.Compare( "VISA", m_layerName, true ) )
                    ret   =   true;
                else if( m_layerName.IndexOf("SICL") >= 0  ||   m_layerName.IndexOf("VISA") >= 0 ) // covers IADexVISA, MSXML, ...
                    ret   =   true;
                return ret;
            }
        }
        public string ApiName
        {
            get
            {
                return m_apiName;
            }
        }
        /// <summary>
        /// Title of the form "&lt;api&gt; - PID n; TID m", where the separators and labels come
        /// from resources. StringResource must be set first.
        /// </summary>
        public string GetApiDetailTitleString()
        {
            string ret  =   m_apiName +  m_rm.GetString( "VisaSicl_SeparatorDash" ) + // "  -  "    
                                m_rm.GetString( "VisaSicl_ApiTitleProcID" )+ " " +  m_processID.ToString() +    // "PID"
                                m_rm.GetString( "VisaSicl_SeparatorSemiColon") + // ";  "
                                m_rm.GetString( "VisaSicl_ApiTitleThreadID" ) + " " +   m_threadID.ToString();  // "TID"
            return ret;
        }
        public string[][]   GetParamEntries( ref bool[] hasmoredata )
        {
            string[][] ret = new string[m_params.Count][];

            hasmoredata  =  new bool[ m_params.Count ];

            int i   =   0;
            string enterValueString;
            string exitValueString;

            foreach( VisaSiclParam vsp  in  this.m_params )
            {
                hasmoredata[i]    =   vsp.HasMoreData;
                ret[i]              =  new string[3];
                ret[i][0]           =  vsp.ParamName;
                ret[i][1]           =  vsp.ParamTypeName;

                enterValueString  =   vsp.ParamValueString( ParmConst.EnterParmIndex );
                exitValueString   =   vsp.ParamValueString( ParmConst.ExitParmIndex );
                if( exitValueString.Length > 0 )
                {
                    if( enterValueString.Length > 0 )
                        ret[i][2]       =  enterValueString +"/"+ exitValueString;
                    else
                        ret[i][2]       =  exitValueString;
                }
                else
                {
                    ret[i][2]           =  enterValueString;
                    if( vsp.IsOutParam )
                    {
                        if( enterValueString.Length == 0 )
                            ret[i][2]   +=  "*" ;
                        else
                            ret[i][2]   +=  "/*";
                    }
                    else if( 0 == enterValueString.Length  &&  vsp.IsInParam )
                        ret[i][2]   +=  "*";

                }
                i++;
            }
            return ret;
        }
        public string GetParamValueText( int paramPos )
        {
            return  "1";
        }

        /// <summary>
        /// Looks up the parameter by list index, not by m_paramNumber, and gives its buffer bits
        /// only when the event holds a buffer. Otherwise the result is 0. An invalid index throws
        /// when a buffer exists.
        /// </summary>
        public int GetParamBufferCountMap( int paramPos )
        {
            int ret     =   0;
            if( m_hasBuffer )
            {
                VisaSiclParam p    =   m_params.Item( paramPos );
                ret     =   p.m_arrayCountMap;
            }
            return ret;
        }

        public string[][] GetParamValueList( int paramPos, ref string[] columnHeaderText )
        {
            string[][] ret  =   new string[0][];
            return ret;
        }
        /// <summary>
        /// paramPos is matched against parse positions, and whichBuffer selects the entry or exit
        /// side.
        /// </summary>
        public string[][] GetParamValueList( int paramPos, ref string[] columnHeaderText, int whichBuffer )
        {
            string[][] ret  =   m_params.GetParamValueList( paramPos, ref columnHeaderText, whichBuffer );
            return ret;
        }
        public bool FieldMatch( int fieldIndex, string searchString )   
        {
            // Not appropriate for this kind of data
            return false;
        }

		public string[] GetPrintData()  
		{
            // Not appropriate for this kind of data
			string[] ret  =   new string[ 0 ];
			return ret;
		}
        /// <summary>
        /// Tells whether the given event is the same call as this one. The cast throws for other
        /// IEventData types. For file events the displayed timestamps must match exactly and this
        /// event must not already be merged. For live events the TimeStamp objects decide.
        /// </summary>
        public bool IsEnterEventFor( IEventData ed )
        {
            VisaSiclData   vsd    =   (VisaSiclData)ed;
            if( m_timeStamp == null )
                return ( 0 == string.Compare( this.m_showTimeString, vsd.m_showTimeString ) ) && !IsMergedData;
            else
                return m_timeStamp.SameTime( vsd.m_timeStamp );
        }
        public int CompareEventTime( IEventData ed )
        {
            return EventTimeStamp.CompareTime( ed.EventTimeStamp );
        }
        /// <summary>
        /// Absorbs an exit event: status, timings and HRESULT are copied, and each exit parameter
        /// updates the entry parameter with the same name. Exit parameters with no matching name
        /// are dropped. Both events are then flagged merged, and the result is always true.
        /// </summary>
        public bool Merge( IEventData ed )
        {
            VisaSiclData   vsd   =   (VisaSiclData)ed;
            // The buffer flag is only ever turned on, so an entry buffer is not lost when the exit
            // has none.
            if( vsd.m_hasBuffer )
                m_hasBuffer    =   vsd.m_hasBuffer;
            this.m_warningLevel   =   vsd.m_warningLevel;
            this.m_returnStatus   =   vsd.m_params.ReturnValue;
            this.m_symStatusName  =   vsd.m_symStatusName;
            this.m_elapsedTime    =   vsd.m_elapsedTime;
            this.m_elapsedShowTime   =   vsd.m_elapsedShowTime;
            this.m_elapsedNS      =   vsd.m_elapsedNS;
            this.m_hResult        =   vsd.m_hResult;
            this.m_hasHresult     =   vsd.m_hasHresult;

            VisaSiclParam matchParm;
            foreach( VisaSiclParam p in vsd.m_params )
            {
                matchParm    =   this.m_params.FindMatchingEntryParm( p );
                if( null != matchParm )
                    matchParm.Merge( p );
            }
            vsd.m_merged        =   true;
            m_exitEventData     =   vsd;
            this.m_merged       =   true;

            return this.m_merged;
        }
        #endregion
        #region PRIVATE METHODS

        /// <summary>
        /// Live-event parse. The header comes from the description XML, and each array item is one
        /// parameter's XML string. Items must be strings, or the foreach cast throws. A parameter
        /// that fails to parse is skipped, but its position number is still used.
        /// </summary>
        void Unpack( string description, Array eventData, IviEventInfo ieInfo, string eventSource )
        {
            XmlDocument   descDoc   =   new XmlDocument();
            descDoc.XmlResolver     =   null;
            descDoc.LoadXml( description );

            // A header whose XML is invalid marks the event empty, and then no parameters are
            // read.
            m_isEmpty   =   !UnpackMethod( descDoc.DocumentElement, (AgilentTraceEvent)ieInfo.m_eventCode, eventSource );
            if( !m_isEmpty && eventData.Length > 0 )
            {
                m_actualParamCount    =   eventData.Length;
                int i =   0;
                foreach( string s in eventData )
                    GetParameter( i++, s );
            }
        }
        /// <summary>
        /// File-record parse. The element name decides the event kind, case-insensitively. An
        /// unrecognized name stays MethodUnknown, so only "Unknown event" is recorded. A
        /// Method_Complete record is merged with itself, so each parameter's own values fill its
        /// exit slots and its status fields are copied over unchanged.
        /// </summary>
        void Unpack( XmlElement method, XmlNodeList parms, string eventSource )
        {
            AgilentTraceEvent agEvent   =   AgilentTraceEvent.MethodUnknown;

            m_xmlElmTypeName    =   method.Name;
            switch( m_xmlElmTypeName.ToLower() )
            {
                case "method_complete":
                    agEvent     =    AgilentTraceEvent.MethodComplete;
                    m_merged    =   true;
                    break;
                case "method_enter":
                    agEvent     =    AgilentTraceEvent.MethodEntry;
                    break;
                case "method_exit":
                    agEvent     =    AgilentTraceEvent.MethodExit;
                    break;
                case "method_error":
                    agEvent     =    AgilentTraceEvent.MethodError;
                    break;
            }

            m_isEmpty   =   !UnpackXMLMethod( method, agEvent, eventSource );
            if( !m_isEmpty )
            {
                m_actualParamCount    =   parms.Count;
                int i = 0;
                foreach( XmlElement v in parms )
                    GetParameter( i++, v );
            }
            if( m_merged )
                Merge( this );
        }
        /// <summary>
        /// Records the event kind and layer, resets the elapsed time to 0, then reads the header
        /// attributes for the four known kinds. Only XmlException is caught here, so a malformed
        /// HRESULT raises FormatException out of the constructor.
        /// </summary>
        bool	UnpackMethod( XmlElement elm, AgilentTraceEvent eventType, string eventSource )
        {
            bool ret	=	true;
            m_agilentTraceEvent	=	eventType;

            XmlAttributeCollection   attrs   =   elm.Attributes;
            try
            {
                m_layerName  =   eventSource;
                m_elapsedTime   =   0;  // used for determining whether method has ended
                m_xmlElmTypeName    =   elm.Name;

                switch( eventType )
                {
                    case AgilentTraceEvent.MethodEntry:
                    case AgilentTraceEvent.MethodExit:
                    case AgilentTraceEvent.MethodError:
                    case AgilentTraceEvent.MethodComplete:
                        foreach( XmlAttribute attr in attrs )
                        {
                            GetCommonAttr( attr );
                        }
                        break;
                    default:
                        m_apiName       =   "Unknown event";
                        break;
                }
            }
            catch( XmlException )
            {
                ret	=	false;
            }
            return ret;
        }
        /// <summary>
        /// Same as UnpackMethod, except that timestamps are kept as plain text through
        /// GetCommonXMLAttr.
        /// </summary>
        bool	UnpackXMLMethod( XmlElement elm, AgilentTraceEvent eventType, string eventSource )
        {
            bool ret	=	true;
            m_agilentTraceEvent	=	eventType;

            XmlAttributeCollection   attrs   =   elm.Attributes;
            try
            {
                m_layerName  =   eventSource;
                m_elapsedTime   =   0;  // used for determining whether method has ended
                m_xmlElmTypeName    =   elm.Name;

                switch( eventType )
                {
                    case AgilentTraceEvent.MethodEntry:
                    case AgilentTraceEvent.MethodExit:
                    case AgilentTraceEvent.MethodError:
                    case AgilentTraceEvent.MethodComplete:
                        foreach( XmlAttribute attr in attrs )
                        {
                            GetCommonXMLAttr( attr );
                        }
                        break;
                    default:
                        m_apiName       =   "Unknown event";
                        break;
                }
            }
            catch( XmlException )
            {
                ret	=	false;
            }
            return ret;
        }
        /// <summary>
        /// Reads one header attribute, ignoring case. ParamCount is parsed as a byte, so only 0 to
        /// 255 are accepted. ProcessID and ThreadID must fit UInt32. A value that does not parse
        /// leaves 0 for all three.
        /// </summary>
        void	GetCommonAttr( XmlAttribute attr )
        {
            switch( attr.Name.ToLower() )
            {
                case "address":
                    m_devName       =   attr.Value;
                    break;
                case "appname":
                    m_programName   =   attr.Value;
                    break;
                case "methodname":
                    m_apiName       =   attr.Value;
                    break;
                case "paramcount":
                    m_paramCount    =   0;
                    try
                    {
                        m_paramCount    =   Byte.Parse( attr.Value );
                    }
                    catch
                    {
                    }
                    break;
                case "processid":
                    m_processID     =   0;
                    try
                    {
                        m_processID     =   UInt32.Parse( attr.Value );
                    }
                    catch
                    {
                    }
                    break;
                case "threadid":
                    m_threadID      =   0;
                    try
                    {
                        m_threadID      =   UInt32.Parse( attr.Value );
                    }
                    catch
                    {
                    }
                    break;
                case "timestamp":
                    m_timeStampString   =   attr.Value;
                    // Builds a TimeStamp object, which later provides the display string, the hash
                    // and the comparisons with other events.
                    m_timeStamp         =   new TimeStamp( attr.Value );
                    m_showTimeString    =   m_timeStamp.ShowTimeString;
                    break;
                case "elapsedtime":
                case "elapsedns":
                    m_elapsedNS     =   attr.Value;
                    try
                    {
                        // Elapsed time is in nanoseconds and is parsed with the current culture.
                        // For example, "2500000.7" gives m_elapsedTime 2500000, with the fraction
                        // truncated, and 2.5000007 ms for display. Text that does not parse leaves
                        // the earlier values.
                        double elapsed      =   Double.Parse( m_elapsedNS );
                        m_elapsedTime       =   (Int64)elapsed;
                        m_elapsedShowTime   =   elapsed * 1e-6;
                    }
                    catch
                    {
                    }
                    break;
                case "hresult":
                    m_hResult       =   Int32.Parse( attr.Value );
                    // A zero HRESULT does not set the flag, so DumpToXml omits the attribute for
                    // it.
                    if( m_hResult != 0 )
                        m_hasHresult    =   true;
                    break;
            }
        }
        /// <summary>
        /// Same attribute handling as GetCommonAttr, except for Timestamp, which is stored only as
        /// text with no TimeStamp object.
        /// </summary>
        void	GetCommonXMLAttr( XmlAttribute attr )
        {
            switch( attr.Name.ToLower() )
            {
                case "address":
                    m_devName       =   attr.Value;
                    break;
                case "appname":
                    m_programName   =   attr.Value;
                    break;
                case "methodname":
                    m_apiName       =   attr.Value;
                    break;
                case "paramcount":
                    m_paramCount    =   0;
                    try
                    {
                        m_paramCount    =   Byte.Parse( attr.Value );
                    }
                    catch
                    {
                    }
                    break;
                case "processid":
                    m_processID     =   0;
                    try
                    {
                        m_processID     =   UInt32.Parse( attr.Value );
                    }
                    catch
                    {
                    }
                    break;
                case "threadid":
                    m_threadID      =   0;
                    try
                    {
                        m_threadID      =   UInt32.Parse( attr.Value );
                    }
                    catch
                    {
                    }
                    break;
                case "timestamp":
                    m_timeStampString   =   attr.Value;
                    m_showTimeString    =   m_timeStampString;
                    m_timeStamp         =   null;
                    break;
                case "elapsedtime":
                case "elapsedns":
                    m_elapsedNS     =   attr.Value;
                    try
                    {
                        double elapsed      =   Double.Parse( m_elapsedNS );
                        m_elapsedTime       =   (Int64)elapsed;
                        m_elapsedShowTime   =   elapsed * 1e-6;
                    }
                    catch
                    {
                    }
                    break;
                case "hresult":
                    m_hResult       =   Int32.Parse( attr.Value );
                    if( m_hResult != 0 )
                        m_hasHresult    =   true;
                    break;
            }
        }
        /// <summary>
        /// Wraps parameter construction so that a bad parameter is left out instead of failing the
        /// whole event. The false result is not checked by the callers.
        /// </summary>
        bool	GetParameter( int pos, string ps )
        {
            bool ret    =   true;
            try
            {
                VisaSiclParam vsp   =   new VisaSiclParam( pos, ps, m_agilentTraceEvent );
                m_params.Add( vsp );
            }
            catch
            {
                ret =   false;
            }
            return ret;
        }
        bool	GetParameter( int pos, XmlElement pelm )
        {
            bool ret    =   true;
            try
            {
                VisaSiclParam vsp   =   new VisaSiclParam( pos, pelm, m_agilentTraceEvent );
                m_params.Add( vsp );
            }
            catch
            {
                ret =   false;
            }
            return ret;
        }
        long HashNumber
        {
            get
            {
                return m_hashNumber;
            }
        }
        /// <summary>
        /// Delegates to the timestamp, so m_timeStamp must not be null. Only the live constructor
        /// calls it.
        /// </summary>
        int ComputeHashNumber()
        {
            return m_timeStamp.ComputeHashNumber();
        }
        /// <summary>
        /// Maps a status code to its symbolic name. For example, 0 gives "VI_SUCCESS", and a code
        /// not in the table, such as 42, is returned as its decimal text "42".
        /// </summary>
        string convertVisaStatusToString( int status )
        {
            string ret;
            switch( status )
            {
                case 0:             ret =   "VI_SUCCESS";                   break;
                case 1073676290:    ret =   "VI_SUCCESS_EVENT_EN";          break;
                case 1073676291:    ret =   "VI_SUCCESS_EVENT_DIS";         break;
                case 1073676292:    ret =   "VI_SUCCESS_QUEUE_EMPTY";       break;
                case 1073676293:    ret =   "VI_SUCCESS_TERM_CHAR";         break;
                case 1073676294:    ret =   "VI_SUCCESS_MAX_CNT";           break;
                case 1073676413:    ret =   "VI_SUCCESS_DEV_NPRESENT";      break;
                case 1073676414:    ret =   "VI_SUCCESS_TRIG_MAPPED";       break;
                case 1073676416:    ret =   "VI_SUCCESS_QUEUE_NEMPTY";      break;
                case 1073676440:    ret =   "VI_SUCCESS_NCHAIN";            break;
                case 1073676441:    ret =   "VI_SUCCESS_NESTED_SHARED";     break;
                case 1073676442:    ret =   "VI_SUCCESS_NESTED_EXCLUSIVE";  break;
                case 1073676443:    ret =   "VI_SUCCESS_SYNC";              break;
                case 1073676300:    ret =   "VI_WARN_QUEUE_OVERFLOW";       break;
                case 1073676407:    ret =   "VI_WARN_CONFIG_NLOADED";       break;
                case 1073676418:    ret =   "VI_WARN_NULL_OBJECT";          break;
                case 1073676420:    ret =   "VI_WARN_NSUP_ATTR_STATE";      break;
                case 1073676421:    ret =   "VI_WARN_UNKNOWN_STATUS";       break;
                case 1073676424:    ret =   "VI_WARN_NSUP_BUF";             break;
                case 1073676457:    ret =   "VI_WARN_EXT_FUNC_NIMPL";       break;
                case -1073807360:   ret =   "VI_ERROR_SYSTEM_ERROR";        break;
                case -1073807346:   ret =   "VI_ERROR_INV_OBJECT";          break;
                case -1073807345:   ret =   "VI_ERROR_RSRC_LOCKED";         break;
                case -1073807344:   ret =   "VI_ERROR_INV_EXPR";            break;
                case -1073807343:   ret =   "VI_ERROR_RSRC_NFOUND";         break;
                case -1073807342:   ret =   "VI_ERROR_INV_RSRC_NAME";       break;
                case -1073807341:   ret =   "VI_ERROR_INV_ACC_MODE";        break;
                case -1073807339:   ret =   "VI_ERROR_TMO";                 break;
                case -1073807338:   ret =   "VI_ERROR_CLOSING_FAILED";      break;
                case -1073807333:   ret =   "VI_ERROR_INV_DEGREE";          break;
                case -1073807332:   ret =   "VI_ERROR_INV_JOB_ID";          break;
                case -1073807331:   ret =   "VI_ERROR_NSUP_ATTR";           break;
                case -1073807330:   ret =   "VI_ERROR_NSUP_ATTR_STATE";     break;
                case -1073807329:   ret =   "VI_ERROR_ATTR_READONLY";       break;
                case -1073807328:   ret =   "VI_ERROR_INV_LOCK_TYPE";       break;
                case -1073807327:   ret =   "VI_ERROR_INV_ACCESS_KEY";      break;
                case -1073807322:   ret =   "VI_ERROR_INV_EVENT";           break;
                case -1073807321:   ret =   "VI_ERROR_INV_MECH";            break;
                case -1073807320:   ret =   "VI_ERROR_HNDLR_NINSTALLED";    break;
                case -1073807319:   ret =   "VI_ERROR_INV_HNDLR_REF";       break;
                case -1073807318:   ret =   "VI_ERROR_INV_CONTEXT";         break;
                case -1073807315:   ret =   "VI_ERROR_QUEUE_OVERFLOW";      break;
                case -1073807313:   ret =   "VI_ERROR_NENABLED";            break;
                case -1073807312:   ret =   "VI_ERROR_ABORT";               break;
                case -1073807308:   ret =   "VI_ERROR_RAW_WR_PROT_VIOL";    break;
                case -1073807307:   ret =   "VI_ERROR_RAW_RD_PROT_VIOL";    break;
                case -1073807306:   ret =   "VI_ERROR_OUTP_PROT_VIOL";      break;
                case -1073807305:   ret =   "VI_ERROR_INP_PROT_VIOL";       break;
                case -1073807304:   ret =   "VI_ERROR_BERR";                break;
                case -1073807303:   ret =   "VI_ERROR_IN_PROGRESS";         break;
                case -1073807302:   ret =   "VI_ERROR_INV_SETUP";           break;
                case -1073807301:   ret =   "VI_ERROR_QUEUE_ERROR";         break;
                case -1073807300:   ret =   "VI_ERROR_ALLOC";               break;
                case -1073807299:   ret =   "VI_ERROR_INV_MASK";            break;
                case -1073807298:   ret =   "VI_ERROR_IO";                  break;
                case -1073807297:   ret =   "VI_ERROR_INV_FMT";             break;
                case -1073807295:   ret =   "VI_ERROR_NSUP_FMT";            break;
                case -1073807294:   ret =   "VI_ERROR_LINE_IN_USE";         break;
                case -1073807290:   ret =   "VI_ERROR_NSUP_MODE";           break;
                case -1073807286:   ret =   "VI_ERROR_SRQ_NOCCURRED";       break;
                case -1073807282:   ret =   "VI_ERROR_INV_SPACE";           break;
                case -1073807279:   ret =   "VI_ERROR_INV_OFFSET";          break;
                case -1073807278:   ret =   "VI_ERROR_INV_WIDTH";           break;
                case -1073807276:   ret =   "VI_ERROR_NSUP_OFFSET";         break;
                case -1073807275:   ret =   "VI_ERROR_NSUP_VAR_WIDTH";      break;
                case -1073807273:   ret =   "VI_ERROR_WINDOW_NMAPPED";      break;
                case -1073807271:   ret =   "VI_ERROR_RESP_PENDING";        break;
                case -1073807265:   ret =   "VI_ERROR_NLISTENERS";          break;
                case -1073807264:   ret =   "VI_ERROR_NCIC";                break;
                case -1073807263:   ret =   "VI_ERROR_NSYS_CNTLR";          break;
                case -1073807257:   ret =   "VI_ERROR_NSUP_OPER";           break;
                case -1073807256:   ret =   "VI_ERROR_INTR_PENDING";        break;
                case -1073807254:   ret =   "VI_ERROR_ASRL_PARITY";         break;
                case -1073807253:   ret =   "VI_ERROR_ASRL_FRAMING";        break;
                case -1073807252:   ret =   "VI_ERROR_ASRL_OVERRUN";        break;
                case -1073807250:   ret =   "VI_ERROR_TRIG_NMAPPED";        break;
                case -1073807248:   ret =   "VI_ERROR_NSUP_ALIGN_OFFSET";   break;
                case -1073807247:   ret =   "VI_ERROR_USER_BUF";            break;
                case -1073807246:   ret =   "VI_ERROR_RSRC_BUSY";           break;
                case -1073807242:   ret =   "VI_ERROR_NSUP_WIDTH";          break;
                case -1073807240:   ret =   "VI_ERROR_INV_PARAMETER";       break;
                case -1073807239:   ret =   "VI_ERROR_INV_PROT";            break;
                case -1073807237:   ret =   "VI_ERROR_INV_SIZE";            break;
                case -1073807232:   ret =   "VI_ERROR_WINDOW_MAPPED";       break;
                case -1073807231:   ret =   "VI_ERROR_NIMPL_OPER";          break;
                case -1073807229:   ret =   "VI_ERROR_INV_LENGTH";          break;
                case -1073807215:   ret =   "VI_ERROR_INV_MODE";            break;
                case -1073807204:   ret =   "VI_ERROR_SESN_NLOCKED";        break;
                case -1073807203:   ret =   "VI_ERROR_MEM_NSHARED";         break;
                case -1073807202:   ret =   "VI_ERROR_LIBRARY_NFOUND";      break;
                case -1073807201:   ret =   "VI_ERROR_NSUP_INTR";           break;
                case -1073807200:   ret =   "VI_ERROR_INV_LINE";            break;
                case -1073807199:   ret =   "VI_ERROR_FILE_ACCESS";         break;
                case -1073807198:   ret =   "VI_ERROR_FILE_IO";             break;
                case -1073807197:   ret =   "VI_ERROR_NSUP_LINE";           break;
                case -1073807196:   ret =   "VI_ERROR_NSUP_MECH";           break;
                case -1073807195:   ret =   "VI_ERROR_INTF_NUM_NCONFIG";    break;
                case -1073807194:   ret =   "VI_ERROR_CONN_LOST";           break;
                default:
                    ret =   status.ToString();
                    break;
            }
            return ret;
        }
        #endregion   
    }
}
