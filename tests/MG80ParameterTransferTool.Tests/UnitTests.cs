/*
 * Runs Form1's unit jobs (connect, disconnect, read, write and verify) against an MG80Unit and
 * checks their results through the form's private state, controls and log. xUnit builds a new
 * instance for each test, so each test gets its own unit, started in the constructor and stopped
 * in Dispose. The unit's replies are set with Reply before a run, and afterwards Reply with a
 * query returns what the unit now holds. RunSeq's result tells the outcome: 1 on success, -1 on an
 * ERR reply, -101 on a verify difference and -999 with no unit.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using MG80UnitStub;
using Xunit;
using static MG80ParameterTransferTool.Tests.Probe;

namespace MG80ParameterTransferTool.Tests
{
    /// <summary>
    /// The jobs that talk to the unit, against a fresh stand-in at the address the program names.
    /// They run inside the network namespace of stubs/netns.sh, where that address is on lo.
    /// </summary>
    public class UnitTests : IDisposable
    {
        readonly MG80Unit unit;

        public UnitTests()
        {
            // The address is read from Form1's private static field by reflection, so the unit
            // listens exactly where the form will dial.
            FieldInfo fi = typeof(Form1).GetField("TCP_CMD_IP_ADR", BindingFlags.Static | BindingFlags.NonPublic);
            unit = new MG80Unit(IPAddress.Parse((string)fi.GetValue(null)));
            unit.Start();
        }

        public void Dispose()
        {
            unit.Stop();
        }

        static bool Connected(Form1 f) => (bool)Get(f, "bConnectFlg");

        /// <summary>
        /// Invokes the click handler directly after showing the form, then pumps for up to 5000 ms
        /// until the connect flag is set; it does not assert, so the failure tests use it too.
        /// </summary>
        static void Connect(Form1 f)
        {
            f.Show();
            Call(f, "btnConnect_Click", null, EventArgs.Empty);
            Pump(() => Connected(f), 5000);
        }

        [Fact]
        public void Connect_UnitReplyConnects()
        {
            using (Form1 f = new Form1())
            {
                Connect(f);
                Assert.True(Connected(f));
                Assert.True(Ctl<GroupBox>(f, "grpBoxOpe").Enabled);
                Assert.True(Ctl<Button>(f, "btnDisConnect").Visible);
                Assert.Contains("Connect!", Log(f));
                Close(f);
            }
        }

        [Fact]
        public void Connect_NoReplyTimesOut()
        {
            // With the unit stopped, the connect request gets no reply.
            unit.Stop();
            using (Form1 f = new Form1())
            {
                Connect(f);
                // Waits for the timeout message, which the form logs only after its own wait has
                // run out.
                Pump(() => Log(f).Contains("UDP Cmd TimeOut"), 5000);
                Assert.False(Connected(f));
                Assert.Contains("UDP Cmd TimeOut", Log(f));
                Assert.True(Ctl<Button>(f, "btnConnect").Enabled);
                Assert.Null(Get(f, "udpClient"));
                Close(f);
            }
        }

        [Fact]
        public void Connect_LocalPortTaken_ConnectStaysAvailable()
        {
            using (Socket sckTaken = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            using (Form1 f = new Form1())
            {
                // Mono lets sockets share a port unless one of them refuses it.
                sckTaken.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                // Holding local UDP port 22000 before connecting makes the form's own bind fail,
                // so the connect button must stay enabled.
                sckTaken.Bind(new IPEndPoint(IPAddress.Any, 22000));
                Connect(f);
                Assert.False(Connected(f));
                Assert.True(Ctl<Button>(f, "btnConnect").Enabled);
                Close(f);
            }
        }

        [Fact]
        public void Disconnect_ClosesSocketsAndOperations()
        {
            using (Form1 f = new Form1())
            {
                // A read runs first and returns 1 before the connect and disconnect.
                Assert.Equal(1, RunSeq(f, 0));
                Connect(f);
                Call(f, "btnDisConnect_Click", null, EventArgs.Empty);
                Assert.Null(Get(f, "objSck"));
                Assert.Null(Get(f, "udpClient"));
                Assert.False(Ctl<GroupBox>(f, "grpBoxOpe").Enabled);
                Assert.True(Ctl<Button>(f, "btnConnect").Visible);
                Assert.Contains("Disconnect!", Log(f));
                Close(f);
            }
        }

        [Fact]
        public void Read_UnitValuesReachSavedFile()
        {
            // Primes the unit's replies. Each value must land in the saved XML in its own form:
            // -12.3456 drops its decimal point to become "-123456", and "+[C0BA]-[C03A]" splits
            // into MainAxis "B", SubSign "-" and SubAxis "3".
            unit.Reply("MCV[C03A]=-12.3456");
            unit.Reply("ADD[C02S]=+[C0BA]-[C03A]");
            unit.Reply("IOF[T1I6]=D");
            unit.Reply("SER=87654321");
            using (Form1 f = new Form1())
            {
                Assert.Equal(1, RunSeq(f, 0));
                Assert.Contains("[Send]MCV[C03A]?", Log(f));
                Assert.Contains("[Recv]MCV[C03A]=-12.3456", Log(f));

                XElement xml = XDocument.Load(Save(f)).Root;
                Assert.Equal("-123456", xml.Element("Axis4").Element("MasterPresetVal").Value);
                Assert.Equal("B", xml.Element("FrameC").Element("MainAxis").Value);
                Assert.Equal("-", xml.Element("FrameC").Element("SubSign").Value);
                Assert.Equal("3", xml.Element("FrameC").Element("SubAxis").Value);
                Assert.Equal("D", xml.Element("IO2").Element("InputBit6Func").Value);
                Assert.Equal("87654321", xml.Element("DeviceInformation").Element("SerialNumber").Value);
                // Never sent by the unit: the defaults.
                Assert.Equal("0", xml.Element("FrameP").Element("Pause").Value);
            }
        }

        [Fact]
        public void Write_FileValuesReachUnit_MacOnlyWhenTicked()
        {
            using (Form1 f = new Form1())
            {
                string strPath = Save(f);
                XDocument xml = XDocument.Load(strPath);
                // Each edited value maps to a unit command: FrameB to C01S, FrameD to C03S, FrameE
                // to C04S, and Axis2 to C01A. The stored "-5000" is written with four decimals as
                // "-0.5000".
                xml.Root.Element("FrameB").Element("KumiNo3").Element("C2").Value = "-5000";
                xml.Root.Element("Axis2").Element("InputResolution").Value = "4";
                xml.Root.Element("FrameD").Element("MainSign").Value = "-";
                xml.Root.Element("FrameD").Element("MainAxis").Value = "A";
                xml.Root.Element("FrameD").Element("SubSign").Value = "+";
                xml.Root.Element("FrameD").Element("SubAxis").Value = "F";
                xml.Root.Element("FrameE").Element("KumiNo").Value = "8";
                xml.Root.Element("IO2").Element("OutputBit5Func").Value = "3";
                xml.Root.Element("DeviceInformation").Element("MACaddress").Value = "00-11-22-33-44-55";
                xml.Save(strPath);
                // Open must return (0, 0) for the edited file before a write is worth running.
                Assert.Equal(Tuple.Create(0, 0), Open(f, strPath));

                Assert.Equal(1, RunSeq(f, 1));
                Assert.Equal("CMV[C01S]3,2=-0.5000", unit.Reply("CMV[C01S]3,2?"));
                Assert.Equal("IPR[C01A]=+4", unit.Reply("IPR[C01A]?"));
                Assert.Equal("ADD[C03S]=-A+F", unit.Reply("ADD[C03S]?"));
                Assert.Equal("CMS[C04S]=8", unit.Reply("CMS[C04S]?"));
                Assert.Equal("IOF[T1O5]=3", unit.Reply("IOF[T1O5]?"));
                // With chkSetMacAdr unticked, the write leaves the unit's own MAC in place even
                // though the file holds another.
                Assert.Equal("MAC=00-03-44-89-02-AE", unit.Reply("MAC?"));
                Assert.Contains("[Send]SAV", Log(f));
                Assert.Contains("[Send]INI=0", Log(f));

                // Once chkSetMacAdr is ticked, the second write sends the file's MAC.
                Ctl<CheckBox>(f, "chkSetMacAdr").Checked = true;
                Assert.Equal(1, RunSeq(f, 1));
                Assert.Equal("MAC=00-11-22-33-44-55", unit.Reply("MAC?"));
            }
        }

        [Fact]
        public void Verify_MatchPasses_DifferenceFails()
        {
            using (Form1 f = new Form1())
            {
                Assert.Equal(1, RunSeq(f, 0));
                // The file saved right after a read matches the unit, so the first verify returns
                // 1.
                Assert.Equal(Tuple.Create(0, 0), Open(f, Save(f)));
                Assert.Equal(1, RunSeq(f, 2));

                // Changing one preset on the unit makes the next verify fail with -101. The log
                // names the frame together with the unit's value 10000, which is +1.0000 with its
                // decimal point dropped, and the file's value 0.
                unit.Reply("PSS[C01S]=+1.0000");
                Assert.Equal(-101, RunSeq(f, 2));
                Assert.Contains("Verify Error![PresetVal::Val::Frame=B,10000,0]", Log(f));
            }
        }

        [Fact]
        public void UnitErrors_EndTheRun()
        {
            unit.Reply("SER=ERR");
            using (Form1 f = new Form1())
            {
                // An ERR in a reply ends the run at that step.
                Assert.Equal(-1, RunSeq(f, 0));
                Assert.Contains("[Recv]SER=ERR", Log(f));
                // VER? must not be sent, which shows the run stopped at the SER step, before the
                // VER query.
                Assert.DoesNotContain("[Send]VER?", Log(f));
            }

            unit.Stop();
            using (Form1 f = new Form1())
            {
                // No unit to connect to.
                Assert.Equal(-999, RunSeq(f, 0));
                Assert.Null(Get(f, "objSck"));
            }
        }
    }
}
