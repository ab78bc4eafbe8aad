using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RALSARO.ComDrvS7V6_Net {
    public class ComDrvS7V6Wrapper {
        // Zulässige Parameterwerte für ComDrvS7V6Wrapper._MPI6_Open_NetLinkPro_TCP_SelectBaud
        public enum VorgabeBaudrate : ushort {
                                      /// <summary>
                                      /// No member has an explicit value, so the values run from 0
                                      /// in declaration order and are passed by value as a ushort
                                      /// to _MPI6_Open_NetLinkPro_TCP_SelectBaud. Inserting,
                                      /// removing or reordering members changes the number sent for
                                      /// every later member. For example, moving MPIA_BAUD_500 to
                                      /// the top would make it 0 and shift MPIA_BAUD_96 to 1.
                                      /// </summary>
                                      MPIA_BAUD_96, 
                                      MPIA_BAUD_19_2, 
                                      MPIA_BAUD_45_45,
                                      MPIA_BAUD_93_75, 
                                      MPIA_BAUD_187_5, 
                                      /// <summary>
                                      /// This member is the sixth, so it has the value 5; the
                                      /// positions of the members above it fix that number.
                                      /// </summary>
                                      MPIA_BAUD_500, 
                                      MPIA_BAUD_1500, 
                                      MPIA_BAUD_3000, 
                                      MPIA_BAUD_6000, 
                                      /// <summary>
                                      /// As the last of ten members this is 9, the largest value
                                      /// the enum defines. A cast from any wider number still
                                      /// compiles and is passed through unchecked.
                                      /// </summary>
                                      MPIA_BAUD_12000 }

        #region bereits an mehreren Stellen in ComDrvS7V5_Lib.h definierte Constant-Werte

        //MPIA_Return_Type MPIA_DECL MPIA_CloseCommunication(int *Handle, word *Error);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_CloseCommunication", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_CloseCommunication(int Handle, out UInt16 Error);

        #endregion
        #region ComDrvS7V6_Lib_Direct.h
//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ReadByte
//(
//safearray_type(byte) byteBufferPtr, //char *
//word wAddress,
//word wCountBytes,
//word wDBNR,
//word *Error
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ReadByte", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ReadByte(int Handle,
                                                 byte operand,
                                                 UInt16 wAddress,
                                                 [MarshalAs(UnmanagedType.LPArray)]byte[] byteBufferPtr,
                                                 UInt16 wCountBytes,
                                                 UInt16 wDBNR,
                                                 out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ReadWord
//(
//safearray_type(word) wordBufferPtr, //word *
//word wAddress,
//word wCountWord,
//word wDBNR,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ReadWord", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ReadWord(int Handle,
                                                 byte operand,
                                                 UInt16 wAddress,
                                                 [MarshalAs(UnmanagedType.LPArray)]UInt16[] wordBufferPtr,
                                                 UInt16 wCountWord,
                                                 UInt16 wDBNR,
                                                 out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ReadTimer
//(
//safearray_type(word)  wordBufferPtr, //word *
//word wAddress,
//word wCountTimer,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ReadTimer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ReadTimer(int Handle,
                                                  UInt16 wAddress,
                                                  [MarshalAs(UnmanagedType.LPArray)]UInt16[] wordBufferPtr,
                                                  UInt16 wCountTimer,
                                                  out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ReadCounter(
//int *Handle,
//word wAddress,
//safearray_type(word) wordBufferPtr, //word *
//word wCountCounter,
//word *Error,
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ReadCounter", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ReadCounter(int Handle,
                                                    UInt16 wAddress,
                                                    [MarshalAs(UnmanagedType.LPArray)]UInt16[] wordBufferPtr,
                                                    UInt16 wCountCounter,
                                                    out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ReadDword
//(
//safearray_type(double_word) dwordBufferPtr, //double_word *
//word wAddress,
//word wCountDword,
//word wDBNR,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ReadDword", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ReadDword(int Handle,
                                                  byte operand,
                                                  UInt16 wAddress,
                                                  [MarshalAs(UnmanagedType.LPArray)]UInt32[] dwordBufferPtr,
                                                  UInt16 wCountDword,
                                                  UInt16 wDBNR,
                                                  out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WriteBit_2
//(
//word wByteAddress,
//byte bBitAddress,
//byte bValue,
//word wDBNR,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteBit_2", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteBit_2(int Handle,
                                                   byte operand,
                                                   UInt16 wByteAddress,
                                                   byte bBitAddress,
                                                   byte bValue,
                                                   UInt16 wDBNR,
                                                   out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WriteByte
//(
//safearray_type(byte)  byteBufferPtr, //char *
//word wAddress,
//word wCountBytes,
//word wDBNR,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteByte", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteByte(int Handle,
                                                  byte operand,
                                                  UInt16 wAddress,
                                                  [MarshalAs(UnmanagedType.LPArray)]byte[] byteBufferPtr,
                                                  UInt16 wCountBytes,
                                                  UInt16 wDBNR,
                                                  out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WriteWord
//(
//safearray_type(word) wordBufferPtr, //word *
//word wAddress,
//word wCountWord,
//word wDBNR,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteWord", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteWord(int Handle,
                                                  byte operand,
                                                  UInt16 wAddress,
                                                  [MarshalAs(UnmanagedType.LPArray)]UInt16[] wordBufferPtr,
                                                  UInt16 wCountWord,
                                                  UInt16 wDBNR,
                                                  out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WriteTimer
//(
//safearray_type(word) wordBufferPtr, //word *
//word wAddress,
//word wCountTimer,
//word *Error
//)
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteTimer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteTimer(int Handle,
                                                   UInt16 wAddress,
                                                   [MarshalAs(UnmanagedType.LPArray)]UInt16[] wordBufferPtr,
                                                   UInt16 wCountTimer,
                                                   out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WriteCounter
//(
//int *Handle,
//word wAddress,
//safearray_type(word) wordBufferPtr, //word *
//word wCountCounter,
//word *Error
//)
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteCounter", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteCounter(int Handle,
                                                     UInt16 wAddress,
                                                     [MarshalAs(UnmanagedType.LPArray)]UInt16[] wordBufferPtr,
                                                     UInt16 wCountCounter,
                                                     out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WriteDword
//(
//safearray_type(double_word) dwordBufferPtr, //double_word *
//word wAddress,
//word wCountDword,
//word wDBNR,
//word *Error
//)
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteDword", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteDword(int Handle,
                                                   byte operand,
                                                   UInt16 wAddress,
                                                   [MarshalAs(UnmanagedType.LPArray)]UInt32[] dwordBufferPtr,
                                                   UInt16 wCountDword,
                                                   UInt16 wDBNR,
                                                   out UInt16 Error);

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetLevelOfProtection
//(
//int *Handle,
//word *LevelModeSwitch,
//word *ParameterizedProtectionLevel,
//word *LevelPlc,
//word *ModeSwitchPosition
//word *Error
//            );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetLevelOfProtection", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetLevelOfProtection
        (
            int Handle,
            out UInt16 LevelModeSwitch,
            out UInt16 ParameterizedProtectionLevel,
            out UInt16 LevelPlc,
            out UInt16 ModeSwitchPosition,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetSystemValues
//(
//int *Handle,
//word *CountByteProcessImageInputs,
//word *CountByteProcessImageOutputs,
//word *CountByteBitMemory,
//word *CountTimer,
//word *CountCounter,
//double_word *CountByteWorkMemory,
//word *CountByteLocalData,
//word *Error
//)
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetSystemValues", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetSystemValues
        (
            int Handle,
            out UInt16 CountByteProcessImageInputs,
            out UInt16 CountByteProcessImageOutputs,
            out UInt16 CountByteBitMemory,
            out UInt16 CountTimer,
            out UInt16 CountCounter,
            out UInt32 CountByteWorkMemory,
            out UInt16 CountByteLocalData,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_GetDLLError
//(
//int *Handle,
//char *ErrorString,
//word Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_GetDLLError", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_GetDLLError
        (
            int Handle,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder ErrorString,
            UInt16 Error
        );

 //MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_GetDLLErrorEng
 //(
 //int *Handle,
 //char *ErrorString,
 //word Error
 //);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_GetDLLErrorEng", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        public static extern bool _MPI_A_GetDLLErrorEng
        (
            int Handle,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder ErrorString,
            UInt16 Error
        );

//MPIA_Return_Type MPIA_DECL MPI6_WriteBitOperand(
//int *Handle,
//word ByteAddress,
//word BitAddress,
//word DBNr,
//char Operand,
//word *WriteBuffer,
//word *Error);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteBitOperand", SetLastError = false, ExactSpelling = true, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteBitOperand
        (
            int Handle, 
            UInt16 ByteAddress, 
            UInt16 BitAddress, 
            UInt16 DBNr, 
            Char Operand, 
            out UInt16 WriteBuffer, 
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetOrderNrPlc
//(
//int *Handle,
//char *OrderNrStr,
//word *Error
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetOrderNrPlc", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetOrderNrPlc
        (
            int Handle, 
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder OrderNrStr, 
            out UInt16 Error
                );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetCountDB
//(
//int *Handle,
//word *CountDB,
//word *Error);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetCountDB", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetCountDB
        (
            int Handle,
            out Int32 CountDB,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetDBInPlc
//(
//int *Handle,
//safearray_type(word) DBNumbers, //word *
//word *CountDB,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetDBInPlc", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetDBInPlc
        (
            int Handle,
            [MarshalAs(UnmanagedType.LPArray)]UInt16[] DBNumbers,
            out Int32 CountDB,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type  MPIA_DECL MPI6_GetLengthDB
//(
//int *Handle,
//word DBNr,
//word *CountByte,
//word *Error);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetLengthDB", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetLengthDB
        (
            int Handle,
            UInt16 DBNr,
            out UInt16 CountByte,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetVersionComDrvS7(
//char *VersionStr
//    );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetVersionComDrvS7", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetVersionComDrvS7
        (
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder VersionStr
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_RealFromByteBuffer
//(	
//float *RealValue, 
//safearray_type(byte)  ByteBuffer//unsigned char * 
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_RealFromByteBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_RealFromByteBuffer
        (
            [MarshalAs(UnmanagedType.R4)]out float RealValue,
            [MarshalAs(UnmanagedType.LPArray)]byte[] ByteBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_RealFromWordBuffer
//(
//float *RealValue, 
//safearray_type(word)  WordBuffer //word *
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_RealFromWordBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_RealFromWordBuffer
        (
            [MarshalAs(UnmanagedType.R4)]out float RealValue,
            [MarshalAs(UnmanagedType.LPArray)]UInt16[] WordBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_IntFromByteBuffer
//(
//short *IntValue,
//safearray_type(byte)  ByteBuffer//char *
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_IntFromByteBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_IntFromByteBuffer
        (
            out Int16 IntValue,
            [MarshalAs(UnmanagedType.LPArray)]byte[] ByteBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_IntFromWordBuffer
//(
//short *IntValue, 
//safearray_type(word) WordBuffer //word *
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_IntFromWordBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_IntFromWordBuffer
        (
            out Int16 IntValue,
            [MarshalAs(UnmanagedType.LPArray)]UInt16[] WordBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_DIntFromByteBuffer
//(
//int *DIntValue, 
//safearray_type(byte) ByteBuffer //char *
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_DIntFromByteBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_DIntFromByteBuffer
        (
            out Int32 DIntValue,
            [MarshalAs(UnmanagedType.LPArray)]byte[] ByteBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_DIntFromWordBuffer
//                (
//safearray_type(word) WordBuffer, //word *
//int *DIntValue
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_DIntFromWordBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_DIntFromWordBuffer
        (
            out Int32 DIntValue,
            [MarshalAs(UnmanagedType.LPArray)]UInt16[] WordBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_IntToByteBuffer
//(
//short IntValue,
//safearray_type(byte) ByteBuffer //unsigned char *
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_IntToByteBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_IntToByteBuffer
        (
            Int16 IntValue,
            [MarshalAs(UnmanagedType.LPArray)]byte[] ByteBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_DIntToByteBuffer
//(
//int DIntValue,
//safearray_type(byte)  ByteBuffer //unsigned char *
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_DIntToByteBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_DIntToByteBuffer
        (
            Int32 DIntValue,
            [MarshalAs(UnmanagedType.LPArray)]byte[] ByteBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_DIntToWordBuffer
//(
//int DIntValue, 
//safearray_type(word) WordBuffer //word *
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_DIntToWordBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_DIntToWordBuffer
        (
            Int32 DIntValue,
            [MarshalAs(UnmanagedType.LPArray)]UInt16[] WordBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_RealToByteBuffer
//(
//float RealValue, 
//safearray_type(byte) ByteBuffer // unsigned char *
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_RealToByteBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_RealToByteBuffer
        (
            [MarshalAs(UnmanagedType.R4)]float RealValue,
            [MarshalAs(UnmanagedType.LPArray)]byte[] ByteBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI_A_RealToWordBuffer
//(
//float RealValue,
//safearray_type(word) WordBuffer//word *
//                );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_RealToWordBuffer", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI_A_RealToWordBuffer
        (
            [MarshalAs(UnmanagedType.R4)]float RealValue,
            [MarshalAs(UnmanagedType.LPArray)]ushort[] WordBuffer
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_DecimalToBcd
//(
//byte Dec, 
//byte *Bcd
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_DecimalToBcd", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_DecimalToBcd
        (
            byte Dec,
            out byte Bcd
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_BcdToDecimal
//(
//byte Bcd,
//byte* Dec
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_BcdToDecimal", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_BcdToDecimal
        (
            byte Bcd,
            out byte Dec
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_IsPLCInRunMode
//(
//int *Handle,
//BOOL *PlcInRun,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_IsPLCInRunMode", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_IsPLCInRunMode
        (
            int Handle,
            [MarshalAs(UnmanagedType.U1)]out bool PlcInRun,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_CanPlcSendIdentData
//(
//int *Handle,
//BOOL *PlcCanSendData,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_CanPlcSendIdentData", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_CanPlcSendIdentData
        (
            int Handle,
            [MarshalAs(UnmanagedType.U1)]out bool PlcCanSendData,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetPlcIdentData
//(
//int *Handle,
//char *PlcName,
//char *ModuleName,
//char *PlantDesignation,
//char *LocationIdentifier,
//char *SerialNrPlcStr,
//char *MMCIdentNrStr,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetPlcIdentData", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetPlcIdentData
        (
            int Handle,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder PlcName,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder ModuleName,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder PlantDesignation,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder LocationIdentifier,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder SerialNrPlcStr,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder MMCIdentNrStr,
            out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetPlcErrorLED
//(
//int *Handle,
//byte *SF_LED_Status,
//byte *SF_LED_FlashingFrequency,
//byte *BUS1F_LED_Status,
//byte *BUS1F_LED_FlashingFrequency,
//byte *BUS2F_LED_Status,
//byte *BUS2F_LED_FlashingFrequency,
//word *Error
//};
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetPlcErrorLED", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetPlcErrorLED
        (
                        int Handle,
                        out byte SF_LED_Status,
                        out byte SF_LED_FlashingFrequency,
                        out byte BUS1F_LED_Status,
                        out byte BUS1F_LED_FlashingFrequency,
                        out byte BUS2F_LED_Status,
                        out byte BUS2F_LED_FlashingFrequency,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_MixRead_2
//(
//int *Handle,
//safearray_type (double_word)  Op_Type,
//safearray_type (double_word) Op_Address,
//safearray_type (double_word) DBNr,
//safearray_type (double_word) Op_LengthByte,
//safearray_type (double_word) Data,//unsigned char *
//word wCountParam,
//word* Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_MixRead_2", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_MixRead_2
        (
                            int Handle,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Op_Type,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Op_Address,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] DBNr,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Op_LengthByte,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Data,
                        UInt16 wCountParam,
                        out UInt16 Error
        );
//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_MixWrite_2
//(
//int *Handle,
//safearray_type (double_word) Op_Type,
//safearray_type (double_word) Op_Address,
//safearray_type (double_word) DBNr,
//safearray_type (double_word) Op_LengthByte,
//safearray_type (double_word) Data,//unsigned char *
//word wCountParam,
//word* Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_MixWrite_2", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_MixWrite_2
        (
                        int Handle,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Op_Type,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Op_Address,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] DBNr,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Op_LengthByte,
                        [MarshalAs(UnmanagedType.LPArray)]UInt32[] Data,
                        UInt16 wCountParam,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_IsPasswordRequired
//(
//int *Handle,
//BOOL *PasswordRequired,
//byte Modus,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_IsPasswordRequired", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_IsPasswordRequired
        (
                        int Handle,
                        [MarshalAs(UnmanagedType.U1)]out bool PasswordRequired,
                        byte Modus,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_SendPasswordToPlc
//(
//int *Handle,
//char *PasswordStr, 
//BOOL *PasswordIsCorrect,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_SendPasswordToPlc", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_SendPasswordToPlc
        (
                        int Handle, string PasswordStr, [MarshalAs(UnmanagedType.U1)]out bool PasswordIsCorrect, out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ReadPlcClock
//(
//int *Handle,
//safearray_type(byte) byteBufferPtr, //char *
//char *DtString,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ReadPlcClock", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ReadPlcClock
        (
                        int Handle, 
                        [MarshalAs(UnmanagedType.LPArray)]byte[] byteBufferPtr,
                        [MarshalAs(UnmanagedType.LPStr)]StringBuilder DtString,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WritePlcClock
//(
//int *Handle,
//safearray_type(byte) byteBufferPtr, //char *
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WritePlcClock", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_WritePlcClock
        (
                        int Handle,
                        [MarshalAs(UnmanagedType.LPArray)]byte[] byteBufferPtr,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_WriteDBFromWldToPlc
//(
//int *Handle,
//char *WldFileWithPath,
//word DBNr,
//byte OverwriteIfExist,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_WriteDBFromWldToPlc", SetLastError = false, ExactSpelling = true, CallingConvention=CallingConvention.Cdecl)]
        public static extern bool _MPI6_WriteDBFromWldToPlc  
        (
                        int Handle, 
                        [MarshalAs(UnmanagedType.LPStr)]string WldFileWithPath,
                        UInt16 DBNr,
                        byte OverwriteIfExist,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ReadDBFromPlcAndWriteToWld
//(
//int *Handle,
//char *WldFileWithPath,
//word DBNr,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ReadDBFromPlcAndWriteToWld", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ReadDBFromPlcAndWriteToWld
        (
                        int Handle, 
                        [MarshalAs(UnmanagedType.LPStr)]string WldFileWithPath,
                        UInt16 DBNr,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetDBNrInWldFile
//(
//int *Handle,
//char *WldFileWithPath,
//safearray_type(word) DBNrArray,//word *
//word *wcountDB,
//word MaxDBNumbers,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetDBNrInWldFile", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetDBNrInWldFile
        (
                        int Handle, 
                        [MarshalAs(UnmanagedType.LPStr)]string WldFileWithPath,
                        [MarshalAs(UnmanagedType.LPArray)]
                        UInt16[] DBNrArray,
                        out UInt16 wcountDB,
                        UInt16 MaxDBNumbers,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_CopyRamToRom
//(
//int *Handle,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_CopyRamToRom", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_CopyRamToRom
        (
                        int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_PLCHotRestart
//(
//int *Handle,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_PLCHotRestart", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_PLCHotRestart
        (
                        int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_CPUWiederanlauf
//(
//int *Handle,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_CPUWiederanlauf", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_CPUWiederanlauf
        (
                        int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_PLCWarmRestart
//(
//int *Handle,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_PLCWarmRestart", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_PLCWarmRestart
        (
                        int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_CPUNeustart
//(
//int *Handle,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_CPUNeustart", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_CPUNeustart
        (
                        int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_SetPLCToStop
//(
//int *Handle, 
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_SetPLCToStop", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_SetPLCToStop
        (
                        int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIpExt
//(
//int *Handle,
//char *IPAddress, 
//int PlcSlotNr,
//int PlcRackNr,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIpExt", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIpExt
        (
                        out int Handle, 
                        string IPAddress,
                        Int32 PlcSlotNr,
                        Int32 PlcRackNr,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIpExt_2
//(
//int *Handle,
//char *IPAddress, 
//int PlcSlotNr,
//int PlcRackNr,
//word PortAddress,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIpExt_2", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIpExt_2
        (
                        out int Handle, 
                        string IPAddress, 
                        Int32 PlcSlotNr,
                        Int32 PlcRackNr,
                        UInt16 PortAddress, 
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIpExt_3
//(
//int *Handle,
//char *IPAddress, 
//int PlcSlotNr,
//int PlcRackNr,
//word PortAddress,
//char *IPAddressNetworkAdapter,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIpExt_3", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIpExt_3
        (
                        out int Handle,
                        string IPAddress,
                        Int32 PlcSlotNr,
                        Int32 PlcRackNr,
                        UInt16 PortAddress,
                        string IPAddressNetworkAdapter,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_EXT_BackupPlc
//(
//int *Handle,
//char *WldFileWithPath,
//safearray_type(word) WarningsArray,
//word *WarningsNumber,
//word *FatalError
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_EXT_BackupPlc", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_EXT_BackupPlc  
        (
                        int Handle, 
                        string WldFileWithPath,
                        [MarshalAs(UnmanagedType.LPArray)]
                        UInt16[] WarningsArray,
                        out UInt16 WarningsNumber,
                        out UInt16 FatalError
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_EXT_RestorePlc
//(
//int *Handle,
//char *WldFileWithPath,
//char *ErrorBstStr,
//word *CountBlocksSend,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_EXT_RestorePlc", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_EXT_RestorePlc
        (
                        int Handle, 
                        string WldFileWithPath,
                        [MarshalAs(UnmanagedType.LPStr)]StringBuilder ErrorBstStr,
                        out UInt16 CountBlocksSend,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_EXT_DeleteHardwareCfgInPlc
//(
//int *Handle,
//word *Error
//						);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_EXT_DeleteHardwareCfgInPlc", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_EXT_DeleteHardwareCfgInPlc
        (
                        int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_EXT_GetBlocksInPlc
//(
//int *Handle,
//byte BlockType,
//safearray_type(word) BlockArray,//word *
//word *Number,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_EXT_GetBlocksInPlc", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_EXT_GetBlocksInPlc
        (
                        int Handle,
                        byte BlockType,
                        [MarshalAs(UnmanagedType.LPArray)]
                        UInt16[] BlockArray,
                        out UInt16 Number,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_EXT_DeleteBlockPlc
//(
//int *Handle,
//byte BlockType,
//word BlockNr,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_EXT_DeleteBlockPlc", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_EXT_DeleteBlockPlc
        (
                        int Handle,
                        byte BlockType,
                        UInt16 BlockNr,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_EXT_LoadBlocksFromPlc
//(
//int *Handle,
//char *WldFileWithPath,
//safearray_type(byte) BlockTypeArray, //char *
//safearray_type(word) BlockNumberArray,//word *
//word CountBlocks,
//safearray_type(byte)  SuccessArray, //char *
//byte ErrorIfFileExist,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_EXT_LoadBlocksFromPlc", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)] 
        public static extern bool _MPI6_EXT_LoadBlocksFromPlc
        (
                        int Handle, 
                        string WldFileWithPath,
                        [MarshalAs(UnmanagedType.LPArray)]byte[] BlockTypeArray,
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] BlockNumberArray,
                        ushort CountBlocks,
                        [MarshalAs(UnmanagedType.LPArray)]byte[] SuccessArray,
                        byte ErrorIfFileExist,
                        out ushort Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_EXT_CompressPlc
//(
//int *Handle,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_EXT_CompressPlc", SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_EXT_CompressPlc
        (
                        int Handle,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIp_Logo
//(
//int *Handle,
//char *IPAddress, 
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIp_Logo", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi,  CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIp_Logo
        (
                        out int Handle, 
                        string IPAddress,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_MixRead_ByteArray
//(
//int *Handle,
//safearray_type(word) Op_Type, 
//safearray_type(word) Op_StartAddress,
//safearray_type(word) DBNr,
//safearray_type(word) Op_ArrayLengthByte,
//word wCountArrays,
//safearray_type(byte)  Data, //char *
//
//word *CountBytesData,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_MixRead_ByteArray", SetLastError=false, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
        public static extern bool _MPI6_MixRead_ByteArray
        (
                        int Handle, 
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] Op_Type,
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] Op_StartAddress,
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] DBNr,
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] Op_ArrayLengthByte,
                        ushort wCountArrays,
                        [MarshalAs(UnmanagedType.LPArray)]byte[] Data,
                        out ushort CountBytesData,
                        out ushort Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_MixWrite_ByteArray
//(
//int *Handle, 
//safearray_type(word) Op_Type,
//safearray_type(word) Op_StartAddress,
//safearray_type(word) DBNr, 
//safearray_type(word) Op_ArrayLengthByte, 
//word wCountArrays,
//safearray_type(byte) Data, //unsigned char *
//word* Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_MixWrite_ByteArray", SetLastError=false, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
        public static extern bool _MPI6_MixWrite_ByteArray
        (
                        int Handle, 
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] Op_Type,
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] Op_StartAddress,
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] DBNr, 
                        [MarshalAs(UnmanagedType.LPArray)]ushort[] Op_ArrayLengthByte, 
                        ushort wCountArrays,
                        [MarshalAs(UnmanagedType.LPArray)]byte[] Data,
                        out ushort Error
        );
        #endregion ComDrvS7V6_Lib_Direct.h



//ComDrvS7V6_Lib.h

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ActivateComDrvS7
//(
//char *CustomerName,
//char *CustomerCity,
//char *ActivationKey
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ActivateComDrvS7", SetLastError = false, ExactSpelling = true, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        public static extern bool _MPI6_ActivateComDrvS7
        (
            string CustomerName,
            string CustomerCity,
            string ActivationKey
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ActivateComDrvS7SerialOnly
//(
//char *Serial
//                    );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ActivateComDrvS7SerialOnly", SetLastError = false, ExactSpelling = true, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        public static extern bool _MPI6_ActivateComDrvS7SerialOnly
        (
            string Serial
                        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenRS232
//(
//int *Handle,
//int ComNr,
//int  BaudRate,
//byte PGAddress,
//byte HighestAddress,
//BOOL *ComWasAlreadyUsed, 
//word *Error
// );
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenRS232", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenRS232
        (
                        out int Handle,
                        int ComNr,
                        int BaudRate,
                        byte PGAddress,
                        byte HighestAddress,
                        out bool ComWasAlreadyUsed,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenNetLink
//(
//int *Handle,
//char *IPAddress, 
//byte PGAddress,
//byte HighestAddress,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenNetLink", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenNetLink
        (
                        out int Handle,
                        string _IPAddress,
                        byte PGAddress,
                        byte HighestAddress,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_Open_NetLinkPro_TCP_AutoBaud
//(
//int *Handle,
//char *IPAddressStr,
//byte PGAddress,
//byte HighestAddress,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_Open_NetLinkPro_TCP_AutoBaud", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_Open_NetLinkPro_TCP_AutoBaud
        (
                        out int Handle,
                        string IPAddressStr,
                        byte PGAddress,
                        byte HighestAddress,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_Open_NetLinkPro_TCP_SelectBaud
//(
//int *Handle,
//char *IPAddressStr,
//byte PGAddress,
//byte HighestAddress,
//BOOL IsProfibusDP, //MPIA_FALSE: no profibus DP net
//VorgabeBaudrate BaudrateUsed,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_Open_NetLinkPro_TCP_SelectBaud", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_Open_NetLinkPro_TCP_SelectBaud
        (
                        out int Handle,
                        string IPAddressStr,
                        byte PGAddress,
                        byte HighestAddress,
                        [MarshalAs(UnmanagedType.U1)]bool IsProfibusDP,
                        VorgabeBaudrate BaudrateUsed,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIp
//(
//int *Handle,
//unsigned char *IPAddress, 
//word *Error,
//int PlcSlotNr
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIp", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIp
        (
                        out int Handle, 
                        string IPAddress,
                        Int32 PlcSlotNr,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIp_S71200
//(
//int* Handle, 
//char* IPAddress, 
//word* Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIp_S71200", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIp_S71200
        (
                        out int Handle, 
                        string IPAddress, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIp_S71500
//(
//int* Handle, 
//char* IPAddress, 
//word* Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIp_S71500", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIp_S71500
        (
                        out int Handle, 
                        string IPAddress, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_OpenTcpIp_S71500Ext
//(
//int *Handle,
//char *IPAddress, 
//char *IPAddressNetworkAdapter,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_OpenTcpIp_S71500Ext", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_OpenTcpIp_S71500Ext
        (
                        out int Handle,
                        string IPAddress, 
                        string IPAddressNetworkAdapter,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_Open_SimaticNet
//(
//int *Handle, 
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_Open_SimaticNet", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_Open_SimaticNet
        (
                        out int Handle, 
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_GetAccessibleNodes
//(
//int *Handle,
//safearray_type(int) Addresses, //int *
//int *countAddresses,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_GetAccessibleNodes", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_GetAccessibleNodes
        (
                        int Handle, 
                        [MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.I4)] Int32[] Addresses,
                        out Int32 countAddresses,
                        out UInt16 Error
        );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_SetRoutingData(
//int *Handle,
//byte TargetSlotNr,
//byte TargetRackNr,
//byte TargetMPI_DP_Address,
//char *TargetIPAddressStr, 
//word TargetSubnetID_High,
//word TargetSubnetID_Low,
//byte TargetNetIsMPI_DP_Net,
//word *Error
//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_SetRoutingData", SetLastError = false, ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_SetRoutingData
        (
                        int Handle,
                        byte TargetSlotNr,
                        byte TargetRackNr,
                        byte TargetMPI_DP_Address,
                        string TargetIPAddressStr,
                        UInt16 TargetSubnetID_High,
                        UInt16 TargetSubnetID_Low,
                        byte TargetNetIsMPI_DP_Net,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ConnectToPLCRouting(
//int *Handle,
//byte PlcAddress,
//word *Error

//);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ConnectToPLCRouting", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ConnectToPLCRouting
        (
                        int Handle, 
                        byte PlcAddress,
                        out UInt16 Error
         );

//MPIA_API MPIA_Return_Type MPIA_DECL MPI6_ConnectToPLC
//(
//int *Handle,
//byte PlcAddress,
//word *Error
//); 
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI6_ConnectToPLC", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _MPI6_ConnectToPLC
        (
                        int Handle, 
                        byte PlcAddress,
                        out UInt16 Error
        );

        // int MPIA_API MPI_A_TraceFileOeffnen(int Handle);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_TraceFileOeffnen", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _MPI6_TraceFileOeffnen(int Handle);

        //MPIA_API int __stdcall MPI_A_TraceFileSchliessen(MPIA_Handle_Type Handle);
        [DllImport("MPIA64_V60_VC.dll", EntryPoint = "MPI_A_TraceFileSchliessen", SetLastError = false, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _MPI6_TraceFileSchliessen(int Handle);
    }
}
