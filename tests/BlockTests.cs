/*
 * Exercises block listing, deletion, WLD file transfer, and backup and restore through the driver
 * calls, with each test on its own station address so that PLC state stays apart. Every test opens
 * its station through Open, which also sends the password, because block writes without it fail
 * with 8. Files go into a temporary folder made for each test instance and deleted recursively in
 * Dispose.
 */
using System.Text;

// Blocks in the PLC, data blocks to and from WLD files, and backup and restore of the whole PLC.
public class BlockTests : IDisposable
{
    /// <summary>
    /// Block type bytes passed as the type argument of the EXT block calls.
    /// </summary>
    const byte OB = 0x08, DB = 0x0A, SDB = 0x0B;
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own empty folder and file
    /// names can repeat across tests.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// Returns the block numbers of one type in the order the driver reports them; count must not
    /// exceed the 16 slots for the slice to be valid.
    /// </summary>
    static ushort[] Blocks(int handle, byte type)
    {
        var numbers = new ushort[16];
        Assert.True(_MPI6_EXT_GetBlocksInPlc(handle, type, numbers, out ushort count, out _));
        return numbers[..count];
    }

    static int Open(string ip)
    {
        int handle = Plc.Open(ip);
        Plc.SendPassword(handle);
        return handle;
    }

    [Fact]
    public void BlocksAreListedByTypeAndDeleted()
    {
        int handle = Open("127.0.0.30");
        // The station starts with OB1, DB1, DB2 and SDB0.
        Assert.Equal(new ushort[] { 1 }, Blocks(handle, OB));
        Assert.Equal(new ushort[] { 1, 2 }, Blocks(handle, DB));
        Assert.Equal(new ushort[] { 0 }, Blocks(handle, SDB));

        Assert.True(_MPI6_EXT_DeleteBlockPlc(handle, DB, 1, out _));
        Assert.Equal(new ushort[] { 2 }, Blocks(handle, DB));
        // A second delete of the same block fails with 5, the code for an absent block.
        Assert.False(_MPI6_EXT_DeleteBlockPlc(handle, DB, 1, out ushort error));
        Assert.Equal(5, error);
    }

    [Fact]
    public void DeletedHardwareConfigurationLightsTheErrorLedUntilRestored()
    {
        int handle = Open("127.0.0.31");
        string file = Path.Combine(folder, "backup.wld");
        // The backup is taken first so the deleted configuration can be brought back later.
        Assert.True(_MPI6_EXT_BackupPlc(handle, file, new ushort[16], out _, out _));

        // Deleting the hardware configuration removes every SDB and lights only the SF LED;
        // frequency and both bus LEDs stay 0.
        Assert.True(_MPI6_EXT_DeleteHardwareCfgInPlc(handle, out _));
        Assert.Empty(Blocks(handle, SDB));
        Assert.True(_MPI6_GetPlcErrorLED(handle, out byte sf, out byte frequency, out byte bus1, out _, out byte bus2, out _, out _));
        Assert.Equal((1, 0, 0, 0), (sf, frequency, bus1, bus2));

        Assert.True(_MPI6_EXT_RestorePlc(handle, file, new StringBuilder(256), out _, out _));
        Assert.True(_MPI6_GetPlcErrorLED(handle, out sf, out _, out _, out _, out _, out _, out _));
        Assert.Equal(0, sf);
    }

    [Fact]
    public void DataBlockGoesToAWldFileAndBack()
    {
        int handle = Open("127.0.0.32");
        string file = Path.Combine(folder, "db1.wld");
        // Offset 255 is the last byte of the 256-byte DB1, so the round trip has to carry the
        // block's full length.
        Assert.True(_MPI6_WriteByte(handle, (byte)'D', 255, new byte[] { 0x5A }, 1, 1, out _));
        Assert.True(_MPI6_ReadDBFromPlcAndWriteToWld(handle, file, 1, out _));
        Assert.True(_MPI6_EXT_DeleteBlockPlc(handle, DB, 1, out _));

        // The fourth argument allows replacing a block: with 0 the load works only while DB1 is
        // absent and fails with 6 once it exists; with 1 it overwrites.
        Assert.True(_MPI6_WriteDBFromWldToPlc(handle, file, 1, 0, out _));
        Assert.Equal(0x5A, Plc.Read(handle, 'D', 255, 1, 1)[0]);
        Assert.False(_MPI6_WriteDBFromWldToPlc(handle, file, 1, 0, out ushort error));
        Assert.Equal(6, error);
        Assert.True(_MPI6_WriteDBFromWldToPlc(handle, file, 1, 1, out _));
    }

    [Fact]
    public void ListedBlocksAreLoadedIntoAWldFile()
    {
        int handle = Open("127.0.0.33");
        string file = Path.Combine(folder, "blocks.wld");
        byte[] types = { DB, DB, DB };
        ushort[] numbers = { 2, 9, 1 };
        var success = new byte[3];
        // DB9 does not exist, so its success byte stays 0 while DB2 and DB1 are stored; the file
        // then lists them in ascending order, 1 then 2.
        Assert.True(_MPI6_EXT_LoadBlocksFromPlc(handle, file, types, numbers, 3, success, 1, out _));
        Assert.Equal(new byte[] { 1, 0, 1 }, success);

        var inFile = new ushort[16];
        Assert.True(_MPI6_GetDBNrInWldFile(handle, file, inFile, out ushort count, 16, out _));
        Assert.Equal(new ushort[] { 1, 2 }, inFile[..count]);

        // Loading again into the file that now exists fails with 7.
        Assert.False(_MPI6_EXT_LoadBlocksFromPlc(handle, file, types, numbers, 3, success, 1, out ushort error));
        Assert.Equal(7, error);
    }

    [Fact]
    public void RestoreBringsBackTheBackedUpBlocksAndData()
    {
        int handle = Open("127.0.0.34");
        string file = Path.Combine(folder, "backup.wld");
        Assert.True(_MPI6_WriteByte(handle, (byte)'D', 3, new byte[] { 7, 8 }, 2, 2, out _));
        Assert.True(_MPI6_EXT_BackupPlc(handle, file, new ushort[16], out ushort warnings, out ushort fatal));
        Assert.Equal((0, 0), (warnings, fatal));
        Assert.True(_MPI6_EXT_DeleteBlockPlc(handle, DB, 2, out _));
        Assert.True(_MPI6_EXT_DeleteBlockPlc(handle, OB, 1, out _));

        var errorBlock = new StringBuilder(256);
        // Four blocks are sent from the backup, OB1, DB1, DB2 and SDB0, and no block is reported
        // as failing; DB2 comes back with the two bytes written before the backup.
        Assert.True(_MPI6_EXT_RestorePlc(handle, file, errorBlock, out ushort sent, out _));
        Assert.Equal((4, ""), (sent, errorBlock.ToString()));
        Assert.Equal(new ushort[] { 1 }, Blocks(handle, OB));
        Assert.Equal(new byte[] { 7, 8 }, Plc.Read(handle, 'D', 3, 2, 2));
    }

    [Fact]
    public void MissingFileOrPasswordIsRefused()
    {
        int handle = Open("127.0.0.35");
        string missing = Path.Combine(folder, "missing.wld");
        Assert.False(_MPI6_WriteDBFromWldToPlc(handle, missing, 1, 1, out ushort fileError));
        Assert.False(_MPI6_EXT_RestorePlc(handle, missing, new StringBuilder(256), out _, out ushort restoreError));
        // A missing file gives 7 both for the single-DB load and for the restore.
        Assert.Equal((7, 7), (fileError, restoreError));

        string file = Path.Combine(folder, "db2.wld");
        Assert.True(_MPI6_ReadDBFromPlcAndWriteToWld(handle, file, 2, out _));
        // A second handle to the same station has not sent the password, so its write is refused
        // with 8 even though the first handle unlocked the station.
        int withoutPassword = Plc.Open("127.0.0.35");
        Assert.False(_MPI6_WriteDBFromWldToPlc(withoutPassword, file, 2, 1, out ushort passwordError));
        Assert.Equal(8, passwordError);
    }
}
