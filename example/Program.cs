// Opens a TCP/IP connection to the PLC at the given address, prints the driver version,
// writes a few bytes into DB1, reads them back, prints them, and closes the connection.
using System;
using System.Text;
using RALSARO.ComDrvS7V6_Net;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: example <IP address of the PLC>");
    return 2;
}

var version = new StringBuilder(256);
ComDrvS7V6Wrapper._MPI6_GetVersionComDrvS7(version);
Console.WriteLine($"driver version: {version}");

if (!ComDrvS7V6Wrapper._MPI6_OpenTcpIp(out int handle, args[0], 2, out ushort error))
    return Fail(0, "open", error);

byte[] written = { 0x12, 0x34, 0x56, 0x78 };
if (!ComDrvS7V6Wrapper._MPI6_WriteByte(handle, (byte)'D', 0, written, (ushort)written.Length, 1, out error))
    return Fail(handle, "write DB1", error);
Console.WriteLine($"written to DB1.DBB0: {BitConverter.ToString(written)}");

var read = new byte[written.Length];
if (!ComDrvS7V6Wrapper._MPI6_ReadByte(handle, (byte)'D', 0, read, (ushort)read.Length, 1, out error))
    return Fail(handle, "read DB1", error);
Console.WriteLine($"read from DB1.DBB0:  {BitConverter.ToString(read)}");

ComDrvS7V6Wrapper._MPI6_CloseCommunication(handle, out error);
return 0;

static int Fail(int handle, string what, ushort error)
{
    var text = new StringBuilder(256);
    ComDrvS7V6Wrapper._MPI_A_GetDLLErrorEng(handle, text, error);
    Console.Error.WriteLine($"{what} failed: error {error}: {text}");
    if (handle != 0) ComDrvS7V6Wrapper._MPI6_CloseCommunication(handle, out _);
    return 1;
}
