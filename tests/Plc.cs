using System.Text;

// The stand-in keeps its state per process and takes no locks: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Plc
{
    // A TCP/IP connection to the stand-in CPU at ip (each test has its own 127.0.0.x).
    public static int Open(string ip)
    {
        Assert.True(_MPI6_OpenTcpIp(out int handle, ip, 2, out ushort error), $"open {ip}: error {error}");
        return handle;
    }

    public static void SendPassword(int handle) =>
        Assert.True(_MPI6_SendPasswordToPlc(handle, "stub", out _, out _));

    public static byte[] Read(int handle, char operand, ushort address, ushort count, ushort dbNr = 0)
    {
        var bytes = new byte[count];
        Assert.True(_MPI6_ReadByte(handle, (byte)operand, address, bytes, count, dbNr, out ushort error), $"read: error {error}");
        return bytes;
    }

    public static string Station(int handle)
    {
        StringBuilder[] texts = Enumerable.Range(0, 6).Select(_ => new StringBuilder(256)).ToArray();
        Assert.True(_MPI6_GetPlcIdentData(handle, texts[0], texts[1], texts[2], texts[3], texts[4], texts[5], out _));
        return texts[0].ToString();
    }
}
