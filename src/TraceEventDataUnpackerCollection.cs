/*
 * Holds event-data unpackers, at most one per TypeName, and finds the unpacker for a layer name.
 * It also builds the combined layer names and IDs across all unpackers on first read and caches
 * them, and Add clears those caches. IntegerCollection and LongCollection are plain lists of boxed
 * numbers whose Remove takes a position.
 */
using System;
using System.Collections;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// Summary description for TraceEventDataUnpackerCollection.
	/// </summary>
	public class TraceEventDataUnpackerCollection : System.Collections.CollectionBase
	{
		private string[] m_supportedLayers = new string[0];
		private int[] m_supportedLayerIDs = new int[0];

		public TraceEventDataUnpackerCollection()
		{			
		}

		public void Add(IEventDataUnpacker unpacker)
		{
			if (!IsPresent(unpacker))
			{
				List.Add(unpacker);
				// To the getters below, zero-length arrays mean the lists are not built yet, so
				// the next read rebuilds them with the new unpacker.
				m_supportedLayers = new string[0];
				m_supportedLayerIDs = new int[0];
			}
		}

		private bool IsPresent(IEventDataUnpacker unpacker)
		{
			bool bPresent=false;
			for (int i=0; i< Count; i++)
			{
				IEventDataUnpacker packer=(IEventDataUnpacker)List[i];
				// Unpackers are matched only by TypeName, so Add ignores a second instance of the
				// same type.
				if (packer.TypeName.Equals(unpacker.TypeName))
				{
					bPresent=true; break;
				}
			}
			return bPresent;
		}

        public IEventDataUnpacker GetUnpackerFor(string layerName)
        {
            IEventDataUnpacker res=null;
            for (int i=0; i< Count; i++)
            {
                IEventDataUnpacker packer=(IEventDataUnpacker)List[i];
                // The first unpacker in insertion order that accepts the name, either as a layer
                // or as an input stream type, is returned. Null means none of them does.
                if (packer.HandleLayer(layerName))
                {
                    res=packer;
                    break;
                }
				else if (packer.HandleInputStreamType(layerName))
				{
					res=packer;
					break;
				}
            }
            return res;
        }

		public string[] SupportedLayers
		{
			get 
			{
				// An empty array is also the "not built" marker, so when no unpacker reports any
				// layer, the lists are walked again on every read.
				if (m_supportedLayers.Length==0)
				{
					int nCount=0;
					for (int i=0; i< Count; i++)
					{
						IEventDataUnpacker packer=(IEventDataUnpacker)List[i];
						// The first pass only adds up lengths so the array can be allocated at its
						// final size. The second pass copies names in unpacker order.
						nCount += packer.SupportedLayers.Length;
					}

					if (nCount > 0)
					{
						m_supportedLayers = new string[nCount];
						int nIndex=0;
						for (int i=0; i< Count; i++)
						{
							IEventDataUnpacker packer=(IEventDataUnpacker)List[i];
							for (int j=0; j<packer.SupportedLayers.Length; j++)
							{
								m_supportedLayers[nIndex++]=packer.SupportedLayers[j];
							}

						}
					}
				}
				return m_supportedLayers;
			}
		}

		public int[] SupportedLayerIDs
		{
			get 
			{
                if (m_supportedLayerIDs.Length==0)
                {
                    int nCount=0;
                    for (int i=0; i< Count; i++)
                    {
                        IEventDataUnpacker packer=(IEventDataUnpacker)List[i];
                        nCount += packer.SupportedLayers.Length;
                    }

                    if (nCount > 0)
                    {
                        // The array length is the same total of layer-name counts that
                        // SupportedLayers uses.
                        m_supportedLayerIDs = new int[nCount];
                        int nIndex=0;
                        for (int i=0; i< Count; i++)
                        {
                            IEventDataUnpacker packer=(IEventDataUnpacker)List[i];
                            for (int j=0; j<packer.SupportedLayerIDs.Length; j++)
                            {
                                m_supportedLayerIDs[nIndex++]=packer.SupportedLayerIDs[j];
                            }

                        }
                    }
                }
                return m_supportedLayerIDs;
			}
		}
	}

    /// <summary>
    /// Strongly typed collection used to hold a collection of LayerIDs.
    /// </summary>
    public class IntegerCollection : CollectionBase
    {
        public IntegerCollection()
        {
        }

        public void Add(int intValue)
        {
            List.Add(intValue);
        }

		public void Remove(int index) 
		{ 
			// An out-of-range index is ignored instead of throwing. The argument is a position,
			// not a value to search for.
			if ((index <= (Count-1)) && (index >= 0)) 
				List.RemoveAt(index); 
		}
		
		public int Item(int index) 
		{ 
			// There is no range check here, so a bad index throws from the underlying list.
			return (int)List[index];
		}
    }

    public class LongCollection : CollectionBase
    {
        public LongCollection()
        {
        }

        public void Add(long longValue)
        {
            List.Add(longValue);
        }

        public void Remove(int index) 
        { 
            if ((index <= (Count-1)) && (index >= 0)) 
                List.RemoveAt(index); 
        }
		
        public long Item(int index) 
        { 
            return (long)List[index];
        }
    }

}
