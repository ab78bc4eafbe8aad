/*
 * Exercises connection setup and the driver-wide calls: eight TCP/IP open variants, address
 * checks, handle closing, error texts, version, activation and the per-handle trace file. Stations
 * are told apart by IP address, so handles opened to the same address share one memory while
 * another address keeps its own. The error codes seen here are 1 for a closed handle and 3 for a
 * bad argument.
 */
using System.Text;

// Connecting over TCP/IP, error texts, version, activation and the trace file.
public class DriverTests
{
    [Fact]
    public void EachTcpIpOpenReachesTheStationOfItsAddress()
    {
        const string ip = "127.0.0.2";
        var handles = new int[8];
        bool[] opened =
        {
            _MPI6_OpenTcpIp(out handles[0], ip, 2, out _),
            _MPI6_OpenTcpIpExt(out handles[1], ip, 2, 0, out _),
            _MPI6_OpenTcpIpExt_2(out handles[2], ip, 2, 0, 102, out _),
            _MPI6_OpenTcpIpExt_3(out handles[3], ip, 2, 0, 102, "127.0.0.1", out _),
            _MPI6_OpenTcpIp_S71200(out handles[4], ip, out _),
            _MPI6_OpenTcpIp_S71500(out handles[5], ip, out _),
            _MPI6_OpenTcpIp_S71500Ext(out handles[6], ip, "127.0.0.1", out _),
            _MPI6_OpenTcpIp_Logo(out handles[7], ip, out _),
        };
        Assert.All(opened, Assert.True);
        // Each open returns a new handle, even to the same address.
        Assert.Equal(8, handles.Distinct().Count());

        // One write through the first handle is read back through all eight, which shows they
        // reach the same station's memory.
        Assert.True(_MPI6_WriteByte(handles[0], (byte)'D', 10, new byte[] { 0xAB, 0xCD }, 2, 1, out _));
        foreach (int handle in handles)
        {
            Assert.Equal(new byte[] { 0xAB, 0xCD }, Plc.Read(handle, 'D', 10, 2, 1));
            Assert.True(_MPI6_CloseCommunication(handle, out ushort error));
            Assert.Equal(0, error);
        }
        // Another address is a separate station, and its DB1 is still zero.
        Assert.Equal(new byte[] { 0, 0 }, Plc.Read(Plc.Open("127.0.0.3"), 'D', 10, 2, 1));
    }

    [Fact]
    public void EmptyOrMalformedIpAddressGives3()
    {
        // The addresses are malformed in different ways: three parts, a part above 255, five
        // parts, and a non-digit; each failure leaves handle 0 and error 3.
        foreach (string ip in new[] { "", "127.0.0", "127.0.0.256", "127.0.0.1.5", "127.0.0.x" })
        {
            Assert.False(_MPI6_OpenTcpIp(out int handle, ip, 2, out ushort error));
            Assert.Equal((0, 3), (handle, error));
        }
        // The adapter argument must itself be an IP address; a plain name gives 3.
        Assert.False(_MPI6_OpenTcpIp_S71500Ext(out _, "127.0.0.4", "adapter", out ushort adapterError));
        Assert.Equal(3, adapterError);
    }

    [Fact]
    public void ClosedHandleGives1()
    {
        int handle = Plc.Open("127.0.0.5");
        Assert.True(_MPI6_CloseCommunication(handle, out _));

        // Once closed, the handle is unknown to the driver, so both a read and a second close give
        // 1.
        Assert.False(_MPI6_ReadByte(handle, (byte)'M', 0, new byte[1], 1, 0, out ushort readError));
        Assert.False(_MPI6_CloseCommunication(handle, out ushort closeError));
        Assert.Equal((1, 1), (readError, closeError));
    }

    [Fact]
    public void ErrorTextsInGermanAndEnglish()
    {
        var german = new StringBuilder(256);
        var english = new StringBuilder(256);
        // The last argument is the error code: 5 reads as block not present in both languages, the
        // same code an absent block returns, and 999 has no text and falls back to unknown error.
        Assert.True(_MPI_A_GetDLLError(0, german, 5));
        Assert.True(_MPI_A_GetDLLErrorEng(0, english, 5));
        Assert.Equal(("Baustein nicht vorhanden", "block not present"), (german.ToString(), english.ToString()));

        _MPI_A_GetDLLError(0, german.Clear(), 999);
        _MPI_A_GetDLLErrorEng(0, english.Clear(), 999);
        Assert.Equal(("unbekannter Fehler", "unknown error"), (german.ToString(), english.ToString()));
    }

    [Fact]
    public void VersionIsWritten()
    {
        var version = new StringBuilder(256);
        Assert.True(_MPI6_GetVersionComDrvS7(version));
        Assert.Contains("stand-in", version.ToString());
    }

    [Fact]
    public void ActivationIsRefused()
    {
        Assert.False(_MPI6_ActivateComDrvS7("Customer", "City", "0000-0000-0000"));
        Assert.False(_MPI6_ActivateComDrvS7SerialOnly("0000-0000"));
    }

    [Fact]
    public void TraceFileTakesALinePerCallUntilClosed()
    {
        // Trace files are named after the handle and created in the working directory.
        int handle = Plc.Open("127.0.0.6");
        string file = $"MPIA_Trace_{handle}.txt";
        // Opening returns 1; each call made while the trace is open adds one line with the
        // function name and error code, so the M read logs 0 and the X read logs 3.
        Assert.Equal(1, _MPI6_TraceFileOeffnen(handle));
        _MPI6_ReadByte(handle, (byte)'M', 0, new byte[1], 1, 0, out _);
        _MPI6_ReadByte(handle, (byte)'X', 0, new byte[1], 1, 0, out _);
        Assert.Equal(1, _MPI6_TraceFileSchliessen(handle));
        // This read comes after closing and so adds no line.
        _MPI6_ReadByte(handle, (byte)'M', 0, new byte[1], 1, 0, out _);

        Assert.Equal(new[] { "MPI6_ReadByte 0", "MPI6_ReadByte 3" }, File.ReadAllLines(file));
        // Closing again returns 0 because no trace is open, and once the handle is closed a trace
        // can no longer be opened.
        Assert.Equal(0, _MPI6_TraceFileSchliessen(handle));
        _MPI6_CloseCommunication(handle, out _);
        Assert.Equal(0, _MPI6_TraceFileOeffnen(handle));
        File.Delete(file);
    }
}
