/*
 * Exercises Form1 through Probe helpers that reach its private members by name, covering startup
 * layout and logging, a save-then-load round trip and the refusal of bad parameter files. Each
 * test builds its own Form1, so no parameter arrays are shared between tests. Open returns a pair:
 * (0, 0) for a good file, (0, -1) for an out-of-range value, and -1 as the first item for a
 * missing element or a non-integer number.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using static MG80ParameterTransferTool.Tests.Probe;

namespace MG80ParameterTransferTool.Tests
{
    public class FormTests
    {
        const string INI = "MG80-EI_PN_EC_ParameterTransferTool.ini";

        [Fact]
        public void Start_OpensWindowWithLogFile_IniShowsVerify()
        {
            using (Form1 f = new Form1())
            {
                f.Show();
                // Without the INI file the window is 650 wide and the verify button stays hidden;
                // the designer places that button at x = 780, past this width.
                Assert.Equal(650, f.Width);
                Assert.False(Ctl<Button>(f, "btnVerifyParam").Visible);
                // Parameter operations start disabled, and only the Connect button is offered.
                Assert.False(Ctl<GroupBox>(f, "grpBoxOpe").Enabled);
                Assert.True(Ctl<Button>(f, "btnConnect").Visible);
                string strLog = (string)Get(f, "LogFileName");
                Assert.True(File.Exists(strLog));

                // The checkbox's handler is wired and drives the MAC write flag.
                Ctl<CheckBox>(f, "chkSetMacAdr").Checked = true;
                Assert.True((bool)GetIn(f, "g_stCmdCntrl", "bWriteMACFlg"));

                // Every message goes to the list box and to the log file.
                Call(f, "Addlog", "start test\r\n");
                Assert.Contains("start test", Log(f));
                Assert.Contains("start test", File.ReadAllText(strLog));
                // An entry without its own line break still ends its line in the file.
                Call(f, "Addlog", "no break");
                Call(f, "Addlog", "next");
                Assert.Contains(File.ReadAllLines(strLog), l => l.EndsWith(" no break"));

                // An empty INI file next to the application is enough to switch a new Form1 to the
                // 950-wide layout with Verify shown. It is deleted in finally so later forms get
                // the default layout.
                string strIni = (string)Get(f, "AppPath") + INI;
                File.WriteAllText(strIni, "");
                try
                {
                    using (Form1 f2 = new Form1())
                    {
                        f2.Show();
                        Assert.Equal(950, f2.Width);
                        Assert.True(Ctl<Button>(f2, "btnVerifyParam").Visible);
                        Close(f2);
                    }
                }
                finally
                {
                    File.Delete(strIni);
                }
                Close(f);
            }
        }

        [Fact]
        public void ParamFile_SavedFileLoadsBackWithItsValues()
        {
            using (Form1 f = new Form1())
            {
                // Values are set at interior indices (group [2,1], frame 2, axis 15, IO module 1)
                // so the round trip checks that positions survive, not only the first element.
                SetAt(f, "g_stParamCompVal", "C3", -12345L, 2, 1);
                SetAt(f, "g_stParamAxisAdd", "strMainAxis", "B", 2);
                SetAt(f, "g_stParamAxisAdd", "strSubSign", "-", 2);
                SetAt(f, "g_stParamMPreset", "MOffsetVal", 999999999L, 15);
                SetAt(f, "g_stParamIN_IOM", "B4", "E", 1);
                SetIn(f, "g_stParamMachineInfo", "SER", "87654321");

                // Save writes the g_stParam set and Open fills the g_stWorks set, so every assert
                // below reads the Works arrays.
                Assert.Equal(Tuple.Create(0, 0), Open(f, Save(f)));
                Assert.Equal(-12345L, GetAt(f, "g_stWorksCompVal", "C3", 2, 1));
                Assert.Equal("B", GetAt(f, "g_stWorksAxisAdd", "strMainAxis", 2));
                Assert.Equal("-", GetAt(f, "g_stWorksAxisAdd", "strSubSign", 2));
                // A frame without a second link keeps its one-space sign through the file.
                Assert.Equal(" ", GetAt(f, "g_stWorksAxisAdd", "strSubSign", 3));
                Assert.Equal(999999999L, GetAt(f, "g_stWorksMPreset", "MOffsetVal", 15));
                Assert.Equal("E", GetAt(f, "g_stWorksIN_IOM", "B4", 1));
                Assert.Equal("87654321", GetIn(f, "g_stWorksMachineInfo", "SER"));
            }
        }

        [Theory]
        [InlineData("Axis1", "InputResolution", "7")]
        [InlineData("Axis2", "MasterPresetVal", "1000000000")]
        [InlineData("FrameA", "DanMode", "3")]
        [InlineData("FrameB", "KumiNo", "9")]
        [InlineData("IO1", "InputBit0Func", "F")]
        [InlineData("IO2", "OutputBit7Func", "8")]
        [InlineData("DeviceInformation", "MACaddress", "00-1G-22-33-44-55")]
        public void ParamFile_ValueOutOfRangeIsRefused(string strElem, string strSub, string strValue)
        {
            using (Form1 f = new Form1())
            {
                string strPath = Save(f);
                XDocument xml = XDocument.Load(strPath);
                xml.Root.Element(strElem).Element(strSub).Value = strValue;
                xml.Save(strPath);

                Assert.Equal(Tuple.Create(0, -1), Open(f, strPath));
            }
        }

        [Fact]
        public void ParamFile_MissingElementOrNumberIsRefused()
        {
            using (Form1 f = new Form1())
            {
                string strPath = Save(f);
                XDocument xml = XDocument.Load(strPath);
                xml.Root.Element("FrameP").Element("Pause").Remove();
                xml.Save(strPath);
                Assert.Equal(-1, Open(f, strPath).Item1);

                xml.Root.Element("FrameP").Add(new XElement("Pause", "0"));
                // After the element is restored, a decimal in a field held as whole 1/10000 counts
                // is refused the same way.
                xml.Root.Element("FrameA").Element("KumiNo8").Element("C4").Value = "1.5";
                xml.Save(strPath);
                Assert.Equal(-1, Open(f, strPath).Item1);
            }
        }
    }
}
