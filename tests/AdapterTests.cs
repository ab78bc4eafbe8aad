// Connecting through an MPI adapter, the nodes on the bus, and routing to another subnet.
public class AdapterTests
{
    [Fact]
    public void EachAdapterOpenReachesTheCpuAtAddress2()
    {
        // Each of the five adapter opens writes its handle into one slot of this array, so slot i
        // pairs with buses[i] in the loop below.
        var handles = new int[5];
        bool[] opened =
        {
            _MPI6_OpenRS232(out handles[0], 5, 19200, 0, 31, out _, out _),
            _MPI6_OpenNetLink(out handles[1], "127.0.0.40", 0, 31, out _),
            _MPI6_Open_NetLinkPro_TCP_AutoBaud(out handles[2], "127.0.0.41", 0, 31, out _),
            _MPI6_Open_NetLinkPro_TCP_SelectBaud(out handles[3], "127.0.0.42", 0, 126, false, VorgabeBaudrate.MPIA_BAUD_187_5, out _),
            _MPI6_Open_SimaticNet(out handles[4], out _),
        };
        Assert.All(opened, Assert.True);

        string[] buses = { "COM5", "127.0.0.40", "127.0.0.41", "127.0.0.42", "SimaticNet" };
        for (int i = 0; i < handles.Length; i++)
        {
            // A freshly opened adapter handle is not yet connected to any station, so a read fails
            // with 2; no node answers at address 3, so connecting there fails with 9 and leaves
            // the handle unconnected.
            Assert.False(_MPI6_ReadByte(handles[i], (byte)'M', 0, new byte[1], 1, 0, out ushort notConnected));
            Assert.False(_MPI6_ConnectToPLC(handles[i], 3, out ushort noNode));
            Assert.Equal((2, 9), (notConnected, noNode));

            Assert.True(_MPI6_ConnectToPLC(handles[i], 2, out _));
            // Each handle writes its own value i + 1 to MB0 (the third adapter, i = 2, writes 3),
            // so the read-back shows that this handle reached the CPU and not one opened earlier.
            Assert.True(_MPI6_WriteByte(handles[i], (byte)'M', 0, new byte[] { (byte)(i + 1) }, 1, 0, out _));
            Assert.Equal(i + 1, Plc.Read(handles[i], 'M', 0, 1)[0]);
            // The station name joins the bus name and the node address; the serial open on port 5
            // gives COM5:2.
            Assert.Equal(buses[i] + ":2", Plc.Station(handles[i]));
        }
    }

    [Fact]
    public void AdapterOpenChecksItsParameters()
    {
        Assert.True(_MPI6_OpenRS232(out _, 6, 19200, 0, 31, out bool firstUsed, out _));
        Assert.True(_MPI6_OpenRS232(out _, 6, 19200, 1, 31, out bool secondUsed, out _));
        // Both opens of COM6 succeed; only the second, made while the port is already open, sets
        // the first out flag.
        Assert.Equal((false, true), (firstUsed, secondUsed));

        // Each call breaks one rule and gets error 3: a baud value outside the enumeration, port
        // 0, highest address 127 (126 is accepted above), and local address 32 above highest
        // address 31.
        Assert.False(_MPI6_Open_NetLinkPro_TCP_SelectBaud(out _, "127.0.0.43", 0, 31, true, (VorgabeBaudrate)10, out ushort baudError));
        Assert.False(_MPI6_OpenRS232(out _, 0, 19200, 0, 31, out _, out ushort comError));
        Assert.False(_MPI6_OpenNetLink(out _, "127.0.0.44", 0, 127, out ushort highestError));
        Assert.False(_MPI6_Open_NetLinkPro_TCP_AutoBaud(out _, "127.0.0.45", 32, 31, out ushort pgError));
        Assert.Equal(new ushort[] { 3, 3, 3, 3 }, new[] { baudError, comError, highestError, pgError });
    }

    [Fact]
    public void AccessibleNodesAreThePgAndTheCpu()
    {
        // Local address 1 makes the adapter itself a node, so the list holds 1 and the CPU at 2;
        // over a direct TCP handle only the CPU appears.
        Assert.True(_MPI6_OpenNetLink(out int bus, "127.0.0.46", 1, 31, out _));
        var addresses = new int[8];
        Assert.True(_MPI6_GetAccessibleNodes(bus, addresses, out int count, out _));
        Assert.Equal(new[] { 1, 2 }, addresses[..count]);

        Assert.True(_MPI6_GetAccessibleNodes(Plc.Open("127.0.0.47"), addresses, out count, out _));
        Assert.Equal(new[] { 2 }, addresses[..count]);
    }

    [Fact]
    public void RoutingReachesAnEthernetOrMpiTarget()
    {
        Assert.True(_MPI6_OpenNetLink(out int bus, "127.0.0.48", 0, 31, out _));
        // Without routing data set first, the routed connect fails with 3.
        Assert.False(_MPI6_ConnectToPLCRouting(bus, 2, out ushort noRoutingData));
        Assert.Equal(3, noRoutingData);

        Assert.True(_MPI6_SetRoutingData(bus, 2, 0, 0, "127.0.0.49", 0x0011, 0x0022, 0, out _));
        Assert.True(_MPI6_ConnectToPLCRouting(bus, 2, out _));
        Assert.True(_MPI6_WriteByte(bus, (byte)'D', 1, new byte[] { 0x42 }, 1, 1, out _));
        Assert.Equal(0x42, Plc.Read(Plc.Open("127.0.0.49"), 'D', 1, 1, 1)[0]);

        int tcp = Plc.Open("127.0.0.48");
        Assert.True(_MPI6_SetRoutingData(tcp, 2, 0, 2, "", 0x0011, 0x0022, 1, out _));
        Assert.True(_MPI6_ConnectToPLCRouting(tcp, 2, out _));
        // The two subnet arguments appear in the station name in decimal, 0x0011 as 17 and 0x0022
        // as 34, followed by the target node.
        Assert.Equal("17-34:2", Plc.Station(tcp));
        // Changing only the fourth argument from 2 to 3 makes the routed connect fail with 9, the
        // code for a node that does not answer.
        Assert.True(_MPI6_SetRoutingData(tcp, 2, 0, 3, "", 0x0011, 0x0022, 1, out _));
        Assert.False(_MPI6_ConnectToPLCRouting(tcp, 2, out ushort noNode));
        Assert.Equal(9, noNode);
    }
}
