/*
 * Reads CPU properties and drives protection, clock and operating mode through the driver, with
 * each test on its own station address. The protection test depends on call order: STOP fails with
 * 8 until the right password goes through on that handle, after which the protection level drops
 * to 1. The restart test first stores a DB value in ROM, so the four restart calls can be told
 * apart by whether they keep current values or reload stored ones.
 */
using System.Text;

// What the CPU is, its data blocks, protection and password, its clock and its operating mode.
public class CpuTests
{
    [Fact]
    public void CpuTellsItsSizesOrderNumberAndIdentity()
    {
        int handle = Plc.Open("127.0.0.20");
        Assert.True(_MPI6_GetSystemValues(handle, out ushort inputs, out ushort outputs, out ushort bitMemory,
            out ushort timers, out ushort counters, out uint workMemory, out ushort localData, out _));
        Assert.Equal((128, 128, 256, 256, 256, 65536u, 1024), (inputs, outputs, bitMemory, timers, counters, workMemory, localData));

        var orderNr = new StringBuilder(256);
        Assert.True(_MPI6_GetOrderNrPlc(handle, orderNr, out _));
        Assert.Matches(@"^6ES7 \d{3}-\d\w{2}\d{2}-\d\w{2}\d$", orderNr.ToString());
        // The && reads canSend only when the call succeeded, so the assert needs both to be true.
        Assert.True(_MPI6_CanPlcSendIdentData(handle, out bool canSend, out _) && canSend);
        Assert.Equal("127.0.0.20", Plc.Station(handle));
    }

    [Fact]
    public void DataBlocksAreCountedListedAndMeasured()
    {
        int handle = Plc.Open("127.0.0.21");
        var numbers = new ushort[16];
        Assert.True(_MPI6_GetCountDB(handle, out int count, out _));
        Assert.True(_MPI6_GetDBInPlc(handle, numbers, out int listed, out _));
        Assert.Equal((2, 2), (count, listed));
        Assert.Equal(new ushort[] { 1, 2 }, numbers[..2]);

        // DB1 is 256 bytes long and DB2 is 64; DB3 does not exist and gives 5.
        Assert.True(_MPI6_GetLengthDB(handle, 1, out ushort length1, out _));
        Assert.True(_MPI6_GetLengthDB(handle, 2, out ushort length2, out _));
        Assert.Equal((256, 64), (length1, length2));
        Assert.False(_MPI6_GetLengthDB(handle, 3, out _, out ushort error));
        Assert.Equal(5, error);
    }

    [Fact]
    public void PasswordLiftsTheWriteProtection()
    {
        int handle = Plc.Open("127.0.0.22");
        Assert.True(_MPI6_GetLevelOfProtection(handle, out ushort modeSwitch, out ushort parameterized, out ushort plc, out ushort position, out _));
        Assert.Equal((1, 2, 2, 2), (modeSwitch, parameterized, plc, position));
        // The third argument picks the access checked, 0 for read and 1 for write; 2 is rejected
        // with 3.
        Assert.True(_MPI6_IsPasswordRequired(handle, out bool forRead, 0, out _));
        Assert.True(_MPI6_IsPasswordRequired(handle, out bool forWrite, 1, out _));
        Assert.Equal((false, true), (forRead, forWrite));
        Assert.False(_MPI6_IsPasswordRequired(handle, out _, 2, out ushort modusError));
        Assert.Equal(3, modusError);

        // STOP is refused with 8 while no password has been sent.
        Assert.False(_MPI6_SetPLCToStop(handle, out ushort stopError));
        Assert.Equal(8, stopError);
        // With ||, the assert passes only if the call fails and also reports the password as
        // wrong.
        Assert.False(_MPI6_SendPasswordToPlc(handle, "wrong", out bool correct, out _) || correct);
        Assert.True(_MPI6_SendPasswordToPlc(handle, "stub", out correct, out _) && correct);

        // After the right password the PLC protection level falls from 2 to 1 and writes no longer
        // need a password, so STOP now succeeds.
        Assert.True(_MPI6_GetLevelOfProtection(handle, out _, out _, out plc, out _, out _));
        Assert.True(_MPI6_IsPasswordRequired(handle, out forWrite, 1, out _));
        Assert.Equal((1, false), (plc, forWrite));
        Assert.True(_MPI6_SetPLCToStop(handle, out _));
    }

    [Fact]
    public void ClockIsWrittenAndReadBack()
    {
        int handle = Plc.Open("127.0.0.23");
        // 17.05.2031 13:45:30.120, a Saturday (7)
        byte[] written = { 0x31, 0x05, 0x17, 0x13, 0x45, 0x30, 0x12, 0x07 };
        // The bytes are BCD in the order year, month, day, hour, minute, second; 0x12 and the high
        // nibble of the last byte give the milliseconds, 120, and its low nibble the weekday.
        Assert.True(_MPI6_WritePlcClock(handle, written, out _));

        var read = new byte[8];
        var text = new StringBuilder(256);
        Assert.True(_MPI6_ReadPlcClock(handle, read, text, out _));
        // Only year through minute are compared exactly because the clock keeps running; the
        // seconds may have moved from 30 to 32, and the millisecond part is not checked.
        Assert.Equal(written[..5], read[..5]);
        Assert.InRange(read[5], 0x30, 0x32);
        Assert.Equal(7, read[7] & 0x0F);
        Assert.Matches(@"^17\.05\.2031 13:45:3[0-2]\.\d{3}$", text.ToString());

        // Month 0x13 is 13, which is not a valid month, so the write fails with 3.
        written[1] = 0x13;
        Assert.False(_MPI6_WritePlcClock(handle, written, out ushort error));
        Assert.Equal(3, error);
    }

    [Fact]
    public void RestartsKeepOrReloadWhatWasStored()
    {
        int handle = Plc.Open("127.0.0.24");
        Plc.SendPassword(handle);
        // DB1.DBB0 = 1 is copied to ROM and the memory compressed, so a restart that reloads from
        // ROM brings back 1.
        Assert.True(_MPI6_WriteByte(handle, (byte)'D', 0, new byte[] { 1 }, 1, 1, out _));
        Assert.True(_MPI6_CopyRamToRom(handle, out _));
        Assert.True(_MPI6_EXT_CompressPlc(handle, out _));

        // Each entry pairs a restart call with whether it reloads: the hot restart and
        // CPUWiederanlauf keep DB1.DBB0 = 2 and MB0 = 5, while the warm restart and CPUNeustart
        // reload DB1.DBB0 = 1 from ROM and clear MB0 to 0.
        foreach (var (restart, warm) in new (Func<int, (bool, ushort)>, bool)[]
        {
            (h => (_MPI6_PLCHotRestart(h, out ushort e), e), false),
            (h => (_MPI6_CPUWiederanlauf(h, out ushort e), e), false),
            (h => (_MPI6_PLCWarmRestart(h, out ushort e), e), true),
            (h => (_MPI6_CPUNeustart(h, out ushort e), e), true),
        })
        {
            // The values are rewritten and the CPU put into STOP on every pass, so each restart
            // starts from the same state.
            Assert.True(_MPI6_WriteByte(handle, (byte)'D', 0, new byte[] { 2 }, 1, 1, out _));
            Assert.True(_MPI6_WriteByte(handle, (byte)'M', 0, new byte[] { 5 }, 1, 0, out _));
            Assert.True(_MPI6_SetPLCToStop(handle, out _));
            Assert.True(_MPI6_IsPLCInRunMode(handle, out bool run, out _));
            Assert.False(run);

            // The restart must succeed with error 0 and leave the CPU in RUN.
            Assert.Equal((true, (ushort)0), restart(handle));
            Assert.True(_MPI6_IsPLCInRunMode(handle, out run, out _));
            Assert.True(run);
            Assert.Equal(warm ? new byte[] { 1, 0 } : new byte[] { 2, 5 }, new[] { Plc.Read(handle, 'D', 0, 1, 1)[0], Plc.Read(handle, 'M', 0, 1)[0] });
        }
    }
}
