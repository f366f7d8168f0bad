/*
 * Runs the parameter transfer as a table of steps. Three step tables (read, write and verify) are
 * built once from one ordered list of parameter reads, and iMG80CmdFunctions executes one row per
 * call. Each call picks the table from g_stCmdCntrl.iCmdSeqKind, copies the row's three index
 * values into g_stCmdCntrl and dispatches on the row's command ID. It advances iCmdSeqStep only
 * when the command returns DEF_E_ID_OK. The caller sets the kind, the starting step and
 * iCmdSeqStepMax; this code only clears bWaitFlg, once the step count reaches that maximum.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Windows.Forms;

namespace MG80ParameterTransferTool
{
    public partial class Form1 : Form
    {
        /*======================================================*/
        /*		パラメータ領域                                    */
        /*======================================================*/
        /* g_stParam*: MG80から読込んだ値(ファイル保存・照合の対象) */
        /* g_stWorks*: ファイルから読込んだ値(書込み・照合の基準)   */
        stM80Inpuresol[] g_stParamInpuresol = new stM80Inpuresol[DEF_AXIS_MAX];
        stM80Inpuresol[] g_stWorksInpuresol = new stM80Inpuresol[DEF_AXIS_MAX];
        /// <summary>
        /// Indexed by axis like the pair above; the MCV and MCO steps fill MPresetVal and
        /// MOffsetVal of one axis each.
        /// </summary>
        stM80MPreset[] g_stParamMPreset = new stM80MPreset[DEF_AXIS_MAX];
        stM80MPreset[] g_stWorksMPreset = new stM80MPreset[DEF_AXIS_MAX];
        /// <summary>
        /// OutDat, AxisAdd, CompMde, Preset and Pause are one element per frame, addressed by the
        /// frame index that a step carries in iCmdSeqVal1.
        /// </summary>
        stM80OutDat[] g_stParamOutDat = new stM80OutDat[DEF_FRAME_MAX];
        stM80OutDat[] g_stWorksOutDat = new stM80OutDat[DEF_FRAME_MAX];
        stM80AxisAdd[] g_stParamAxisAdd = new stM80AxisAdd[DEF_FRAME_MAX];
        stM80AxisAdd[] g_stWorksAxisAdd = new stM80AxisAdd[DEF_FRAME_MAX];
        stM80CompMde[] g_stParamCompMde = new stM80CompMde[DEF_FRAME_MAX];
        stM80CompMde[] g_stWorksCompMde = new stM80CompMde[DEF_FRAME_MAX];
        /// <summary>
        /// Two-dimensional, [frame, comparison group]: each element carries the group's four values
        /// C1 to C4, which the CMV steps visit one at a time (k = 1 to 4).
        /// </summary>
        stM80CompVal[,] g_stParamCompVal = new stM80CompVal[DEF_FRAME_MAX, DEF_COMP_KUMI_MAX];
        stM80CompVal[,] g_stWorksCompVal = new stM80CompVal[DEF_FRAME_MAX, DEF_COMP_KUMI_MAX];
        stM80Preset[] g_stParamPreset = new stM80Preset[DEF_FRAME_MAX];
        stM80Preset[] g_stWorksPreset = new stM80Preset[DEF_FRAME_MAX];
        stM80Pause[] g_stParamPause = new stM80Pause[DEF_FRAME_MAX];
        stM80Pause[] g_stWorksPause = new stM80Pause[DEF_FRAME_MAX];
        /// <summary>
        /// The input and output sides of each IO module are kept in separate arrays. An IOF step's
        /// iCmdSeqVal2 chooses the side and iCmdSeqVal3 the bit 0 to 7, matching fields B0 to B7.
        /// </summary>
        stM80IOM[] g_stParamIN_IOM = new stM80IOM[DEF_IOM_MAX];
        stM80IOM[] g_stWorksIN_IOM = new stM80IOM[DEF_IOM_MAX];
        stM80IOM[] g_stParamOUTIOM = new stM80IOM[DEF_IOM_MAX];
        stM80IOM[] g_stWorksOUTIOM = new stM80IOM[DEF_IOM_MAX];

        /* 通信 */
        byte[] bySendData = new byte[64];
        byte[] byRecvData = new byte[64];       /* 応答は先頭13バイト + 32バイトまで切り出す */
        TcpClient objSck;
        NetworkStream objStm;
        UdpClient udpClient;
        string MyIpAdr;
        bool bConnectFlg;

        /* 数値の書式(小数点は常に '.') */
        CultureInfo ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Form2 is the progress window with a progress bar and a percentage label.
        /// </summary>
        Form2 form2Instance;
        string AppPath;
        string LogFileName;
        string ParamFileName;
        string strXMLFileName;

        /*======================================================*/
        /*		コマンドシーケンステーブル                        */
        /*======================================================*/
        /* 1行1ステップ: { コマンドID, iCmdSeqVal1, iCmdSeqVal2, iCmdSeqVal3 } */
        static readonly int[,] tbl_CmdSeqRead = MakeCmdSeqTable(CMD_SEQ_KIND_READ);
        /// <summary>
        /// Each static table is computed once, when the class is first used, and is shared by all
        /// Form1 instances.
        /// </summary>
        static readonly int[,] tbl_CmdSeqWrite = MakeCmdSeqTable(CMD_SEQ_KIND_WRITE);
        static readonly int[,] tbl_CmdSeqVerify = MakeCmdSeqTable(CMD_SEQ_KIND_VERIFY);

        public Form1()
        {
            InitializeComponent();
            // 未受信の項目(Pause, OffsetVal)も保存・書込みできるようデフォルト値を設定
            vAlldefaultParam();
        }

        /// <summary>
        /// Builds the step table of one sequence kind from the read IDs of every parameter: read
        /// takes them as they are, write adds 100 (no VER, IVE) and ends with SAV and INI, verify
        /// reads each value and then compares it (read ID, then read ID + 200).
        /// </summary>
        private static int[,] MakeCmdSeqTable(int iKind)
        {
            // Flat list of every parameter read, in the order the device is visited. All three
            // tables follow this order, so reordering it changes read, write and verify alike.
            List<int[]> lstParam = new List<int[]>();
            int i;
            int j;
            int k;

            // Rows are {command ID, index 1, index 2, index 3}; commands without an index use 0 in
            // all three.
            lstParam.Add(new int[] { CMD_ID_READ_NIP, 0, 0, 0 });
            lstParam.Add(new int[] { CMD_ID_READ_NSM, 0, 0, 0 });
            lstParam.Add(new int[] { CMD_ID_READ_NGW, 0, 0, 0 });
            // Input resolution and reference steps are interleaved axis by axis, from AXIS_NO_01
            // up to but not including AXIS_NO_NON: IPR, REF for the first axis, then IPR, REF for
            // the next.
            for (i = AXIS_NO_01; i < AXIS_NO_NON; i++)
            {
                lstParam.Add(new int[] { CMD_ID_READ_IPR, i, 0, 0 });
                lstParam.Add(new int[] { CMD_ID_READ_REF, i, 0, 0 });
            }
            // Per frame there are four single steps and then one CMV step for every group and
            // value. With the eight groups noted below, one frame yields 4 + 8 × 4 = 36 rows.
            for (i = FRM_NO_A; i < FRM_NO_NON; i++)
            {
                lstParam.Add(new int[] { CMD_ID_READ_OPD, i, 0, 0 });
                lstParam.Add(new int[] { CMD_ID_READ_ADD, i, 0, 0 });
                lstParam.Add(new int[] { CMD_ID_READ_CMS, i, 0, 0 });
                lstParam.Add(new int[] { CMD_ID_READ_CMM, i, 0, 0 });
                /* 組1～8、比較値1～4 */
                for (j = eCOMP_Kumi1; j < eCOMP_Kumi_MAX; j++)
                {
                    for (k = 1; k <= 4; k++)
                    {
                        lstParam.Add(new int[] { CMD_ID_READ_CMV, i, j, k });
                    }
                }
            }
            // Each IO module gives 2 sides × 8 bits = 16 IOF rows, with the bit loop innermost so
            // all input bits come before the output bits.
            for (i = IO_NO_01; i < DEF_IOM_MAX; i++)
            {
                for (j = IO_P__IN; j <= IO_P_OUT; j++)
                {
                    for (k = 0; k < 8; k++)
                    {
                        lstParam.Add(new int[] { CMD_ID_READ_IOF, i, j, k });
                    }
                }
            }
            // Presets come in a second pass over the frames, after every frame's compare steps.
            for (i = FRM_NO_A; i < FRM_NO_NON; i++)
            {
                lstParam.Add(new int[] { CMD_ID_READ_PSS, i, 0, 0 });
            }
            // Master preset and offset steps, again interleaved per axis.
            for (i = AXIS_NO_01; i < AXIS_NO_NON; i++)
            {
                lstParam.Add(new int[] { CMD_ID_READ_MCV, i, 0, 0 });
                lstParam.Add(new int[] { CMD_ID_READ_MCO, i, 0, 0 });
            }
            lstParam.Add(new int[] { CMD_ID_READ_UNI, 0, 0, 0 });
            lstParam.Add(new int[] { CMD_ID_READ_MAC, 0, 0, 0 });
            lstParam.Add(new int[] { CMD_ID_READ_SER, 0, 0, 0 });
            lstParam.Add(new int[] { CMD_ID_READ_VER, 0, 0, 0 });
            lstParam.Add(new int[] { CMD_ID_READ_IVE, 0, 0, 0 });

            List<int[]> lstSeq = new List<int[]>();
            // Each parameter becomes one row for read, two for verify, and one or none for write.
            foreach (int[] iaParam in lstParam)
            {
                if (iKind == CMD_SEQ_KIND_WRITE)
                {
                    /* バージョンは書込み対象外 */
                    if (iaParam[0] < CMD_ID_READ_VER)
                    {
                        // The new ID must match a CMD_ID_WRITE_* case in iMG80CmdFunctions. An
                        // unmatched ID falls to the default branch and stops the sequence with
                        // DEF_E_ID_IRREG.
                        lstSeq.Add(new int[] { iaParam[0] + 100, iaParam[1], iaParam[2], iaParam[3] });
                    }
                }
                else
                {
                    // Read and verify keep the original row array; the values are copied into the
                    // result table below, so sharing the array between lists does not reach the
                    // finished tables.
                    lstSeq.Add(iaParam);
                    if (iKind == CMD_SEQ_KIND_VERIFY)
                    {
                        // The compare step directly follows the read of the same parameter and
                        // indices. For example, a row {R, 3, 0, 0} becomes {R, 3, 0, 0} followed
                        // by {R + 200, 3, 0, 0}.
                        lstSeq.Add(new int[] { iaParam[0] + 200, iaParam[1], iaParam[2], iaParam[3] });
                    }
                }
            }
            // Save and then INI are appended after all parameter writes. A failing step is never
            // advanced past, so these run only after every write returned DEF_E_ID_OK.
            if (iKind == CMD_SEQ_KIND_WRITE)
            {
                lstSeq.Add(new int[] { CMD_ID_WRITE_SAV, 0, 0, 0 });
                lstSeq.Add(new int[] { CMD_ID_WRITE_INI, 0, 0, 0 });
            }

            // Converted to a fixed rows × 4 array, so iMG80CmdFunctions reads a row as [step,
            // column].
            int[,] tbl_CmdSeq = new int[lstSeq.Count, 4];
            for (i = 0; i < lstSeq.Count; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    tbl_CmdSeq[i, j] = lstSeq[i][j];
                }
            }
            return tbl_CmdSeq;
        }

        /// <summary>
        /// Runs the step at iCmdSeqStep of the table of iCmdSeqKind and moves on to the next one.
        /// It returns 1 to go on, and clears bWaitFlg after the last step; any other result is the
        /// step's own and ends the sequence.
        /// </summary>
        private int iMG80CmdFunctions()
        {
            int[,] tbl_CmdSeq;
            // The table row at this index must exist: if iCmdSeqStepMax exceeds the chosen table's
            // row count, the lookups below throw IndexOutOfRangeException.
            int iStep = g_stCmdCntrl.iCmdSeqStep;
            int iRet;
            string strInpBuf = null;
            string OutBuf = null;

            // Any kind other than read or write, including an out-of-range value, runs the verify
            // table.
            switch (g_stCmdCntrl.iCmdSeqKind)
            {
                case CMD_SEQ_KIND_READ:
                    tbl_CmdSeq = tbl_CmdSeqRead;
                    break;
                case CMD_SEQ_KIND_WRITE:
                    tbl_CmdSeq = tbl_CmdSeqWrite;
                    break;
                default:
                    tbl_CmdSeq = tbl_CmdSeqVerify;
                    break;
            }
            // The handlers below take no index argument, so the row's axis, frame, group, side or
            // bit reaches them only through these g_stCmdCntrl fields. That is why they are set
            // before the dispatch.
            g_stCmdCntrl.iCmdSeqVal1 = tbl_CmdSeq[iStep, 1];
            g_stCmdCntrl.iCmdSeqVal2 = tbl_CmdSeq[iStep, 2];
            g_stCmdCntrl.iCmdSeqVal3 = tbl_CmdSeq[iStep, 3];

            switch (tbl_CmdSeq[iStep, 0])
            {
                /* 読込み */
                case CMD_ID_READ_NIP: iRet = iCmdReadNIP(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_NSM: iRet = iCmdReadNSM(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_NGW: iRet = iCmdReadNGW(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_IPR: iRet = iCmdReadIPR(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_REF: iRet = iCmdReadREF(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_OPD: iRet = iCmdReadOPD(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_ADD: iRet = iCmdReadADD(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_CMS: iRet = iCmdReadCMS(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_CMM: iRet = iCmdReadCMM(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_CMV: iRet = iCmdReadCMV(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_IOF: iRet = iCmdReadIOF(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_PSS: iRet = iCmdReadPSS(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_MCV: iRet = iCmdReadMCV(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_MCO: iRet = iCmdReadMCO(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_UNI: iRet = iCmdReadUNI(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_MAC: iRet = iCmdReadMAC(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_SER: iRet = iCmdReadSER(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_VER: iRet = iCmdReadVER(strInpBuf, ref OutBuf); break;
                case CMD_ID_READ_IVE: iRet = iCmdReadIVE(strInpBuf, ref OutBuf); break;
                /* 書込み */
                case CMD_ID_WRITE_NIP: iRet = iCmdWriteNIP(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_NSM: iRet = iCmdWriteNSM(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_NGW: iRet = iCmdWriteNGW(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_IPR: iRet = iCmdWriteIPR(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_REF: iRet = iCmdWriteREF(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_OPD: iRet = iCmdWriteOPD(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_ADD: iRet = iCmdWriteADD(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_CMS: iRet = iCmdWriteCMS(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_CMM: iRet = iCmdWriteCMM(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_CMV: iRet = iCmdWriteCMV(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_IOF: iRet = iCmdWriteIOF(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_PSS: iRet = iCmdWritePSS(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_MCV: iRet = iCmdWriteMCV(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_MCO: iRet = iCmdWriteMCO(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_UNI: iRet = iCmdWriteUNI(strInpBuf, ref OutBuf); break;
                /* MACアドレスは「MACアドレス変更」チェック時のみ書込む */
                case CMD_ID_WRITE_MAC: iRet = g_stCmdCntrl.bWriteMACFlg ? iCmdWriteMAC(strInpBuf, ref OutBuf) : DEF_E_ID_OK; break;
                case CMD_ID_WRITE_SER: iRet = iCmdWriteSER(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_SAV: iRet = iCmdWriteSAV(strInpBuf, ref OutBuf); break;
                case CMD_ID_WRITE_INI: iRet = iCmdWriteINI(strInpBuf, ref OutBuf); break;
                /* 照合 */
                case CMD_ID_VERIFY_NIP: iRet = iCmdVerifyNIP(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_NSM: iRet = iCmdVerifyNSM(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_NGW: iRet = iCmdVerifyNGW(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_IPR: iRet = iCmdVerifyIPR(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_REF: iRet = iCmdVerifyREF(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_OPD: iRet = iCmdVerifyOPD(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_ADD: iRet = iCmdVerifyADD(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_CMS: iRet = iCmdVerifyCMS(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_CMM: iRet = iCmdVerifyCMM(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_CMV: iRet = iCmdVerifyCMV(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_IOF: iRet = iCmdVerifyIOF(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_PSS: iRet = iCmdVerifyPSS(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_MCV: iRet = iCmdVerifyMCV(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_MCO: iRet = iCmdVerifyMCO(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_UNI: iRet = iCmdVerifyUNI(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_MAC: iRet = iCmdVerifyMAC(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_SER: iRet = iCmdVerifySER(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_VER: iRet = iCmdVerifyVER(strInpBuf, ref OutBuf); break;
                case CMD_ID_VERIFY_IVE: iRet = iCmdVerifyIVE(strInpBuf, ref OutBuf); break;
                default: iRet = DEF_E_ID_IRREG; break;
            }
            // On any failure the step index is not advanced, so iCmdSeqStep still names the
            // failing row when the caller handles the error.
            if (iRet != DEF_E_ID_OK)
            {
                return iRet;
            }

            // For example, with iCmdSeqStepMax 10, the call that runs step 9 raises the index to
            // 10 and clears bWaitFlg; that flag is the only completion signal set here.
            g_stCmdCntrl.iCmdSeqStep++;
            if (g_stCmdCntrl.iCmdSeqStep >= g_stCmdCntrl.iCmdSeqStepMax)
            {
                /* 全ステップ完了 */
                g_stCmdCntrl.bWaitFlg = false;
            }
            return DEF_E_ID_OK;
        }
    }
}
