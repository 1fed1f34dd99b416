using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace P2CGui {
    /// <summary>
    /// Win32 declarations and constants for named pipes and events. Handles are carried as int
    /// throughout.
    /// </summary>
    public class pipeAPI {
        protected const uint
            PIPE_UNLIMITED_INSTANCES = 255,
            NMPWAIT_WAIT_FOREVER = 0xffffffff,
            NMPWAIT_NOWAIT = 0x00000001,
            NMPWAIT_USE_DEFAULT_WAIT = 0x00000000,
            GENERIC_READ = (0x80000000),
            GENERIC_WRITE = (0x40000000),
            OPEN_EXISTING = 3,
            TRUNCATE_EXISTING = 5,
            ERROR_SUCCESS = (0x00000000),
            ERROR_CANNOT_CONNECT_TO_PIPE = 0x00000002,
            ERROR_PIPE_BUSY = 231,
            ERROR_NO_DATA = 232,
            ERROR_MORE_DATA = 234,
            ERROR_PIPE_CONNECTED = 535,
            ERROR_PIPE_LISTENING = 536;
        protected const int
            INVALID_HANDLE_VALUE = -1;
        protected const int
            FILE_FLAG_OVERLAPPED = 0x40000000;

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern int CreateNamedPipe(string sPipeName, int dwOpenMode,
            PipeMode dwPipeMode, uint dwMaxInstances, uint dwOutBufferSize,
            uint dwInBufferSize, uint dwDefaultTimeout, uint lpPipeSecurityDescriptor);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern int ConnectNamedPipe(int NativeHandle, IntPtr lpOverlapped);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool FlushFileBuffers(int NativeHandle);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool DisconnectNamedPipe(int NativeHandle);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool WaitNamedPipe(string PipeName, int Timeout);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool SetNamedPipeHandleState(int NativeHandle, ref uint PipeMode,
            uint MaxCollectionCount, uint CollectDataTimeout);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool PeekNamedPipe(int NativeHandle, byte[] ReadBuffer,
            uint BufferSize, ref uint BytesRead, ref uint TotalBytesAvail, ref uint BytesLeftThisMsg);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern int CreateFile(string FileName, DesiredAccess DesiredAccess,
            uint ShareMode, uint SecurityAttrs, uint CreationDisposition,
            uint FlagsAndAttributes, uint TemplateFile);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool ReadFile(int NativeHandle, byte[] ReadBuffer,
            uint BytesToRead, ref uint ActualBytesRead, uint Overlapped);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool WriteFile(int NativeHandle, byte[] WriteBuffer,
            uint NumBytesToWrite, ref uint NumBytesWritten, uint Overlapped);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern uint GetLastError();

        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(int NativeHandle);

        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern int CreateEvent(IntPtr lpEventAttributes, int bManualReset, int bInitialState, IntPtr lpName);

        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern int SetEvent(int Handle);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern int WaitForMultipleObjects(int nCount, IntPtr lpHandles, int bWaitAll, int dwMilliseconds);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern int GetOverlappedResult(int NativeHandle, IntPtr lpOverlapped, ref int NumberOfBytesTransferred, int bWait);

        [DllImport("Kernel32.dll", SetLastError = true)]
        protected static extern bool CancelIo(int NativeHandle);

        // PipeOpenMode flags
        [Flags]
        protected enum PipeOpenMode : uint {
            NOT_SET = 0,
            PIPE_ACCESS_INBOUND = 0x00000001,
            PIPE_ACCESS_OUTBOUND = 0x00000002,
            PIPE_ACCESS_DUPLEX = 0x00000003,
        }

        // PipeMode flags
        [Flags]
        protected enum PipeMode : uint {
            PIPE_TYPE_BYTE = 0x00000000,
            PIPE_TYPE_MESSAGE = 0x00000004,

            PIPE_READMODE_BYTE = 0x00000000,
            PIPE_READMODE_MESSAGE = 0x00000002,

            PIPE_WAIT = 0x00000000,
            PIPE_NOWAIT = 0x00000001,
        }

        // DesiredAccess flags
        [Flags]
        protected enum DesiredAccess : uint {
            NOT_SET = 0,
            GENERIC_READ = 0x80000000,
            GENERIC_WRITE = 0x40000000,
        }

        /// <summary>
        /// Mirrors OVERLAPPED: two status fields, the 8-byte offset union, then the event handle.
        /// Listen sets only Event.
        /// </summary>
        protected struct OverlapedStruct {
            public Int32 Internal;
            public Int32 InternalHigh;
            public Int64 Pointer;
            public Int32 Event;
        }
    }

    /// <summary>
    /// This class allows use of message mode Named Pipes
    /// Message mode pipes send and receive a byte array as a unit
    /// </summary>
    public class NamedPipeAPI : pipeAPI {
        #region Class Properties

        public static int ConnectTries {
            get { return m_ConnectTries; }
            set { m_ConnectTries = value; }
        }

        public static int ConnectWait {
            get { return m_ConnectWait; }
            set { m_ConnectWait = value; }
        }

        public static System.Text.Encoding TextEncoding {
            get { return m_TextEncoding; }
            set { m_TextEncoding = value; }
        }

        #endregion

        #region "Server-Related Methods"

        /// <summary>
        /// Creates a Named Pipe on the server that allows up to 255 simultaneous connections.
        /// </summary>
        /// <returns>Returns the handle of the created pipe, or 0 if it did not succeed</returns>
        public static int Create(string pipeName, uint inboundSize, uint outboundSize) {
            // \\.\pipe\mypipename
            // this computer name cannot be used
            // must be the name of the pipe (not a pipe name prefaced by \\machinename\)
            string NamePath = "\\\\.\\pipe\\" + pipeName;
            // The name is prefixed with \\.\pipe\. The pipe is duplex, in message type and message
            // read mode. FILE_FLAG_OVERLAPPED is needed for the overlapped ConnectNamedPipe in
            // Listen.
            int h = CreateNamedPipe(NamePath,
                (int)(PipeOpenMode.PIPE_ACCESS_DUPLEX) | FILE_FLAG_OVERLAPPED, // pipe open mode
                (PipeMode.PIPE_TYPE_MESSAGE | PipeMode.PIPE_READMODE_MESSAGE),
                PIPE_UNLIMITED_INSTANCES,
                outboundSize, // pipe out buffer size
                inboundSize, // pipe in buffer size
                0,
                0);
            // INVALID_HANDLE_VALUE (-1) is mapped to 0, so callers test against 0 only.
            if (h == INVALID_HANDLE_VALUE)
                return 0;
            else
                return h;
        }

        /// <summary>
        /// Waits until a client connects to the pipe.  This method does not return until
        /// a client connects or an error occurs.
        /// </summary>
        public static bool Listen(int PipeHandle) {
            return Listen(PipeHandle, 0);
        }

        /// <summary>
        /// With a close event, the connect is started in overlapped mode and the call waits on
        /// either the connect event or closePipeEvent. The buffer and the local event are released
        /// in finally on every path.
        /// </summary>
        public static bool Listen(int PipeHandle, int closePipeEvent) {
            bool retState = false;

            if (closePipeEvent != 0) {
                int eventHandle = 0;
                IntPtr buffer = IntPtr.Zero;
                try {
                    eventHandle = CreateEvent((IntPtr)0, 1, 0, (IntPtr)0);

                    // The order sets the wait result: 0 means a client connected, 1 means close
                    // was requested.
                    int[] handles = { eventHandle, closePipeEvent };

                    OverlapedStruct ov = new OverlapedStruct();
                    ov.Event = eventHandle;
                    // OVERLAPPED must stay at a fixed address until the operation completes, so it
                    // lives in unmanaged memory rather than in the managed struct.
                    buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(ov));
                    Marshal.StructureToPtr(ov, buffer, false);

                    // Completion is signalled through ov.Event. A client that connected before this
                    // call (ERROR_PIPE_CONNECTED) does not signal the event and counts as connected.
                    if (ConnectNamedPipe(PipeHandle, buffer) == 0 &&
                        (uint)Marshal.GetLastWin32Error() == ERROR_PIPE_CONNECTED) return true;
                    int ret = WaitForMultipleObjects(handles, false);
                    if (ret == 1) {
                        // The pending connect must finish before the buffer and event are released.
                        CancelIo(PipeHandle);
                        int cancelledBytes = 0;
                        GetOverlappedResult(PipeHandle, buffer, ref cancelledBytes, 1);
                        return false;
                    }

                    int NumberOfBytesTransferred = 0;
                    // bWait = 1 waits for the connect to finish and reports whether it succeeded.
                    ret = GetOverlappedResult(PipeHandle, buffer, ref NumberOfBytesTransferred, 1);

                    return ret > 0;
                } finally {
                    if (buffer != IntPtr.Zero) Marshal.FreeCoTaskMem(buffer);
                    if (eventHandle != 0) CloseHandle(eventHandle);
                }
            } else {
                // Without a close event, a local event that is never signalled is used, so the
                // overlapped connect blocks until a client connects.
                int neverSignalled = CreateEvent((IntPtr)0, 1, 0, (IntPtr)0);
                if (neverSignalled == 0) return false;
                try {
                    retState = Listen(PipeHandle, neverSignalled);
                } finally {
                    CloseHandle(neverSignalled);
                }
                return retState;
            }
        }

        public static int WaitForMultipleObjects(int[] HandleArray, bool waitAll) {
            // -1 is INFINITE, so this overload waits with no timeout.
            return WaitForMultipleObjects(HandleArray, waitAll, -1);
        }

        public static int WaitForMultipleObjects(int[] HandleArray, bool waitAll, int Milliseconds) {
            IntPtr buffer = IntPtr.Zero;
            try {
                // The native call takes a contiguous handle array, so the ints are copied into
                // unmanaged memory. The result is the index of the signalled handle or a wait
                // failure code.
                buffer = Marshal.AllocCoTaskMem(HandleArray.Length * Marshal.SizeOf(typeof(int)));
                Marshal.Copy(HandleArray, 0, buffer, HandleArray.Length);
                return WaitForMultipleObjects(HandleArray.Length, buffer, waitAll ? 1 : 0, Milliseconds);
            } finally {
                if (buffer != IntPtr.Zero) Marshal.FreeCoTaskMem(buffer);
            }
        }
        #endregion

        #region "Client-Related Methods"

        public static int Connect(string pipeName) {
            return Connect(pipeName, ".");
        }

        /// <summary>
        /// Connects to a Named Pipe as a client
        /// </summary>
        /// <param name="machineName">Name of the machine to connect to; use a dot (.) to connect to the local machine</param>
        /// <param name="pipeName">Pipe name to open on the server</param>
        /// <returns>Returns the Handle of the opened pipe, or 0 if it not successful</returns>
        public static int Connect(string pipeName, string machineName) {
            // For example, machine "." and pipe "p2c_runned_instance_pipe_server" give
            // \\.\pipe\p2c_runned_instance_pipe_server.
            string NamePath = string.Format("\\\\{0}\\pipe\\{1}", machineName, pipeName);
            int i = 0;

            // retry loop
            while (true) {
                // Only ERROR_PIPE_BUSY is retried, each time waiting up to ConnectWait ms for a
                // free instance. With the defaults 3 and 5000, that is at most three opens and two
                // waits of up to 5 s each.
                i++;

                // try to open existing pipe
                int RetVal = CreateFile(NamePath,
                    DesiredAccess.GENERIC_READ | DesiredAccess.GENERIC_WRITE,
                    0,
                    0,
                    OPEN_EXISTING,
                    0,
                    0);

                // if pipe opened successfully
                if (RetVal != INVALID_HANDLE_VALUE) {
                    // The client handle is switched to message read mode to match the server. If
                    // this fails, the handle is closed and 0 is returned.
                    uint pipeMode = (uint)PipeMode.PIPE_READMODE_MESSAGE;
                    if (!SetNamedPipeHandleState(RetVal, ref pipeMode, 0, 0)) {
                        NamedPipeAPI.Close(RetVal);
                        return 0;
                    }

                    // pipe was succcessfully opened, return pipe handle
                    return RetVal;
                }

                // if too many retries attempted
                if (i == ConnectTries)
                    // maximum open connection retries exceeded, just exit
                    return 0;

                // can't proceed unless error is expected error
                if (pipeAPI.GetLastError() != ERROR_PIPE_BUSY)
                    return 0;

                // wait for pipe
                WaitNamedPipe(NamePath, ConnectWait);
            }
        }

        /// <summary>
        /// Disconnects from connection
        /// </summary>
        /// <param name="PipeHandle">Handle of the pipe to disconnect</param>
        public static bool Disconnect(int PipeHandle) {
            // server must use handle
            return DisconnectNamedPipe(PipeHandle);
        }

        /// <summary>
        /// Closes the pipe connection
        /// </summary>
        /// <param name="PipeHandle">Handle of the pipe to close</param>
        /// <returns>Returns true if pipe handle was successfully closed, false otherwise</returns>
        public static bool Close(int PipeHandle) {
            return CloseHandle(PipeHandle);
        }

        #endregion

        #region "Data Transmission Methods"

        /// <summary>
        /// Writes plain text string to the pipe
        /// </summary>
        /// <param name="PipeHandle">Handle of the pipe</param>
        /// <param name="Message">String to write</param>
        /// <returns>Returns the number of bytes written, or 0 if the write failed</returns>
        public static uint WriteText(int PipeHandle, string Message) {
            // Encoded with TextEncoding (UTF-8 by default); the reader must use the same encoding.
            return Write(PipeHandle, TextEncoding.GetBytes(Message));
        }

        /// <summary>
        /// Writes a <see cref="System.Byte"/> to a Named Pipe
        /// </summary>
        /// <param name="PipeHandle">Handle of the pipe</param>
        /// <param name="Message">Message byte array to write</param>
        /// <returns>Returns the number of bytes written, or 0 if the write failed</returns>
        public static uint Write(int PipeHandle, byte[] Message) {
            // write data to pipe
            // first 4 bytes are length of data
            uint BytesWritten = 0;
            // Frame: a 4-byte length in the machine's byte order (little-endian on x86), then the
            // payload. For example, "abc" in UTF-8 is sent as 03 00 00 00, then 61 62 63. In
            // message mode each WriteFile is a separate message.
            byte[] lengthBytes = BitConverter.GetBytes((uint)(Message.Length));
            if (!WriteFile(PipeHandle,
                lengthBytes,
                (uint)(4),
                ref BytesWritten, 0) ||
                BytesWritten != 4) {
                return 0;
            }
            BytesWritten = 0;

            // write the rest of the bytes
            if (!WriteFile(PipeHandle, Message, (uint)(Message.Length), ref BytesWritten, 0)) {
                // unable to write the rest of the bytes to pipe
                return 0;
            }

            // flush pipe to force transmission
            FlushFileBuffers(PipeHandle);
            // The count covers the payload only, not the 4 prefix bytes.
            return BytesWritten;
        }

        /// <summary>
        /// Reads text from a pipe
        /// </summary>
        /// <param name="PipeHandle">Handle of the pipe</param>
        /// <returns>Returns a string if the read succeeded, an empty string if the read failed.</returns>
        public static string ReadText(int PipeHandle) {
            byte[] buffer = Read(PipeHandle);
            // A failed read returns "", so callers cannot tell it from an empty message.
            if (buffer == null) return "";
            return TextEncoding.GetString(buffer);
        }

        /// <summary>
        /// Reads a <see cref="System.Byte"/> from a pipe
        /// </summary>
        /// <param name="PipeHandle">Handle of the pipe</param>
        /// <returns>Returns the bytes read, or null if the read failed</returns>
        public static byte[] Read(int PipeHandle) {
            // Returns null at once when nothing is waiting, instead of blocking in ReadFile.
            if (!BytesWaitingOnPipe(PipeHandle)) return null;
            uint BytesToRead = 0;
            uint BytesRead = 0;

            // first four bytes are the length we need to read
            byte[] BytesToReadArray = new byte[4];
            // The length prefix must arrive as exactly 4 bytes; anything else is a failure.
            if (!ReadFile(PipeHandle, BytesToReadArray, 4, ref BytesRead, 0) || BytesRead != 4) {
                return null;
            }
            BytesRead = 0;

            // convert byte array to uint
            BytesToRead = BitConverter.ToUInt32(BytesToReadArray, 0);

            // the buffer grows with the data actually received, up to the announced length
            using (MemoryStream Received = new MemoryStream()) {
                uint TotalRead = 0;
                do {
                    // Reads at most 4096 bytes per call, so memory grows with the data actually
                    // received, not with the announced length. For example, an announced 10000
                    // bytes is read as 4096, 4096 and 1808.
                    uint ChunkSize = Math.Min(BytesToRead - TotalRead, m_ReadChunkSize);
                    byte[] Chunk = new byte[ChunkSize];
                    BytesRead = 0;
                    bool ReadOk = ReadFile(PipeHandle, Chunk, ChunkSize, ref BytesRead, 0);
                    // ERROR_MORE_DATA means the message is longer than this chunk. The bytes read
                    // so far are still valid and reading continues; any other failure returns
                    // null.
                    bool MoreData = !ReadOk && (uint)Marshal.GetLastWin32Error() == ERROR_MORE_DATA;
                    if (!ReadOk && !MoreData) {
                        // read error
                        return null;
                    }
                    if (BytesRead > 0) {
                        Received.Write(Chunk, 0, (int)BytesRead);
                        TotalRead += BytesRead;
                    }
                    // A read that ends the current message stops the loop, so the result can be
                    // shorter than the announced length.
                    if (!MoreData) break;
                } while (TotalRead < BytesToRead);

                return Received.ToArray();
            }
        }

        /// <summary>
        /// Peeks at the pipe to determine if there are any bytes waiting
        /// </summary>
        /// <param name="PipeHandle">Handle of the pipe</param>
        /// <returns>Returns true if there are bytes waiting on the pipe, false otherwise.
        /// If the underlying API call fails, this function also returns false.</returns>
        public static bool BytesWaitingOnPipe(int PipeHandle) {
            uint TotalBytesAvailable = 0, BytesRead = 0, BytesLeftThisMessage = 0;
            // A null buffer of size 0 reads only the counts. A failed peek is treated as no data.
            if (!PeekNamedPipe(PipeHandle, null, 0, ref BytesRead, ref TotalBytesAvailable, ref BytesLeftThisMessage)) {
                return false;
            }
            return TotalBytesAvailable != 0;
        }
        #endregion

        #region "Private Members"

        private static int m_ConnectTries = 3;
        /// <summary>
        /// Defaults for Connect: number of open attempts and wait per busy retry, in milliseconds.
        /// </summary>
        private static int m_ConnectWait = 5000; // 5 seconds

        private const uint m_ReadChunkSize = 4096;

        private static System.Text.Encoding m_TextEncoding = new System.Text.UTF8Encoding();

        #endregion

    }
}
