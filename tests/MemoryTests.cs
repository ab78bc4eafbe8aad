// Reading and writing PLC memory, timers and counters, mixed access, and S7 value conversions.
public class MemoryTests
{
    [Fact]
    public void WordsAndDoubleWordsStandBigEndian()
    {
        int handle = Plc.Open("127.0.0.10");
        // Two words go to DB1 from byte 20 and one double word to MB40; the raw byte reads below
        // show each value stored high byte first, so 0x1234 becomes 0x12 then 0x34.
        Assert.True(_MPI6_WriteWord(handle, (byte)'D', 20, new ushort[] { 0x1234, 0xFFFE }, 2, 1, out _));
        Assert.True(_MPI6_WriteDword(handle, (byte)'M', 40, new uint[] { 0x89ABCDEF }, 1, 0, out _));

        var words = new ushort[2];
        var dwords = new uint[1];
        Assert.True(_MPI6_ReadWord(handle, (byte)'D', 20, words, 2, 1, out _));
        Assert.True(_MPI6_ReadDword(handle, (byte)'M', 40, dwords, 1, 0, out _));
        Assert.Equal(new ushort[] { 0x1234, 0xFFFE }, words);
        Assert.Equal(0x89ABCDEFu, dwords[0]);
        Assert.Equal(new byte[] { 0x12, 0x34, 0xFF, 0xFE }, Plc.Read(handle, 'D', 20, 4, 1));
        Assert.Equal(new byte[] { 0x89, 0xAB, 0xCD, 0xEF }, Plc.Read(handle, 'M', 40, 4));
    }

    [Fact]
    public void BitsAreSetAndCleared()
    {
        int handle = Plc.Open("127.0.0.11");
        // AB5 starts as 0x01; setting bit 3 adds 0x08 to give 0x09, and clearing bit 0 then leaves
        // 0x08.
        Assert.True(_MPI6_WriteByte(handle, (byte)'A', 5, new byte[] { 0x01 }, 1, 0, out _));
        Assert.True(_MPI6_WriteBit_2(handle, (byte)'A', 5, 3, 1, 0, out _));
        Assert.Equal(0x09, Plc.Read(handle, 'A', 5, 1)[0]);
        Assert.True(_MPI6_WriteBit_2(handle, (byte)'A', 5, 0, 0, 0, out _));
        Assert.Equal(0x08, Plc.Read(handle, 'A', 5, 1)[0]);

        ushort value = 1;
        // The arguments are byte 6, bit 7, DB 2 and area D: value 1 sets DB2.DBX6.7, giving 0x80,
        // and value 0 clears it again.
        Assert.True(_MPI6_WriteBitOperand(handle, 6, 7, 2, 'D', out value, out _));
        Assert.Equal(0x80, Plc.Read(handle, 'D', 6, 1, 2)[0]);
        value = 0;
        Assert.True(_MPI6_WriteBitOperand(handle, 6, 7, 2, 'D', out value, out _));
        Assert.Equal(0x00, Plc.Read(handle, 'D', 6, 1, 2)[0]);
    }

    [Fact]
    public void TimersAndCountersAreWrittenAndReadBack()
    {
        int handle = Plc.Open("127.0.0.12");
        // Two timers from number 254 and one counter at number 3 are written as raw words and read
        // back unchanged.
        Assert.True(_MPI6_WriteTimer(handle, 254, new ushort[] { 0x2100, 0x1999 }, 2, out _));
        Assert.True(_MPI6_WriteCounter(handle, 3, new ushort[] { 0x0042 }, 1, out _));

        var timers = new ushort[2];
        var counters = new ushort[1];
        Assert.True(_MPI6_ReadTimer(handle, 254, timers, 2, out _));
        Assert.True(_MPI6_ReadCounter(handle, 3, counters, 1, out _));
        Assert.Equal(new ushort[] { 0x2100, 0x1999 }, timers);
        Assert.Equal(0x0042, counters[0]);
    }

    [Fact]
    public void MixedItemsAreWrittenAndReadBack()
    {
        int handle = Plc.Open("127.0.0.13");
        // Lengths are in bytes and each value sits right-aligned in its uint: EB0 takes 0x7F, AW2
        // takes 0xBEEF and DB1.DBD8 takes 0x01020304.
        uint[] types = { 'E', 'A', 'D' }, addresses = { 0, 2, 8 }, dbNrs = { 0, 0, 1 }, lengths = { 1, 2, 4 };
        Assert.True(_MPI6_MixWrite_2(handle, types, addresses, dbNrs, lengths, new uint[] { 0x7F, 0xBEEF, 0x01020304 }, 3, out _));

        var data = new uint[3];
        Assert.True(_MPI6_MixRead_2(handle, types, addresses, dbNrs, lengths, data, 3, out _));
        Assert.Equal(new uint[] { 0x7F, 0xBEEF, 0x01020304 }, data);
        // AW2 read as raw bytes shows the same high-byte-first order as the single word writes.
        Assert.Equal(new byte[] { 0xBE, 0xEF }, Plc.Read(handle, 'A', 2, 2));
    }

    [Fact]
    public void MixedByteArraysAreWrittenAndReadBack()
    {
        int handle = Plc.Open("127.0.0.14");
        ushort[] types = { 'M', 'A', 'D' }, starts = { 10, 20, 0 }, dbNrs = { 0, 0, 2 }, lengths = { 2, 3, 4 };
        // The buffer holds the items' data back to back by their lengths 2, 3 and 4: MB10 to MB11
        // get 1 and 2, AB20 to AB22 get 3 to 5, and DB2.DBB0 to DBB3 get 6 to 9.
        byte[] written = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        Assert.True(_MPI6_MixWrite_ByteArray(handle, types, starts, dbNrs, lengths, 3, written, out _));

        var read = new byte[9];
        Assert.True(_MPI6_MixRead_ByteArray(handle, types, starts, dbNrs, lengths, 3, read, out ushort count, out _));
        Assert.Equal(written, read);
        // count is the total number of bytes read, 2 + 3 + 4 = 9.
        Assert.Equal(9, count);
        Assert.Equal(new byte[] { 6, 7, 8, 9 }, Plc.Read(handle, 'D', 0, 4, 2));
    }

    [Fact]
    public void ValuesConvertThroughByteAndWordBuffers()
    {
        var bytes = new byte[4];
        var words = new ushort[2];
        // Conversions use big-endian order: -2 as a 16-bit value is 0xFFFE, written as FF then FE.
        Assert.True(_MPI_A_IntToByteBuffer(-2, bytes));
        Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes[..2]);
        Assert.True(_MPI_A_IntFromByteBuffer(out short shortValue, bytes));
        Assert.True(_MPI_A_IntFromWordBuffer(out short fromWord, new ushort[] { 0xFFFE }));
        Assert.Equal((-2, -2), (shortValue, fromWord));

        // -100000 in 32-bit two's complement is 0x100000000 - 100000 = 0xFFFE7960, which splits
        // into the words 0xFFFE and 0x7960.
        Assert.True(_MPI_A_DIntToByteBuffer(-100000, bytes));
        Assert.Equal(new byte[] { 0xFF, 0xFE, 0x79, 0x60 }, bytes);
        Assert.True(_MPI_A_DIntToWordBuffer(-100000, words));
        Assert.Equal(new ushort[] { 0xFFFE, 0x7960 }, words);
        Assert.True(_MPI_A_DIntFromByteBuffer(out int intValue, bytes));
        Assert.True(_MPI_A_DIntFromWordBuffer(out int intFromWords, words));
        Assert.Equal((-100000, -100000), (intValue, intFromWords));

        // -1.5 as an IEEE 754 single has sign 1, exponent 127 (0x7F) and a fraction of one half,
        // giving 0xBFC00000.
        Assert.True(_MPI_A_RealToByteBuffer(-1.5f, bytes));
        Assert.Equal(new byte[] { 0xBF, 0xC0, 0x00, 0x00 }, bytes);
        Assert.True(_MPI_A_RealToWordBuffer(-1.5f, words));
        Assert.Equal(new ushort[] { 0xBFC0, 0x0000 }, words);
        Assert.True(_MPI_A_RealFromByteBuffer(out float real, bytes));
        Assert.True(_MPI_A_RealFromWordBuffer(out float realFromWords, words));
        Assert.Equal((-1.5f, -1.5f), (real, realFromWords));

        // BCD keeps each decimal digit in one nibble: 59 becomes 0x59, and 0x47 reads as 47.
        Assert.True(_MPI6_DecimalToBcd(59, out byte bcd));
        Assert.True(_MPI6_BcdToDecimal(0x47, out byte dec));
        Assert.Equal((0x59, 47), (bcd, dec));
    }

    [Fact]
    public void AccessErrorPaths()
    {
        int handle = Plc.Open("127.0.0.15");
        var buffer = new byte[2];
        // Each call breaks one rule. The unknown area X gives 3. Two bytes from EB127 run past the
        // 128 input bytes GetSystemValues reports and give 4. A word at DB2.DBB63 needs byte 64 of
        // the 64-byte DB2 and gives 4. DB99 does not exist and gives 5. Bit 8 lies outside 0 to 7
        // and gives 3. Unlike the lengths 1, 2 and 4 used in the mixed test, a mixed item of
        // length 3 gives 3.
        _MPI6_ReadByte(handle, (byte)'X', 0, buffer, 1, 0, out ushort unknownLetter);
        _MPI6_ReadByte(handle, (byte)'E', 127, buffer, 2, 0, out ushort pastInputs);
        _MPI6_WriteWord(handle, (byte)'D', 63, new ushort[1], 1, 2, out ushort pastDb);
        _MPI6_ReadByte(handle, (byte)'D', 0, buffer, 1, 99, out ushort absentDb);
        _MPI6_WriteBit_2(handle, (byte)'M', 0, 8, 1, 0, out ushort bit8);
        _MPI6_MixRead_2(handle, new uint[] { 'M' }, new uint[] { 0 }, new uint[] { 0 }, new uint[] { 3 }, new uint[1], 1, out ushort length3);
        Assert.Equal(new ushort[] { 3, 4, 4, 5, 3, 3 }, new[] { unknownLetter, pastInputs, pastDb, absentDb, bit8, length3 });

        // 100 needs three digits and 0x1A has a nibble above 9, so both conversions fail.
        Assert.False(_MPI6_DecimalToBcd(100, out _));
        Assert.False(_MPI6_BcdToDecimal(0x1A, out _));
    }
}
