/*
 * Declares the shared settings of a WinForms form that moves device parameters between the PC and
 * an MG80 by reading, writing and verifying them. Its text constants hold log lines and dialog
 * text. Groups of integer constants act as enumerations, each ending in a _MAX or NON value one
 * past its last valid entry. Numbered command IDs put the operation kind in the hundreds digit.
 * Network and dialog defaults sit beside pairs of parameter structs named Param and Works, and
 * beside the form's control fields.
 */
using System.Windows.Forms;

using System.IO;
using System.Xml.Serialization;
using System.Threading;

namespace MG80ParameterTransferTool
{
    public partial class Form1 : Form
    {


        /// <summary>
        /// Titles for message boxes; the spellings are kept as they stand, since these strings are
        /// shown to the user.
        /// </summary>
        const string LOG_MSG_ERR_TITLE = "Error";
        const string LOG_MSG_FINISH_TITLE = "Finish";
        const string LOG_MSG_CONFRM_TITLE = "Comfirmation";

        /// <summary>
        /// Every log text except the IP-address and MAC-confirmation texts ends in \r\n, so
        /// appended entries each end on their own line.
        /// </summary>
        const string LOG_MSG_DOUBLE_APP_ERR = "No double activation!\r\n";
        const string LOG_MSG_CONNECT = "Connect!\r\n";
        const string LOG_MSG_DISCONNECT = "Disconnect!\r\n";
        const string LOG_MSG_ERR_CONNECT = "Connection error!\r\n";
        /// <summary>
        /// Spans three lines with no trailing \r\n, and carries its own host range as text, so it
        /// must be kept in step with the subnet of TCP_CMD_IP_ADR by hand.
        /// </summary>
        const string LOG_MSG_ERR_MY_IPADR = "Check your PC's IP address!!\r\nPlease Set your PC's IP address\r\n(192.168.100.2 to 192.168.100.254)";
        const string LOG_MSG_UDP_SND_ERR = "UDP Cmd Send error\r\n";
        const string LOG_MSG_UDP_RCV_ERR = "UDP Cmd Recv error\r\n";
        const string LOG_MSG_UDP_CLOSED = "UDP Socket Closed\r\n";
        const string LOG_MSG_UDP_TIMOUT = "UDP Cmd TimeOut\r\n";
        const string LOG_MSG_START_READ = "Start reading!\r\n";
        const string LOG_MSG_SUCCESS_READ = "Success to read parameter(MG80->PC).\r\n";
        const string LOG_MSG_FAILE_READ = "Failure to read parameter(MG80->PC).\r\n";
        const string LOG_MSG_PARAM_SAVE_OK = "Success to save parameter file.\r\n";
        const string LOG_MSG_PARAM_SAVE_NG = "Failure to save parameter file.\r\n";
        const string LOG_MSG_OPEN_PARAMFILE_OK = "Success to open parameter file.\r\n";
        const string LOG_MSG_OPEN_PARAMFILE_NG = "Failure to open parameter file.\r\n";
        const string LOG_MSG_RANGE_OVER_PARAM = "Out of parameter setting range.\r\n";
        /// <summary>
        /// Two-line confirmation text with no trailing \r\n, unlike the log lines around it.
        /// </summary>
        const string LOG_MSG_CONFRM_WRITE_MAC = "The MAC address is also written. Is it OK?\r\nThe copied MG80 cannot be used anymore.";
        const string LOG_MSG_CONFRM_WRITE_PARAM = "Do you want to write parameters?!\r\n";
        const string LOG_MSG_START_WRITE = "Start writing!\r\n";
        const string LOG_MSG_SUCCESS_WRITE = "Success to parameter File(PC->MG80).\r\n";
        const string LOG_MSG_FAILE_WRITE = "Failure to parameter File(PC->MG80).\r\n";
        const string LOG_MSG_START_VERIFY = "Start verify!\r\n";
        const string LOG_MSG_SUCCESS_VERIFY = "Success to verify parameter.\r\n";
        const string LOG_MSG_FAILE_VERIFY = "Failure to verify parameter.\r\n";
        const string LOG_MSG_END_PROC = "End of process\r\n";
        const string LOG_MSG_ERR_PROC = "Unexpected error\r\n";
        const string LOG_MSG_CANCEL = "Canceled\r\n";
        const string LOG_MSG_FINISH_OK = "Success!\r\n";
        const string LOG_MSG_FINISH_NG = "Error!\r\n";


        /// <summary>
        /// CMD_ID_NON and CMD_ID_WAIT stay below 11, so they never collide with a read, write or
        /// verify command ID.
        /// </summary>
        const int CMD_ID_NON = 0;
        const int CMD_ID_WAIT = 1;

        /// <summary>
        /// Read command IDs run contiguously from 11 to 29, one per parameter suffix.
        /// </summary>
        const int CMD_ID_READ_NIP = 11;
        const int CMD_ID_READ_NSM = 12;
        const int CMD_ID_READ_NGW = 13;
        const int CMD_ID_READ_IPR = 14;
        const int CMD_ID_READ_REF = 15;
        const int CMD_ID_READ_OPD = 16;
        const int CMD_ID_READ_ADD = 17;
        const int CMD_ID_READ_CMS = 18;
        const int CMD_ID_READ_CMM = 19;
        const int CMD_ID_READ_CMV = 20;
        const int CMD_ID_READ_IOF = 21;
        const int CMD_ID_READ_PSS = 22;
        const int CMD_ID_READ_MCV = 23;
        const int CMD_ID_READ_MCO = 24;
        const int CMD_ID_READ_UNI = 25;
        const int CMD_ID_READ_MAC = 26;
        const int CMD_ID_READ_SER = 27;
        const int CMD_ID_READ_VER = 28;
        const int CMD_ID_READ_IVE = 29;

        /// <summary>
        /// Write IDs are the read ID plus 100 for NIP through SER, so NIP goes from 11 to 111. The
        /// slots 128 and 129 go to SAV and INI instead of VER and IVE, so there is no write ID for
        /// those two.
        /// </summary>
        const int CMD_ID_WRITE_NIP = 111;
        const int CMD_ID_WRITE_NSM = 112;
        const int CMD_ID_WRITE_NGW = 113;
        const int CMD_ID_WRITE_IPR = 114;
        const int CMD_ID_WRITE_REF = 115;
        const int CMD_ID_WRITE_OPD = 116;
        const int CMD_ID_WRITE_ADD = 117;
        const int CMD_ID_WRITE_CMS = 118;
        const int CMD_ID_WRITE_CMM = 119;
        const int CMD_ID_WRITE_CMV = 120;
        const int CMD_ID_WRITE_IOF = 121;
        const int CMD_ID_WRITE_PSS = 122;
        const int CMD_ID_WRITE_MCV = 123;
        const int CMD_ID_WRITE_MCO = 124;
        const int CMD_ID_WRITE_UNI = 125;
        const int CMD_ID_WRITE_MAC = 126;
        const int CMD_ID_WRITE_SER = 127;
        const int CMD_ID_WRITE_SAV = 128;
        const int CMD_ID_WRITE_INI = 129;

        /// <summary>
        /// Verify IDs are the read ID plus 200 for all 19 read suffixes, so IVE goes from 29 to
        /// 229.
        /// </summary>
        const int CMD_ID_VERIFY_NIP = 211;
        const int CMD_ID_VERIFY_NSM = 212;
        const int CMD_ID_VERIFY_NGW = 213;
        const int CMD_ID_VERIFY_IPR = 214;
        const int CMD_ID_VERIFY_REF = 215;
        const int CMD_ID_VERIFY_OPD = 216;
        const int CMD_ID_VERIFY_ADD = 217;
        const int CMD_ID_VERIFY_CMS = 218;
        const int CMD_ID_VERIFY_CMM = 219;
        const int CMD_ID_VERIFY_CMV = 220;
        const int CMD_ID_VERIFY_IOF = 221;
        const int CMD_ID_VERIFY_PSS = 222;
        const int CMD_ID_VERIFY_MCV = 223;
        const int CMD_ID_VERIFY_MCO = 224;
        const int CMD_ID_VERIFY_UNI = 225;
        const int CMD_ID_VERIFY_MAC = 226;
        const int CMD_ID_VERIFY_SER = 227;
        const int CMD_ID_VERIFY_VER = 228;
        const int CMD_ID_VERIFY_IVE = 229;

        /// <summary>
        /// Each kind equals its command ID divided by 100 in integer arithmetic: 11/100 = 0 is
        /// read, 111/100 = 1 is write and 211/100 = 2 is verify.
        /// </summary>
        const int CMD_SEQ_KIND_READ = (0);
        const int CMD_SEQ_KIND_WRITE = (1);
        const int CMD_SEQ_KIND_VERIFY = (2);

        /// <summary>
        /// Axis numbers are zero-based, 0 to 15. AXIS_NO_NON is 16, the same as DEF_AXIS_MAX, so it
        /// is one past the last valid index.
        /// </summary>
        const int AXIS_NO_01 = (0);
        const int AXIS_NO_02 = (1);
        const int AXIS_NO_03 = (2);
        const int AXIS_NO_04 = (3);
        const int AXIS_NO_05 = (4);
        const int AXIS_NO_06 = (5);
        const int AXIS_NO_07 = (6);
        const int AXIS_NO_08 = (7);
        const int AXIS_NO_09 = (8);
        const int AXIS_NO_10 = (9);
        const int AXIS_NO_11 = (10);
        const int AXIS_NO_12 = (11);
        const int AXIS_NO_13 = (12);
        const int AXIS_NO_14 = (13);
        const int AXIS_NO_15 = (14);
        const int AXIS_NO_16 = (15);
        const int AXIS_NO_NON = (16);

        /// <summary>
        /// Frames A to P map to 0 to 15 in the same way, and FRM_NO_NON (16) equals DEF_FRAME_MAX.
        /// </summary>
        const int FRM_NO_A = (0);
        const int FRM_NO_B = (1);
        const int FRM_NO_C = (2);
        const int FRM_NO_D = (3);
        const int FRM_NO_E = (4);
        const int FRM_NO_F = (5);
        const int FRM_NO_G = (6);
        const int FRM_NO_H = (7);
        const int FRM_NO_I = (8);
        const int FRM_NO_J = (9);
        const int FRM_NO_K = (10);
        const int FRM_NO_L = (11);
        const int FRM_NO_M = (12);
        const int FRM_NO_N = (13);
        const int FRM_NO_O = (14);
        const int FRM_NO_P = (15);
        const int FRM_NO_NON = (16);

        /// <summary>
        /// Two I/O numbers match DEF_IOM_MAX (2). The IO_P__IN and IO_P_OUT constants below use the
        /// same 0 and 1 values for direction.
        /// </summary>
        const int IO_NO_01 = (0);
        const int IO_NO_02 = (1);

        const int IO_P__IN = (0);
        const int IO_P_OUT = (1);




        /// <summary>
        /// Among these result codes only DEF_E_ID_OK is positive, so a sign test separates success
        /// from every listed error.
        /// </summary>
        const int DEF_E_ID_OK = (1);				/* 正常				*/
        const int DEF_E_ID_RESERR = (-1);			/* 応答受信エラー	*/
        const int DEF_E_ID_RESLENERR = (-11);		/* 応答受信長エラー	*/
        const int DEF_E_ID_PARAMERR = (-21);		/* 応答データエラー	*/
        const int DEF_E_ID_VERIFYERR = (-101);		/* ベリファイエラー	*/
        const int DEF_E_ID_TCP_CONERR = (-301);		/* TCP接続エラー	*/
        const int DEF_E_ID_IRREG = (-999);			/* その他エラー		*/

        /// <summary>
        /// Like the sets that follow, each ends with a _MAX one past its last value, usable as an
        /// exclusive upper bound.
        /// </summary>
        const int eIPR_Sign_P = (0);
        const int eIPR_Sign_M = (1);
        const int eIPR_Sign_MAX = (2);


        /// <summary>
        /// Resolution codes start at 1, not 0, so the valid codes are 1 to 6 and eIPRResol_MAX (7)
        /// is one past the last.
        /// </summary>
        const int eIPRResol_0_1 = (1);
        const int eIPRResol_0_5 = (2);
        const int eIPRResol_1_0 = (3);
        const int eIPRResol_2_0 = (4);
        const int eIPRResol_5_0 = (5);
        const int eIPRResol10_0 = (6);
        const int eIPRResol_MAX = (7);


        const int eUseOrg_OFF = (0);
        const int eUseOrg_ON = (1);
        const int eUseOrg_MAX = (2);

        const int eDISP_REAL = (0);
        const int eDISP_MAX = (1);
        const int eDISP_MIN = (2);
        const int eDISP_PP = (3);
        const int eDISPKind_MAX = (4);

        /// <summary>
        /// The sign has a third state, eADD_Sign_NON (2), in addition to plus and minus, so
        /// eADD_Sign_MAX is 3.
        /// </summary>
        const int eADD_Sign_P = (0);
        const int eADD_Sign_M = (1);
        const int eADD_Sign_NON = (2);
        const int eADD_Sign_MAX = (3);

        /// <summary>
        /// The axis selectors 0 to 15 line up with AXIS_NO_01 to AXIS_NO_16, and eADD_Axis_MAX (16)
        /// equals DEF_AXIS_MAX.
        /// </summary>
        const int eADD_Axis0 = (0);
        const int eADD_Axis1 = (1);
        const int eADD_Axis2 = (2);
        const int eADD_Axis3 = (3);
        const int eADD_Axis4 = (4);
        const int eADD_Axis5 = (5);
        const int eADD_Axis6 = (6);
        const int eADD_Axis7 = (7);
        const int eADD_Axis8 = (8);
        const int eADD_Axis9 = (9);
        const int eADD_AxisA = (10);
        const int eADD_AxisB = (11);
        const int eADD_AxisC = (12);
        const int eADD_AxisD = (13);
        const int eADD_AxisE = (14);
        const int eADD_AxisF = (15);
        const int eADD_Axis_MAX = (16);

        /// <summary>
        /// Kumi numbers are 1-based, from 1 to 8. eCOMP_Kumi_MAX (9) is their exclusive bound,
        /// while DEF_COMP_KUMI_MAX (8) is the count, so the two differ by one.
        /// </summary>
        const int eCOMP_Kumi1 = (1);
        const int eCOMP_Kumi2 = (2);
        const int eCOMP_Kumi3 = (3);
        const int eCOMP_Kumi4 = (4);
        const int eCOMP_Kumi5 = (5);
        const int eCOMP_Kumi6 = (6);
        const int eCOMP_Kumi7 = (7);
        const int eCOMP_Kumi8 = (8);
        const int eCOMP_Kumi_MAX = (9);

        /// <summary>
        /// Only 0, 2 and 4 are named, so the values are not contiguous; eCOMP_Mode_MAX (5) sits
        /// above the highest of them.
        /// </summary>
        const int eCOMP_Mode0 = (0);   /* ===   */
        const int eCOMP_Mode2 = (2);   /* <=..< */
        const int eCOMP_Mode4 = (4);   /* <..<= */
        const int eCOMP_Mode_MAX = (5);

        /// <summary>
        /// Bounds of nine decimal digits with either sign; both values also fit in an int.
        /// </summary>
        const long DEF_COMP_VAL_LO = (-999999999);
        const long DEF_COMP_VAL_HI = (999999999);

        /// <summary>
        /// Input functions run from 0 to 14 under eIOFuncIN_KIND_MAX (15). eIOFuncIN_NO_FUNC (99)
        /// lies outside that range, so it cannot be taken for a real function.
        /// </summary>
        const int eIOFuncIN_ADDR0 = (0);
        const int eIOFuncIN_ADDR1 = (1);
        const int eIOFuncIN_ADDR2 = (2);
        const int eIOFuncIN_ADDR3 = (3);
        const int eIOFuncIN_DREQ = (4);
        const int eIOFuncIN_COMP0 = (5);
        const int eIOFuncIN_COMP1 = (6);
        const int eIOFuncIN_COMP2 = (7);
        const int eIOFuncIN_RESET = (8);
        const int eIOFuncIN_PRESET = (9);
        const int eIOFuncIN_ORGIN = (10);
        const int eIOFuncIN_MODE0 = (11);
        const int eIOFuncIN_MODE1 = (12);
        const int eIOFuncIN_START = (13);
        const int eIOFuncIN_PAUSE = (14);
        const int eIOFuncIN_KIND_MAX = (15);
        const int eIOFuncIN_NO_FUNC = (99);

        /// <summary>
        /// Output functions run from 0 to 7 under eIOFuncOUT_KIND_MAX (8), with 99 again marking no
        /// function.
        /// </summary>
        const int eIOFuncOUT_DRDY = (0);
        const int eIOFuncOUT_COMP0 = (1);
        const int eIOFuncOUT_COMP1 = (2);
        const int eIOFuncOUT_COMP2 = (3);
        const int eIOFuncOUT_COMP3 = (4);
        const int eIOFuncOUT_COMP4 = (5);
        const int eIOFuncOUT_ALARM = (6);
        const int eIOFuncOUT_ORGPASS = (7);
        const int eIOFuncOUT_KIND_MAX = (8);
        const int eIOFuncOUT_NO_FUNC = (99);

        /// <summary>
        /// The preset, machine-preset value and machine-preset offset bounds repeat the same
        /// nine-digit range as the compare values.
        /// </summary>
        const long DEF_PRESET_VAL_LO = (-999999999);
        const long DEF_PRESET_VAL_HI = (999999999);

        const long DEF_MPRESET_VAL_LO = (-999999999);
        const long DEF_MPRESET_VAL_HI = (999999999);

        const long DEF_MPRESET_OFF_LO = (-999999999);
        const long DEF_MPRESET_OFF_HI = (999999999);

        const int ePause_OFF = (0);
        const int ePause_ON = (1);
        const int ePause_KIND_MAX = (2);

        const int eUnit_MM = (0);
        const int eUnit_INCH = (1);
        const int eUnit_KIND_MAX = (2);


        /// <summary>
        /// The save and open dialogs both start at the root of drive C and filter on .xml. Their
        /// default names have the same three-part, underscore-separated shape.
        /// </summary>
        const string SAVE_DLOG_INI_DIR = "C:\\";
        const string SAVE_DLOG_FILENAME = "12345878_20990101_000000.xml";
        const string SAVE_DLOG_FILTER = "XML File(*.xml)|*.xml";
        const string SAVE_DLOG_TITLE = "Save as";

        const string OPEN_DLOG_INI_DIR = "C:\\";
        const string OPEN_DLOG_FILENAME = "87654321_20990101_000000.xml";
        const string OPEN_DLOG_FILTER = "XML File(*.xml)|*.xml";
        const string OPEN_DLOG_TITLE = "Select a file to open";


        /// <summary>
        /// These limits equal the matching sentinels: DEF_AXIS_MAX, AXIS_NO_NON and eADD_Axis_MAX
        /// are all 16, and DEF_FRAME_MAX equals FRM_NO_NON.
        /// </summary>
        const int DEF_AXIS_MAX = (16);
        const int DEF_FRAME_MAX = (16);
        const int DEF_IOM_MAX = (2);
        const int DEF_COMP_KUMI_MAX = (8);

        /*======================================================*/
        /*		構造体定義                                        */
        /*======================================================*/
        /* WorksParamNetWork */
        stM80ParamNetWork g_stParamNetWork;
        /// <summary>
        /// Each parameter area is held twice in the same struct type, as a Param copy and a Works
        /// copy. The network pair is private, while the Other and MachineInfo pairs are public.
        /// Version has only a Param copy.
        /// </summary>
        stM80ParamNetWork g_stWorksNetWork;

        /* WorksParamOther */
        public stM80ParamOther g_stParamOther;
        public stM80ParamOther g_stWorksOther;

        /* WorksMachineInfo */
        public stM80MachineInfo g_stParamMachineInfo;
        public stM80MachineInfo g_stWorksMachineInfo;

        /* WorksVersion */
        public stM80Version g_stParamVersion;



        /* UDPポート設定 */
        const int UDP_REMORT_PORT = (20000);
        /// <summary>
        /// The local and remote UDP ports are different numbers, so the two ends are not on a
        /// shared port.
        /// </summary>
        const int UDP_LOCAL_PORT = (22000);


        /* TCP接続設定 */
        const string TCP_CMD_IP_ADR = "192.168.100.1";
        /// <summary>
        /// The command and data connections use adjacent TCP ports at the same device address.
        /// </summary>
        const int TCP_CMD_PORT = (21000);
        const int TCP_DAT_PORT = (21001);

        CmdSeqStruct g_stCmdCntrl;

        private System.Windows.Forms.GroupBox grpBoxMain;
        private System.Windows.Forms.ListBox lstLog;
        private System.Windows.Forms.TextBox txtIPAdr;
        private System.Windows.Forms.Label lblIPAdr;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread, so work placed there
        /// has to marshal any control updates back to the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button btnDisConnect;
        /// <summary>
        /// A Windows Forms Timer raises Tick on the UI thread, so its handler can touch controls
        /// directly but blocks the form while it runs.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox grpBoxOpe;
        private System.Windows.Forms.CheckBox chkSetMacAdr;
        private System.Windows.Forms.Label lblSetParam;
        private System.Windows.Forms.Button btnSetParam;
        private System.Windows.Forms.Label lblGetParam;
        private System.Windows.Forms.Button btnGetParam;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btnVerifyParam;
        private System.Windows.Forms.Label label1;

    }
}
