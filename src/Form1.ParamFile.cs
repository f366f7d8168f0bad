/*
 * Moves device parameters between an XML file at ParamFileName and the form's fields, checks them,
 * and builds ASCII command frames in byte buffers. iReadParamFile fills the g_stWorks* fields from
 * the file. iChkParamFile then tests those same fields without changing them, so its result only
 * describes whatever those fields currently hold, such as the values just read. iSaveParamFile
 * writes the separate g_stParam* fields under the same element names. Each MakeSetCmd and
 * MakeGetCmd method copies a fixed prefix or template, with a gauge or slot digit and values
 * patched in, to index 0 of the caller's buffer and returns the byte count.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Xml.Linq;

namespace MG80ParameterTransferTool
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills the g_stWorks* set from the XML file at ParamFileName and returns 0, or -1 on any
        /// failure. A missing element makes .Value throw, and non-numeric text makes
        /// Convert.ToInt64 throw; both end in the catch. Fields assigned before the failure keep
        /// their new values, so after -1 the set can be partly loaded.
        /// </summary>
        private int iReadParamFile()
        {
            int    i;
            int    j;
            String strElem;
            // Frames are named by letter, FrameA to FrameP, while axes are numbered, Axis1 to
            // Axis16, so index 0 maps to "FrameA" and "Axis1". iSaveParamFile has its own copy of
            // this table, and the two must stay in step.
            String[]   chAxis = new string[16] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };

            try
            {
                string str;
                // XDocument.Load throws when the file at ParamFileName is missing or is not
                // well-formed XML, and no g_stWorks* field has been touched at that point.
                XDocument loadedData = XDocument.Load(ParamFileName);

                // The root element's name is never checked; only the child element names are
                // looked up.
                var xmlChild = loadedData.Root;

                // The three network values are stored as raw text. Their dotted form and the range
                // of each part are tested only by iChkParamFile.
                g_stWorksNetWork.strIpadr   = xmlChild.Element("Network").Element("IPaddress").Value;
                g_stWorksNetWork.strSubnet  = xmlChild.Element("Network").Element("SubnetMask").Value;
                g_stWorksNetWork.strGateway = xmlChild.Element("Network").Element("DefaultGateway").Value;

                // Axis elements are looked up as Axis1 up to Axis DEF_AXIS_MAX, so index 0 reads
                // Axis1. Element() returns the first child with a matching name, so XML order does
                // not matter and a duplicated element is read only once.
                for (i = 0; i < DEF_AXIS_MAX; i++)
                {
                    strElem = "Axis" + (i + 1).ToString();

                    g_stWorksInpuresol[i].strPol    = xmlChild.Element(strElem).Element("Polarity").Value;
                    g_stWorksInpuresol[i].strResol  = xmlChild.Element(strElem).Element("InputResolution").Value;
                    g_stWorksInpuresol[i].strUseOrg = xmlChild.Element(strElem).Element("UseOrigin").Value;
                    str = xmlChild.Element(strElem).Element("MasterPresetVal").Value;
                    // Convert.ToInt64 throws on empty text, on text such as "12.5" and on values
                    // outside the long range. A blank MasterPresetVal therefore stops the load
                    // here instead of storing 0.
                    g_stWorksMPreset[i].MPresetVal = Convert.ToInt64(str);
                    str = xmlChild.Element(strElem).Element("MasterOffsetVal").Value;
                    g_stWorksMPreset[i].MOffsetVal = Convert.ToInt64(str);
                }

                for (i = 0; i < DEF_FRAME_MAX; i++)
                {
                    // chAxis has 16 entries, so DEF_FRAME_MAX must not exceed 16. A larger value
                    // throws IndexOutOfRangeException here, and the method returns -1.
                    strElem = "Frame" + chAxis[i];

                    // These string fields are stored without checks. For example, MainAxis "G"
                    // loads without error and is rejected only later by iChkParamFile.
                    g_stWorksOutDat[i].strOutDat  = xmlChild.Element(strElem).Element("OutData").Value;
                    g_stWorksAxisAdd[i].strMainSign = xmlChild.Element(strElem).Element("MainSign").Value;
                    g_stWorksAxisAdd[i].strMainAxis = xmlChild.Element(strElem).Element("MainAxis").Value;

                    str = xmlChild.Element(strElem).Element("SubSign").Value;
                    // Any SubSign other than "+" or "-", including empty text, is stored as a
                    // single space, which is the third value iChkParamFile accepts. The SubSign
                    // element itself must still exist, or .Value throws.
                    if((str == "+") || (str == "-"))
                    {
                        g_stWorksAxisAdd[i].strSubSign = str;
                    }
                    else
                    {
                        g_stWorksAxisAdd[i].strSubSign = " ";
                    }
                    g_stWorksAxisAdd[i].strSubAxis = xmlChild.Element(strElem).Element("SubAxis").Value;
                    // KumiNo and DanMode are kept as text. Their numeric ranges are tested in
                    // iChkParamFile.
                    g_stWorksCompMde[i].strKumi    = xmlChild.Element(strElem).Element("KumiNo").Value;
                    g_stWorksCompMde[i].strDan     = xmlChild.Element(strElem).Element("DanMode").Value;

                    // Each frame has eight compensation groups, KumiNo1 to KumiNo8, each holding
                    // C1 to C4. The plain KumiNo value read above is checked to lie in 1 to 8.
                    for (j = 0; j < DEF_COMP_KUMI_MAX; j++)
                    {
                        string strSubElem;
                        strSubElem = "KumiNo" + (j + 1).ToString();

                        // Each value sits two levels down, as FrameA/KumiNo1/C1, so a missing
                        // KumiNoN group throws on its C1 lookup. g_stWorksCompVal is indexed as
                        // [frame, group].
                        str = xmlChild.Element(strElem).Element(strSubElem).Element("C1").Value;
                        g_stWorksCompVal[i, j].C1   = Convert.ToInt64(str);
                        str = xmlChild.Element(strElem).Element(strSubElem).Element("C2").Value;
                        g_stWorksCompVal[i, j].C2 = Convert.ToInt64(str);
                        str = xmlChild.Element(strElem).Element(strSubElem).Element("C3").Value;
                        g_stWorksCompVal[i, j].C3 = Convert.ToInt64(str);
                        str = xmlChild.Element(strElem).Element(strSubElem).Element("C4").Value;
                        g_stWorksCompVal[i, j].C4 = Convert.ToInt64(str);
                    }
                    // PresetVal and OffsetVal are found by name, so their place after the groups
                    // in the XML is not required.
                    str = xmlChild.Element(strElem).Element("PresetVal").Value;
                    g_stWorksPreset[i].PresetVal = Convert.ToInt64(str);
                    str = xmlChild.Element(strElem).Element("OffsetVal").Value;
                    g_stWorksPreset[i].OffsetVal = Convert.ToInt64(str);
                    g_stWorksPause[i].PAUSE = xmlChild.Element(strElem).Element("Pause").Value;
                }

                // IO groups are named IO1 up to IO DEF_IOM_MAX. The input and output bit functions
                // of group i go into two parallel arrays at the same index i.
                for (i = 0; i < DEF_IOM_MAX; i++)
                {
                    strElem = "IO" + (i + 1).ToString();

                    // Bit functions stay as text because iChkParamFile accepts either a hex digit
                    // or the marker "X", and a number alone could not hold the marker.
                    g_stWorksIN_IOM[i].B0 = xmlChild.Element(strElem).Element("InputBit0Func").Value;
                    g_stWorksIN_IOM[i].B1 = xmlChild.Element(strElem).Element("InputBit1Func").Value;
                    g_stWorksIN_IOM[i].B2 = xmlChild.Element(strElem).Element("InputBit2Func").Value;
                    g_stWorksIN_IOM[i].B3 = xmlChild.Element(strElem).Element("InputBit3Func").Value;
                    g_stWorksIN_IOM[i].B4 = xmlChild.Element(strElem).Element("InputBit4Func").Value;
                    g_stWorksIN_IOM[i].B5 = xmlChild.Element(strElem).Element("InputBit5Func").Value;
                    g_stWorksIN_IOM[i].B6 = xmlChild.Element(strElem).Element("InputBit6Func").Value;
                    g_stWorksIN_IOM[i].B7 = xmlChild.Element(strElem).Element("InputBit7Func").Value;

                    g_stWorksOUTIOM[i].B0 = xmlChild.Element(strElem).Element("OutputBit0Func").Value;
                    g_stWorksOUTIOM[i].B1 = xmlChild.Element(strElem).Element("OutputBit1Func").Value;
                    g_stWorksOUTIOM[i].B2 = xmlChild.Element(strElem).Element("OutputBit2Func").Value;
                    g_stWorksOUTIOM[i].B3 = xmlChild.Element(strElem).Element("OutputBit3Func").Value;
                    g_stWorksOUTIOM[i].B4 = xmlChild.Element(strElem).Element("OutputBit4Func").Value;
                    g_stWorksOUTIOM[i].B5 = xmlChild.Element(strElem).Element("OutputBit5Func").Value;
                    g_stWorksOUTIOM[i].B6 = xmlChild.Element(strElem).Element("OutputBit6Func").Value;
                    g_stWorksOUTIOM[i].B7 = xmlChild.Element(strElem).Element("OutputBit7Func").Value;
                }

                // Other and DeviceInformation are read last. If either one fails, the network,
                // axis, frame and IO fields have already been overwritten with values from the
                // file.
                strElem = "Other";

                g_stWorksOther.UNT = xmlChild.Element(strElem).Element("Unit").Value;

                strElem = "DeviceInformation";

                // The MAC text is stored exactly as written. iChkParamFile tests its '-' separated
                // form.
                g_stWorksMachineInfo.MAC = xmlChild.Element(strElem).Element("MACaddress").Value;
                g_stWorksMachineInfo.SER = xmlChild.Element(strElem).Element("SerialNumber").Value;

                // 0 is reached only after every element above has been found and every numeric
                // field has parsed.
                return 0;
            }
            catch
            {
                // The exception itself is dropped, so the caller only sees -1.
                return -1;
            }
        }

        /// <summary>
        /// Writes the g_stParam* set to ParamFileName and returns 0, or -1 on any failure. This is
        /// not the g_stWorks* set that iReadParamFile fills. XDocument.Save replaces an existing
        /// file. Element names must match the ones iReadParamFile looks up, or the saved file will
        /// not load back.
        /// </summary>
        private int iSaveParamFile()
        {
            int        i;
            int        j;
            String strElem;
            // If DEF_FRAME_MAX were above 16, chAxis[i] would throw, and the method would return
            // -1 without writing any file.
            String[]   chAxis = new string[16] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };

            try
            {
                // The whole tree is built in memory before Save is called. An exception while
                // building therefore leaves any existing file at ParamFileName unchanged.
                XDocument SaveData = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
                // The root is named "root". iReadParamFile accepts any root name, so this name is
                // not needed to load the file back.
                var root = new XElement("root");
                SaveData.Add(root);

                strElem = "Network";
                var xmlNetwork = new XElement(strElem);
                // Strings go in as text content. A null string produces an empty element, which
                // loads back as "" rather than null, and an empty IPaddress then fails
                // iChkParamFile because "" does not parse as a number.
                xmlNetwork.Add(new XElement("IPaddress",      g_stParamNetWork.strIpadr));
                xmlNetwork.Add(new XElement("SubnetMask",     g_stParamNetWork.strSubnet));
                xmlNetwork.Add(new XElement("DefaultGateway", g_stParamNetWork.strGateway));
                // Sections are appended in the order iReadParamFile reads them: Network, axes,
                // frames, IO groups, Other and DeviceInformation.
                SaveData.Root.Add(xmlNetwork);

                for (i = 0; i < DEF_AXIS_MAX; i++)
                {
                    // Axis names start at Axis1 for index 0, matching the lookup in
                    // iReadParamFile.
                    strElem = "Axis" + (i + 1).ToString();

                    var XMLAxis = new XElement(strElem);
                    XMLAxis.Add(new XElement("Polarity",        g_stParamInpuresol[i].strPol));
                    XMLAxis.Add(new XElement("InputResolution", g_stParamInpuresol[i].strResol));
                    XMLAxis.Add(new XElement("UseOrigin",       g_stParamInpuresol[i].strUseOrg));
                    // Long values are written as plain decimal text, which Convert.ToInt64 parses
                    // on load.
                    XMLAxis.Add(new XElement("MasterPresetVal", g_stParamMPreset[i].MPresetVal));
                    XMLAxis.Add(new XElement("MasterOffsetVal", g_stParamMPreset[i].MOffsetVal));
                    SaveData.Root.Add(XMLAxis);
                }

                for (i = 0; i < DEF_FRAME_MAX; i++)
                {
                    strElem = "Frame" + chAxis[i];

                    var XMLFrame = new XElement(strElem);
                    XMLFrame.Add(new XElement("OutData",      g_stParamOutDat[i].strOutDat));
                    XMLFrame.Add(new XElement("MainSign",     g_stParamAxisAdd[i].strMainSign));
                    XMLFrame.Add(new XElement("MainAxis",     g_stParamAxisAdd[i].strMainAxis));
                    // A one-space SubSign is whitespace-only text, which a default XDocument.Load
                    // can return as empty. The read side turns anything but "+" or "-" back into a
                    // space.
                    XMLFrame.Add(new XElement("SubSign",      g_stParamAxisAdd[i].strSubSign));
                    XMLFrame.Add(new XElement("SubAxis",      g_stParamAxisAdd[i].strSubAxis));
                    XMLFrame.Add(new XElement("KumiNo",       g_stParamCompMde[i].strKumi));
                    XMLFrame.Add(new XElement("DanMode",      g_stParamCompMde[i].strDan));

                    // g_stParamCompVal is read as [frame, group], the same index order that
                    // iReadParamFile uses for g_stWorksCompVal. Each group is written as a nested
                    // KumiNoN element holding C1 to C4.
                    for (j = 0; j < DEF_COMP_KUMI_MAX; j++)
                    {
                        string strSubElem;
                        strSubElem = "KumiNo" + (j + 1).ToString();

                        var xmlKumi = new XElement(strSubElem);
                        xmlKumi.Add(new XElement("C1", g_stParamCompVal[i, j].C1));
                        xmlKumi.Add(new XElement("C2", g_stParamCompVal[i, j].C2));
                        xmlKumi.Add(new XElement("C3", g_stParamCompVal[i, j].C3));
                        xmlKumi.Add(new XElement("C4", g_stParamCompVal[i, j].C4));
                        XMLFrame.Add(xmlKumi);
                    }
                    // PresetVal, OffsetVal and Pause follow the groups inside the same Frame
                    // element. The reader finds each one by name.
                    XMLFrame.Add(new XElement("PresetVal", g_stParamPreset[i].PresetVal));
                    XMLFrame.Add(new XElement("OffsetVal", g_stParamPreset[i].OffsetVal));
                    XMLFrame.Add(new XElement("Pause",     g_stParamPause[i].PAUSE));
                    SaveData.Root.Add(XMLFrame);
                }

                for (i = 0; i < DEF_IOM_MAX; i++)
                {
                    strElem = "IO" + (i + 1).ToString();

                    var xmlIO = new XElement(strElem);
                    // Input bits come first and output bits second, all in one IOn element. Each
                    // bit is written as its stored text, so an "X" marker is saved unchanged.
                    xmlIO.Add(new XElement("InputBit0Func",  g_stParamIN_IOM[i].B0));
                    xmlIO.Add(new XElement("InputBit1Func",  g_stParamIN_IOM[i].B1));
                    xmlIO.Add(new XElement("InputBit2Func",  g_stParamIN_IOM[i].B2));
                    xmlIO.Add(new XElement("InputBit3Func",  g_stParamIN_IOM[i].B3));
                    xmlIO.Add(new XElement("InputBit4Func",  g_stParamIN_IOM[i].B4));
                    xmlIO.Add(new XElement("InputBit5Func",  g_stParamIN_IOM[i].B5));
                    xmlIO.Add(new XElement("InputBit6Func",  g_stParamIN_IOM[i].B6));
                    xmlIO.Add(new XElement("InputBit7Func",  g_stParamIN_IOM[i].B7));
                    xmlIO.Add(new XElement("OutputBit0Func", g_stParamOUTIOM[i].B0));
                    xmlIO.Add(new XElement("OutputBit1Func", g_stParamOUTIOM[i].B1));
                    xmlIO.Add(new XElement("OutputBit2Func", g_stParamOUTIOM[i].B2));
                    xmlIO.Add(new XElement("OutputBit3Func", g_stParamOUTIOM[i].B3));
                    xmlIO.Add(new XElement("OutputBit4Func", g_stParamOUTIOM[i].B4));
                    xmlIO.Add(new XElement("OutputBit5Func", g_stParamOUTIOM[i].B5));
                    xmlIO.Add(new XElement("OutputBit6Func", g_stParamOUTIOM[i].B6));
                    xmlIO.Add(new XElement("OutputBit7Func", g_stParamOUTIOM[i].B7));
                    SaveData.Root.Add(xmlIO);
                }

                strElem = "Other";
                var xmlOther = new XElement(strElem);
                // Unit is saved as the raw UNT text, which iChkParamFile later requires to parse
                // as 0 or 1 after loading.
                xmlOther.Add(new XElement("Unit", g_stParamOther.UNT));
                SaveData.Root.Add(xmlOther);

                strElem = "DeviceInformation";
                var xmlMachineInfo = new XElement(strElem);
                // The MAC address and serial number are written as text, in the same
                // DeviceInformation element that iReadParamFile reads last.
                xmlMachineInfo.Add(new XElement("MACaddress", g_stParamMachineInfo.MAC));
                xmlMachineInfo.Add(new XElement("SerialNumber", g_stParamMachineInfo.SER));
                SaveData.Root.Add(xmlMachineInfo);

                // Save writes UTF-8 with the declaration built above and replaces any file at
                // ParamFileName. Errors such as a missing folder or a read-only file are caught
                // and give -1.
                SaveData.Save(ParamFileName);
 
                return 0;
            }
            catch
            {
                // The exception is dropped, so the caller cannot tell a failure while building the
                // tree from a failure while writing.
                return -1;
            }
        }

        /// <summary>
        /// Checks the g_stWorks* set and returns 0 only when every field passes, otherwise -1 at
        /// the first failure. Any exception, such as a null string reaching Split, also gives -1.
        /// No field is changed.
        /// </summary>
        private int iChkParamFile()
        {
            int        i;
            int        j;
            long       lwVal;

            try
            {
                String[]   straIPadr;
                straIPadr = g_stWorksNetWork.strIpadr.Split(new char[1]{'.'});
                int    ivIPadr = 0;
                for (i = 0; i < straIPadr.Length; i++)
                {
                    ivIPadr = 0;
                    // With the default number style, TryParse allows surrounding whitespace and a
                    // leading sign, so " 10" and "+10" both pass as 10.
                    bool parseSuccess = int.TryParse(straIPadr[i], out ivIPadr);
                    if (parseSuccess == true)
                    {
                        // A part such as "256" parses but fails here. A part such as "abc", or the
                        // empty part in "192..1", fails TryParse and takes the else branch.
                        if ((0 > ivIPadr)
                        ||  (255 < ivIPadr))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }

                String[]   straSubnet;
                straSubnet = g_stWorksNetWork.strSubnet.Split(new char[1]{'.'});
                int    ivSubnet = 0;
                for (i = 0; i < straSubnet.Length; i++)
                {
                    ivSubnet = 0;
                    bool parseSuccess = int.TryParse(straSubnet[i], out ivSubnet);
                    if (parseSuccess == true)
                    {
                        if ((0 > ivSubnet)
                        ||  (255 < ivSubnet))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }

                String[]   straGateway;
                straGateway = g_stWorksNetWork.strGateway.Split(new char[1]{'.'});
                int    ivGateway = 0;
                for (i = 0; i < straGateway.Length; i++)
                {
                    ivGateway = 0;
                    bool parseSuccess = int.TryParse(straGateway[i], out ivGateway);
                    if (parseSuccess == true)
                    {
                        if ((0 > ivGateway)
                        ||  (255 < ivGateway))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }

                // Each axis is tested in order: polarity, resolution, use-origin, master preset
                // and master offset. The first field that fails ends the whole check.
                for (i = 0; i < DEF_AXIS_MAX; i++)
                {
                    // The comparison is ordinal and exact, so " +" with a leading space, or an
                    // empty string, fails.
                    if (("+" != g_stWorksInpuresol[i].strPol)
                    &&  ("-" != g_stWorksInpuresol[i].strPol))
                    {
                        return -1;
                    }

                    int    ivResol = 0;
                    bool parseSuccess = int.TryParse(g_stWorksInpuresol[i].strResol, out ivResol);
                    if (parseSuccess == true)
                    {
                        // The resolution is 1 to 6 here. MakeSetCmdIPR writes a_iResol + 1 as the
                        // digit, so an argument of 0 to 5 produces '1' to '6'.
                        if ((eIPRResol_0_1 > ivResol)
                        ||  (eIPRResol10_0 < ivResol))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }

                    int    ivUseOrg = 0;
                    // UseOrigin is parsed as a decimal integer and must lie between eUseOrg_OFF
                    // and eUseOrg_ON.
                    if (int.TryParse(g_stWorksInpuresol[i].strUseOrg, out ivUseOrg) == true)
                    {
                        if ((eUseOrg_OFF > ivUseOrg)
                        ||  (eUseOrg_ON < ivUseOrg))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }

                    // Preset, offset and compensation values are limited to nine digits either
                    // side of zero, -999999999 to 999999999.
                    lwVal = g_stWorksMPreset[i].MPresetVal;
                    // These long fields were already parsed by Convert.ToInt64 during the load, so
                    // only their range is left to test.
                    if ((DEF_MPRESET_VAL_LO > lwVal)
                    ||  (DEF_MPRESET_VAL_HI < lwVal))
                    {
                        return -1;
                    }

                    // The master offset is bounded by its own DEF_MPRESET_OFF limits rather than
                    // by the preset limits.
                    lwVal = g_stWorksMPreset[i].MOffsetVal;
                    if ((DEF_MPRESET_OFF_LO > lwVal)
                    ||  (DEF_MPRESET_OFF_HI < lwVal))
                    {
                        return -1;
                    }
                }

                // Each frame is tested in order: OutData, MainSign, MainAxis, SubSign, SubAxis,
                // KumiNo, DanMode, the eight compensation groups, PresetVal and Pause.
                for (i = 0; i < DEF_FRAME_MAX; i++)
                {
                    int    ivOutDat = 0;
                    if (int.TryParse(g_stWorksOutDat[i].strOutDat, out ivOutDat) == true)
                    {
                        // OutData is 0 to 3, which MakeSetCmdOPD writes as the single digit '0' to
                        // '3'.
                        if ((eDISP_REAL > ivOutDat)
                        ||  (eDISP_PP < ivOutDat))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }

                    // MainSign, unlike SubSign, has no space option and must be exactly "+" or
                    // "-".
                    if (("+" != g_stWorksAxisAdd[i].strMainSign)
                    &&  ("-" != g_stWorksAxisAdd[i].strMainSign))
                    {
                        return -1;
                    }

                    int    ivMainAxis = 0;
                    // Axis numbers are single hex digits, 0 to F. With HexNumber, "FFFFFFFF"
                    // parses to -1, and the lower bound is what rejects it.
                    if (int.TryParse(g_stWorksAxisAdd[i].strMainAxis, System.Globalization.NumberStyles.HexNumber, null, out ivMainAxis) == true)
                    {
                        if ((eADD_Axis0 > ivMainAxis)
                        ||  (eADD_AxisF < ivMainAxis))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }

                    // A space means the frame has no sub sign.
                    if (("+" != g_stWorksAxisAdd[i].strSubSign)
                    &&  ("-" != g_stWorksAxisAdd[i].strSubSign)
                    &&  (" " != g_stWorksAxisAdd[i].strSubSign))
                    {
                        return -1;
                    }

                    int    ivSubAxis = 0;
                    // SubAxis follows the same hex rule as MainAxis. "A" is 10 and passes, while
                    // "10" is read as hex 16 and fails.
                    if (int.TryParse(g_stWorksAxisAdd[i].strSubAxis, System.Globalization.NumberStyles.HexNumber, null, out ivSubAxis) == true)
                    {
                        if ((eADD_Axis0 > ivSubAxis)
                        ||  (eADD_AxisF < ivSubAxis))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }

                    int    ivKumi = 0;
                    // KumiNo is parsed as decimal, so "8" passes and "9" or "A" fails.
                    if (int.TryParse(g_stWorksCompMde[i].strKumi, out ivKumi) == true)
                    {
                        if ((eCOMP_Kumi1 > ivKumi)
                        ||  (eCOMP_Kumi8 < ivKumi))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }

                    int    ivDan = 0;
                    // Only 0, 2 and 4 are valid; 1 and 3 fail.
                    if (int.TryParse(g_stWorksCompMde[i].strDan, out ivDan) == true)
                    {
                        if ((eCOMP_Mode0 != ivDan)
                        &&  (eCOMP_Mode2 != ivDan)
                        &&  (eCOMP_Mode4 != ivDan))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }

                    // Every C1 to C4 value in all eight groups is tested against the same DEF_COMP
                    // limits. The first value out of range ends the check.
                    for (j = 0; j < DEF_COMP_KUMI_MAX; j++)
                    {
                        lwVal = g_stWorksCompVal[i, j].C1;
                        if ((DEF_COMP_VAL_LO > lwVal)
                        ||  (DEF_COMP_VAL_HI < lwVal))
                        {
                            return -1;
                        }

                        lwVal = g_stWorksCompVal[i, j].C2;
                        if ((DEF_COMP_VAL_LO > lwVal)
                        ||  (DEF_COMP_VAL_HI < lwVal))
                        {
                            return -1;
                        }

                        lwVal = g_stWorksCompVal[i, j].C3;
                        if ((DEF_COMP_VAL_LO > lwVal)
                        ||  (DEF_COMP_VAL_HI < lwVal))
                        {
                            return -1;
                        }

                        lwVal = g_stWorksCompVal[i, j].C4;
                        if ((DEF_COMP_VAL_LO > lwVal)
                        ||  (DEF_COMP_VAL_HI < lwVal))
                        {
                            return -1;
                        }
                    }
                    // PresetVal has its own DEF_PRESET limits.
                    lwVal = g_stWorksPreset[i].PresetVal;
                    if ((DEF_PRESET_VAL_LO > lwVal)
                    ||  (DEF_PRESET_VAL_HI < lwVal))
                    {
                        return -1;
                    }

                    int    iVPause = 0;
                    // Pause is 0 or 1.
                    if (int.TryParse(g_stWorksPause[i].PAUSE, out iVPause) == true)
                    {
                        if ((ePause_OFF > iVPause)
                        ||  (ePause_ON < iVPause))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }

                String[]   strInBit;
                String[]   strOutBit;
                int[]      iInBit;
                int[]      iOutBit;
                Boolean[]  InOk;
                Boolean[]  OutOk;

                // These arrays are reused for IO1 and IO2. Every slot is overwritten on each pass,
                // so no value carries over from the first group.
                strInBit  = new String[8];
                strOutBit = new String[8];
                iInBit    = new int[8];
                iOutBit   = new int[8];
                InOk      = new bool[8];
                OutOk     = new bool[8];

                // Each IO group is handled in two passes per direction. The first pass parses all
                // eight strings into iInBit and InOk, and the second tests them in bit order, so
                // the lowest bad bit decides the return.
                for (i = 0; i < DEF_IOM_MAX; i++)
                {
                    strInBit[0] = g_stWorksIN_IOM[i].B0;
                    strInBit[1] = g_stWorksIN_IOM[i].B1;
                    strInBit[2] = g_stWorksIN_IOM[i].B2;
                    strInBit[3] = g_stWorksIN_IOM[i].B3;
                    strInBit[4] = g_stWorksIN_IOM[i].B4;
                    strInBit[5] = g_stWorksIN_IOM[i].B5;
                    strInBit[6] = g_stWorksIN_IOM[i].B6;
                    strInBit[7] = g_stWorksIN_IOM[i].B7;
                    for (j = 0; j < 8; j++)
                    {
                        // "X" marks an unassigned bit. It is mapped to 99 so the range check below
                        // lets it through.
                        if ("X" == strInBit[j])
                        {
                            iInBit[j] = eIOFuncIN_NO_FUNC;
                            InOk[j] = true;
                        }
                        else
                        {
                            // Hex parsing makes "A" 10 and "e" 14. "X" is matched exactly, so a
                            // lowercase "x" reaches TryParse, fails, and leads to -1 in the next
                            // loop. A null string makes TryParse return false rather than throw.
                            InOk[j] = Int32.TryParse(strInBit[j], System.Globalization.NumberStyles.HexNumber, null, out iInBit[j]);
                        }
                    }

                    for (j = 0; j < 8; j++)
                    {
                        if (InOk[j] == true)
                        {
                            // Input bit functions are hex 0 to E; 15 or more fails unless it is
                            // the 99 marker.
                            if ((eIOFuncIN_KIND_MAX <= iInBit[j])
                            &&  (eIOFuncIN_NO_FUNC != iInBit[j]))
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return -1;
                        }
                    }

                    strOutBit[0] = g_stWorksOUTIOM[i].B0;
                    strOutBit[1] = g_stWorksOUTIOM[i].B1;
                    strOutBit[2] = g_stWorksOUTIOM[i].B2;
                    strOutBit[3] = g_stWorksOUTIOM[i].B3;
                    strOutBit[4] = g_stWorksOUTIOM[i].B4;
                    strOutBit[5] = g_stWorksOUTIOM[i].B5;
                    strOutBit[6] = g_stWorksOUTIOM[i].B6;
                    strOutBit[7] = g_stWorksOUTIOM[i].B7;
                    for (j = 0; j < 8; j++)
                    {
                        // Output bits use the same "X" marker but map it to eIOFuncOUT_NO_FUNC,
                        // which the output range test below excludes in the same way.
                        if ("X" == strOutBit[j])
                        {
                            iOutBit[j] = eIOFuncOUT_NO_FUNC;
                            OutOk[j] = true;
                        }
                        else
                        {
                            OutOk[j] = Int32.TryParse(strOutBit[j], System.Globalization.NumberStyles.HexNumber, null, out iOutBit[j]);
                        }
                    }
                    for (j = 0; j < 8; j++)
                    {
                        if (OutOk[j] == true)
                        {
                            // Output bit functions are hex 0 to 7; 8 or more fails unless it is
                            // the 99 marker.
                            if ((eIOFuncOUT_KIND_MAX <= iOutBit[j])
                            &&  (eIOFuncOUT_NO_FUNC != iOutBit[j]))
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
                int    ivUnt = 0;
                // The unit setting is 0 or 1.
                if (int.TryParse(g_stWorksOther.UNT, out ivUnt) == true)
                {
                    if ((eUnit_MM > ivUnt)
                    ||  (eUnit_INCH < ivUnt))
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }

                String[]   straMAC;
                // MAC parts are separated by '-', and each must be hex 0 to FF.
                // "00-1A-2B-3C-4D-5E" passes.
                straMAC = g_stWorksMachineInfo.MAC.Split(new char[1] { '-' });
                int    ivMAC = 0;
                for (i = 0; i < straMAC.Length; i++)
                {
                    ivMAC = 0;
                    // Like the IP checks, each part is tested on its own. "1A2" parses to 418 and
                    // fails, and "0x1A" fails TryParse because HexNumber does not accept a prefix.
                    bool parseSuccess = int.TryParse(straMAC[i], System.Globalization.NumberStyles.HexNumber, null, out ivMAC);
                    if (parseSuccess == true)
                    {
                        if ((0 > ivMAC)
                        ||  (255 < ivMAC))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
              
                // 0 means that every network, axis, frame, IO, unit and MAC test above passed.
                return 0;
            }
            catch
            {
                // The caller cannot tell an exception from a failed range test, because both give
                // -1.
                return -1;
            }
        }

        private int MakeSetCmdNIP(String a_strIPaddr, ref byte[] byOutBuf)
        {
            int     iOutLen;

            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("NIP=");
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);
            iOutLen = byCmd.Length;

            // Encoding.ASCII writes any non-ASCII character as '?'. A null a_strIPaddr makes
            // GetBytes throw ArgumentNullException, and with no try here the exception reaches the
            // caller.
            byte[] byDat = System.Text.Encoding.ASCII.GetBytes(a_strIPaddr);
            // The address starts right after the prefix, at index iOutLen, which is 4.
            Array.Copy(byDat, 0, byOutBuf, iOutLen, byDat.Length);
            iOutLen += byDat.Length;

            return iOutLen;
        }
        /// <summary>
        /// Always writes the 4 bytes "NIP?" and returns 4.
        /// </summary>
        private int MakeGetCmdNIP(ref byte[] byOutBuf)
        {

            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("NIP?");
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }

        /// <summary>
        /// Same layout as MakeSetCmdNIP with the prefix "NSM=".
        /// </summary>
        private int MakeSetCmdNSM(String a_strSubnetMsk, ref byte[] byOutBuf)
        {
            int     iOutLen;

            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("NSM=");
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);
            iOutLen = byCmd.Length;

            // As in MakeSetCmdNIP, a null mask throws, and byOutBuf must hold the 4-byte prefix
            // plus the mask text.
            byte[] byDat = System.Text.Encoding.ASCII.GetBytes(a_strSubnetMsk);
            Array.Copy(byDat, 0, byOutBuf, iOutLen, byDat.Length);
            iOutLen += byDat.Length;

            return iOutLen;
        }
        /// <summary>
        /// Always writes the 4 bytes "NSM?" and returns 4.
        /// </summary>
        private int MakeGetCmdNSM(ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("NSM?");
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }

        /// <summary>
        /// Same layout as MakeSetCmdNIP with the prefix "NGW=".
        /// </summary>
        private int MakeSetCmdNGW(String a_strGateway, ref byte[] byOutBuf)
        {
            int     iOutLen;

            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("NGW=");
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);
            iOutLen = byCmd.Length;

            byte[] byDat = System.Text.Encoding.ASCII.GetBytes(a_strGateway);
            Array.Copy(byDat, 0, byOutBuf, iOutLen, byDat.Length);
            iOutLen += byDat.Length;

            return iOutLen;
        }
        /// <summary>
        /// Always writes the 4 bytes "NGW?" and returns 4.
        /// </summary>
        private int MakeGetCmdNGW(ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("NGW?");
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }

        /// <summary>
        /// In the template "IPR[C00A]=+1", byte 6 is the second '0', byte 10 is the sign and byte
        /// 11 is the resolution digit. The 'A' at byte 7 stays as it is. For example, a_iGuage 2,
        /// a_iPolarity 1 and a_iResol 3 give "IPR[C02A]=-4", 12 bytes.
        /// </summary>
        private int MakeSetCmdIPR(int a_iGuage, int a_iPolarity, int a_iResol, ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("IPR[C00A]=+1");
            // Gauges 0 to 9 become '0' to '9', and 10 to 15 become 'A' to 'F'. So 11 gives
            // "IPR[C0BA]".
            byCmd[6] = (a_iGuage < 10) ? (byte)(a_iGuage + 0x30) : (byte)(a_iGuage - 10 + 0x41);
            // A polarity of 0 gives '+'; any other value gives '-'.
            byCmd[10] = (a_iPolarity == 0) ? (byte)0x2B : (byte)0x2D;
            byCmd[11] = (byte)(a_iResol + 0x31);
            // byOutBuf must hold at least 12 bytes, or Array.Copy throws.
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }
        /// <summary>
        /// Always 10 bytes, with the gauge digit placed the same way as in MakeSetCmdIPR.
        /// </summary>
        private int MakeGetCmdIPR(int a_iGuage, ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("IPR[C00A]?");
            // For example, gauge 5 gives "IPR[C05A]?".
            byCmd[6] = (a_iGuage < 10) ? (byte)(a_iGuage + 0x30) : (byte)(a_iGuage - 10 + 0x41);
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }

        /// <summary>
        /// In the template "REF[C00A]=0", byte 6 takes the gauge digit and byte 10 the flag.
        /// a_iUseOrg 0 writes '0', and any other value writes '1'. Always 11 bytes.
        /// </summary>
        private int MakeSetCmdREF(int a_iGuage, int a_iUseOrg, ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("REF[C00A]=0");
            // The gauge digit is encoded as in MakeSetCmdIPR, so gauge 10 gives "REF[C0AA]=".
            byCmd[6] = (a_iGuage < 10) ? (byte)(a_iGuage + 0x30) : (byte)(a_iGuage - 10 + 0x41);
            byCmd[10] = (a_iUseOrg == 0) ? (byte)0x30 : (byte)0x31;
            // byOutBuf must hold at least 11 bytes.
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }
        /// <summary>
        /// Writes the 10-byte query "REF[C00A]?" with the gauge digit at byte 6 and returns 10. For
        /// example, gauge 15 gives "REF[C0FA]?".
        /// </summary>
        private int MakeGetCmdREF(int a_iGuage, ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("REF[C00A]?");
            byCmd[6] = (a_iGuage < 10) ? (byte)(a_iGuage + 0x30) : (byte)(a_iGuage - 10 + 0x41);
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }

        /// <summary>
        /// In the template "OPD[C00S]=0", byte 6 takes the slot digit and the 'S' at byte 7 stays.
        /// The mode is written as one digit at byte 10. For example, slot 12 with mode 2 gives
        /// "OPD[C0CS]=2".
        /// </summary>
        private int MakeSetCmdOPD(int a_iSlot, int a_iOutMode, ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("OPD[C00S]=0");
            byCmd[6] = (a_iSlot < 10) ? (byte)(a_iSlot + 0x30) : (byte)(a_iSlot - 10 + 0x41);
            // 0x30 is '0', so the mode is added to it to form one ASCII digit.
            byCmd[10] = (byte)(a_iOutMode + 0x30);
            // byOutBuf must hold at least 11 bytes.
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }
        /// <summary>
        /// Always 10 bytes, with the slot digit encoded as in MakeSetCmdOPD.
        /// </summary>
        private int MakeGetCmdOPD(int a_iSlot, ref byte[] byOutBuf)
        {
            byte[] byCmd = System.Text.Encoding.ASCII.GetBytes("OPD[C00S]?");
            // For example, slot 3 gives "OPD[C03S]?".
            byCmd[6] = (a_iSlot < 10) ? (byte)(a_iSlot + 0x30) : (byte)(a_iSlot - 10 + 0x41);
            Array.Copy(byCmd, 0, byOutBuf, 0, byCmd.Length);

            return byCmd.Length;
        }
    }
}
