/*
 * Reports the machine's processor architecture by calling the Windows GetNativeSystemInfo
 * function, which gives the native architecture even for a 32-bit process on 64-bit Windows.
 * GetProcessorArchitecture maps the native code to System.Reflection.ProcessorArchitecture, and
 * IsWindows32 answers whether that result is X86.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;



namespace RagDoram
{
    public static class RagUtil
    {
        [Flags]
        public enum PROCESSOR_ARCHITECTURE : uint
        {
            PROCESSOR_ARCHITECTURE_NONE = 0x0,
            PROCESSOR_ARCHITECTURE_X86 = 0x1,
            PROCESSOR_ARCHITECTURE_X64 = 0x2
        };

        /// <summary>
        /// Field order and sizes follow the native SYSTEM_INFO layout, which the call fills by
        /// reference. Only wProcessorArchitecture is read.
        /// </summary>
        struct SYSTEM_INFO
        {
            public Int16 wProcessorArchitecture;
            public Int16 wReserved;
            public Int32 dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public IntPtr dwActiveProcessorMask;
            public Int32 dwNumberOfProcessors;
            public Int32 dwProcessorType;
            public Int32 dwAllocationGranularity;
            public Int16 wProcessorLevel;
            public Int16 wProcessorRevision;
        };

        [DllImport("kernel32.dll")]
        static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// Returns true for X86 and false for any other result. It also returns true if the native
        /// call throws.
        /// </summary>
        public static Boolean IsWindows32()
        {
            try
            {
                Boolean result = false;
                ProcessorArchitecture ret = GetProcessorArchitecture();

                if (ProcessorArchitecture.X86 == ret)
                {
                    result = true;
                }
                return result;
            }
            catch (Exception ex)
            {

            }
            return true;
        }

        public static ProcessorArchitecture GetProcessorArchitecture()
        {
            SYSTEM_INFO si = new SYSTEM_INFO();
            GetNativeSystemInfo(ref si);
            // The native codes (0 x86, 5 ARM, 6 IA64, 9 x64) differ from the reflection enum's
            // numbering, so each is mapped by name; any other code gives None.
            ProcessorArchitecture myArch = ProcessorArchitecture.None;
            switch (si.wProcessorArchitecture)
            {
                case 0: myArch = ProcessorArchitecture.X86; break;
                case 5: myArch = ProcessorArchitecture.Arm; break;
                case 6: myArch = ProcessorArchitecture.IA64; break;
                case 9: myArch = ProcessorArchitecture.Amd64; break;
            }
            return myArch;
        }       
    }
}
