/*
 * Writes a Windows minidump of the current process to an open file handle through
 * MiniDumpWriteDump in dbghelp.dll. The dump type flags are passed through unchanged. When asked,
 * the dump also includes the calling thread's id and the pointers of the exception now being
 * handled. Two P/Invoke signatures exist because the native exception-information argument is
 * either a pointer to the struct or null.
 */
using System;
using System.Runtime.InteropServices;
using Designer.Core.Entity;
using System.Diagnostics;
using Microsoft.Win32;

public static class MiniDumpWriter
{
    /// <summary>
    /// Laid out to match the native MINIDUMP_EXCEPTION_INFORMATION structure, with the boolean
    /// marshaled as a four-byte Win32 BOOL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct MiniDumpExceptionInfo
    {
        public uint ThreadId;
        public IntPtr ExceptionPointers;
        [MarshalAs(UnmanagedType.Bool)]
        public bool ClientPointers;
    }

    public enum DumpExceptionMode
    {
        None = 0,
        Present = 1,
    }

    [Flags]
    public enum DumpType : uint
    {
        /// <summary>
        /// None and Normal are both zero, so either one asks for a basic dump with no extra data.
        /// </summary>
        None = 0x00000000,
        Normal = 0x00000000,
        WithDataSegs = 0x00000001,
        WithFullMemory = 0x00000002,
        WithHandleData = 0x00000004,
        FilterMemory = 0x00000008,
        ScanMemory = 0x00000010,
        WithUnloadedModules = 0x00000020,
        WithIndirectlyReferencedMemory = 0x00000040,
        FilterModulePaths = 0x00000080,
        WithProcessThreadData = 0x00000100,
        WithPrivateReadWriteMemory = 0x00000200,
        WithoutOptionalData = 0x00000400,
        WithFullMemoryInfo = 0x00000800,
        WithThreadInfo = 0x00001000,
        WithCodeSegs = 0x00002000,
        WithModules = 0x00004000,
    }

    /// <summary>
    /// SetLastError lets the caller read the cause of a false result through
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType, ref MiniDumpExceptionInfo expParam, IntPtr userStreamParam, IntPtr callbackParam);

    [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType, IntPtr expParam, IntPtr userStreamParam, IntPtr callbackParam);

    [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
    private static extern uint GetCurrentThreadId();

    public static bool WriteMiniDump(SafeHandle fileHandle, DumpType dumpType, DumpExceptionMode exceptionMode)
    {
        Process process = Process.GetCurrentProcess();
        IntPtr processHandle = process.Handle;
        uint processId = (uint)process.Id;
        MiniDumpExceptionInfo expParam;
        expParam.ThreadId = GetCurrentThreadId();
        // False tells the native side that the exception pointers belong to this process's own
        // address space.
        expParam.ClientPointers = false;
        expParam.ExceptionPointers = IntPtr.Zero;

        if (exceptionMode == DumpExceptionMode.Present)
        {
            // This returns zero when no exception is being handled. In that case the call below
            // takes the null-argument overload, even though Present was requested.
            expParam.ExceptionPointers = Marshal.GetExceptionPointers();
        }
        bool bRet = false;
        if (expParam.ExceptionPointers == IntPtr.Zero)
        {
            bRet = MiniDumpWriteDump(processHandle, processId, fileHandle, (uint)dumpType, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }
        else
        {
            bRet = MiniDumpWriteDump(processHandle, processId, fileHandle, (uint)dumpType, ref expParam, IntPtr.Zero, IntPtr.Zero);
        }
        return bRet;
    }

    public static bool WriteMiniDump(SafeHandle fileHandle, DumpType dumpType)
    {
        return WriteMiniDump(fileHandle, dumpType, DumpExceptionMode.None);
    }
}
