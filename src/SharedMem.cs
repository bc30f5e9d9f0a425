using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// SharedMem is used to allocate a shared memory resource in the 
	/// operating system. It is used as a shared file that will further expand
	/// by allocating the size of the shared memory. The shared memory is also
	/// protected by multi-thread synchronization objects of mutex.
	/// </summary>
	public class SharedMem
	{
		private static int m_memHandle		= 0;
		private static int m_memPointer		= 0;
		private static bool m_locked		= false;
		private static Mutex m_memLock		= null;
		private static int m_instanceCount	= 0;

		/// <summary>
		/// SharedMemConstants represents constant values for shared memory APIs.
		/// </summary>
		internal class ShareMemConst
		{
			public const string GloballySharedName  = "Agilent_Shared_Trace_Memory_{924EF5BF-0D81-4b68-8814-362239404D5C}";
			public const string GloballySharedMutex = "Agilent_Shared_Trace_Mutex_{924EF5BF-0D81-4b68-8814-362239404D5C}";
			public const int    AgilentTraceMemoryVersion = 20020226;
			public const int    ShareMemSize = 412;
			public const int    InvalidHandleValue = -1;

			//  * define the file mapping protections to flProtect, from winnt.h
			public const uint PageReadOnly          = 0x02;
			public const uint PageReadWrite         = 0x04;
			public const uint PageWriteCopy         = 0x08;
  
			public const uint FileMapCopy           = 0x00000001;
			public const uint FileMapWrite          = 0x00000002;
			public const uint FileMapRead           = 0x00000004;

			public const uint StandardRightsRequired = 0x000F0000;
			public const uint SectionMapExecute      = 0x0008;
        
			public const uint SectionExtendSize      = 0x0010;
			public const uint FileMapAllAccess       = (StandardRightsRequired|FileMapWrite|FileMapRead|FileMapCopy|SectionMapExecute|SectionExtendSize);
	
			public ShareMemConst() 
			{
			}
		}

        // the dynamically shared data between iomon and iomoncontrol
		internal struct AgilentTraceDynamicData
		{
			public int nVersion;
			public byte globalEnable;
			public byte newTraceLayersEnabled;
			public int maxParamSize;
		}

        // internal structure used to populate the win32 APIs
		internal struct SecurityAttribute
		{
			UInt16 nLength;
			int lpSecurityDescriptor;
			int bInheritHandle;
		}

        // win32 APIs used to populate shared memory objects
		internal sealed class WIN32API
		{
			//  * Create a Global File Mapping Object
			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int CreateFileMapping(
				int hFile, 						//	handle to the file to map
				int pvoid, 						// optional security attributes
				uint flProtect, 				//	protection for mapping object
				uint dwMaximumSizeHigh,			//	high-order 32-bits object size
				uint dwMaximumSizeLow,			//	low-order 32-bits object size
				string lpName					//	name of file-mapping object
				);

			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int OpenFileMapping(
				uint dwDesiredAccess,			//	desired access
				int bInheritHandle, 			//	inheritance option
				string lpName					//	name of file-mapping object
				);

			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int MapViewOfFile(
				int hFileMappingObject, 		//	file-mapping object to map into address space
				uint dwDesiredAccess,			//	access mode
				uint dwFileOffsetHigh,			//	high-order 32 bits of file offset
				uint dwFileOffsetLow,			//	low-order 32 bits of file offset
				int dwNumberOfBytesToMap		//	number of bytes to map
				);

			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int UnmapViewOfFile(
				int lpBaseAddress				//	address where mapped view begins
				);

			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int FlushViewOfFile(
				int lpBaseAddress,				//	start address of byte range to flush
				int dwNumberOfBytesToFlush		//	number of bytes in range to flush
				);

			//  * Create global mutex
			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int CreateMutex(
				int lpMutexAttributes,			//	Mutex Attribute type
				int bInitialOwner,				//	Who is the initial owner to osn this mutex
				string lpName					//	Name of the global mutex
				);

			//  * Wait for the mutex to be released
			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int WaitForSingleObject(
				int hHandle,					//	Handle to the global mutex
				int dwMilliseconds				//	wait period in millisecconds
				);

			//  * Release mutex
			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int ReleaseMutex(
				int hMutex						//	Handle to the global mutex
				);

			//  * Open global Mutex
			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int OpenMutex(
				int dwDesiredAccess,			//	desired access mode
				int bInheritHandle,				//	Handle to the global mutex
				string lpName					//	Name of the global mutex
				);

			//  * Copy memory
			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern void CopyMemory(
				int destination,				//	destination address
				object source,					//	source address
				int length						// data length
				);

			//  * Close the handle
			[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
			[System.Security.SuppressUnmanagedCodeSecurity]
			internal static extern int CloseHandle(
				int hObject						// handle to close
				);

			private WIN32API()
			{
			}
		}

		/// <summary>
		/// SharedMem constructor that sets the trace layers to be enabled.
		/// </summary>
		public SharedMem()
		{
			Interlocked.Increment(ref m_instanceCount);
			m_memLock		= new Mutex(false,ShareMemConst.GloballySharedMutex);

			if (null != m_memLock && m_memLock.WaitOne(4000,true)) 
			{
				m_locked = true;

				if (0 == m_memHandle) 
				{
					m_memHandle	= WIN32API.CreateFileMapping(ShareMemConst.InvalidHandleValue,
						0,
						ShareMemConst.PageReadWrite, 
						0,ShareMemConst.ShareMemSize,
						ShareMemConst.GloballySharedName);
				}

				if (0!=m_memHandle && 0==m_memPointer) 
				{
					m_memPointer	= WIN32API.MapViewOfFile(m_memHandle,ShareMemConst.FileMapWrite,0,0,0);
				}
			}

            if(m_locked)
            {
                m_memLock.ReleaseMutex();
                m_locked = false;
            }

			if (0==m_memPointer || 0==m_memHandle)
			{
				throw new IOMonitorException(
					"Unable to create shared memory. Make sure your operating system is supported.");
			}
		}

		~SharedMem() 
		{
			// The view and handle are shared by all instances; the last one releases them.
			if (0 < Interlocked.Decrement(ref m_instanceCount))
				return;
			if (0 != m_memPointer)
			{
				WIN32API.UnmapViewOfFile(m_memPointer);
				m_memPointer = 0;
			}
			if (0 != m_memHandle) 
			{
				WIN32API.CloseHandle(m_memHandle);
				m_memHandle = 0;
			}
		}

        public void GloballyEnableTrace(bool globallyenabled, bool newLayerEnabled)
		{
            if(0 != m_memPointer) 
            {
                if(m_memLock.WaitOne(4000,true))
                {
                    m_locked = true;

                    unsafe
                    {
                        AgilentTraceDynamicData* pData = (AgilentTraceDynamicData*)m_memPointer;
                        pData->globalEnable = (globallyenabled?(byte)1:(byte)0);
                        pData->newTraceLayersEnabled = (newLayerEnabled?(byte)1:(byte)0);
                        pData->nVersion = ShareMemConst.AgilentTraceMemoryVersion;
                        pData->maxParamSize = 1000000;
                    }
                }

                if(m_locked)
                {
                    m_memLock.ReleaseMutex();
                    m_locked = false;
                }
            }
		}

        public void GloballyDisableTrace()
        {
			if (0!=m_memPointer) 
			{
				if (m_memLock.WaitOne(4000,true)) 
				{
					m_locked = true;

                    unsafe
                    {
                        AgilentTraceDynamicData* pData = (AgilentTraceDynamicData*)m_memPointer;
                        pData->globalEnable = 0;
                        pData->newTraceLayersEnabled = 0;
                    }
                }

                if (m_locked)
                {
                    m_memLock.ReleaseMutex();
					m_locked = false;
                }
            }
        }

        public void EnableLayers(string[] supportedLayers, string[] enabledLayers)
        {
        }

    }
}
