/*
 * Moves individual device settings over the command link in three kinds of step. Reads decode the
 * reply in byRecvData into the g_stParam* tables. Writes take a value from the g_stWorks* tables
 * and send it. Verifies compare the g_stParam* value with the g_stWorks* value for the same item.
 * Each read or write that sends clears the shared bySendData buffer, lets a MakeGetCmd* or
 * MakeSetCmd* builder fill it and return the frame length, and hands both to iSubSendRecvCmd; its
 * result code is returned, except where a read cannot decode the reply. The axis, group or bit a
 * step acts on comes from g_stCmdCntrl.iCmdSeqVal1 to iCmdSeqVal3, so a write, read and verify for
 * one item must run with the same values there. Most verifies are only meaningful once the
 * matching read has refreshed g_stParam*, and they report a mismatch through backgroundWorker1
 * with the device value first and the target second.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Xml.Schema;
using System.Text;
using System.Globalization;
using System.Xml.Linq;

namespace MG80ParameterTransferTool
{
    public partial class Form1 : Form
    {  
        /********************************************************************************/
        /* マスタープリセットデータ リード                                          */
        /********************************************************************************/
        private int iCmdReadMCV(string strInpBuf, ref string OutBuf)
        {
            // Reads the master preset of the axis selected by g_stCmdCntrl.iCmdSeqVal1 and stores
            // it in g_stParamMPreset as a scaled integer. It returns the send/receive code, or
            // DEF_E_ID_PARAMERR when the reply text is not a number.
            int ret = 0;
            int iMakeByte = 0;
            // Fixed 32-byte window into the reply. The copy below always fills all of it, so
            // byRecvData must hold at least 42 bytes or Array.Copy throws.
            byte[] byReadData = new byte[32];
            // Index into g_stParamMPreset; it is used without a bounds check, so it must already
            // be within that array.
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeGetCmdMCV(iDataM, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            // Only a successful exchange is decoded. On any other code byRecvData is not read and
            // g_stParamMPreset keeps its old value, which a later verify would then compare.
            if (DEF_E_ID_OK == ret)
            {
                /* コマンド送信:正常*/
                /* 受信データ切り出し*/
                Array.Clear(byReadData, 0, byReadData.Length);
                // The numeric text of this reply is taken from byte 10 onward, whereas the reads
                // without an axis index below take theirs from byte 4.
                Array.Copy(byRecvData, 10, byReadData, 0, byReadData.Length);
                // All 32 bytes are decoded, so whatever follows the number inside the window
                // becomes part of the string handed to double.TryParse.
                string strReadData = Encoding.GetEncoding("SHIFT-JIS").GetString(byReadData);
                double dRet = 0;
                // NumberStyles.Any with the culture in ci allows a sign, surrounding white space,
                // group separators and an exponent; the decimal separator is whichever one ci
                // defines.
                bool isSuccess = double.TryParse(strReadData, NumberStyles.Any, ci, out dRet);
                if (isSuccess)
                {
                    // Stored as a fixed-point long in units of 1/10000. For example, reply text
                    // 1.23456 gives 12345.6, which rounds to 12346. Math.Round without a mode
                    // rounds an exact .5 to the even neighbour. iCmdVerifyMCV compares this number
                    // directly with the works value, so both must use the same units.
                    g_stParamMPreset[iDataM].MPresetVal = (long)Math.Round(dRet * 10000);
                }
                else
                {
                    // A non-numeric reply turns a successful exchange into a parameter error and
                    // leaves the stored preset unchanged.
                    ret = DEF_E_ID_PARAMERR;
                }
            }
            return ret;
        }
        /********************************************************************************/
        /* マスタープリセット - オフセットデータ リード                                          */
        /********************************************************************************/
        private int iCmdReadMCO(string strInpBuf, ref string OutBuf)
        {
            // Uses the same reply window and scaling as iCmdReadMCV, but the value goes to
            // MOffsetVal of the selected axis, which iCmdVerifyMCO later compares.
            int ret = 0;
            int iMakeByte = 0;
            byte[] byReadData = new byte[32];
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeGetCmdMCO(iDataM, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            if (DEF_E_ID_OK == ret)
            {
                /* コマンド送信:正常*/
                /* 受信データ切り出し*/
                Array.Clear(byReadData, 0, byReadData.Length);
                // Takes the 32 bytes from offset 10, the same window iCmdReadMCV uses for the
                // preset.
                Array.Copy(byRecvData, 10, byReadData, 0, byReadData.Length);
                string strReadData = Encoding.GetEncoding("SHIFT-JIS").GetString(byReadData);

                double dRet = 0;
                bool isSuccess = double.TryParse(strReadData, NumberStyles.Any, ci, out dRet);
                if (isSuccess)
                {
                    // Example: reply text -0.5 becomes -5000. Kept in 1/10000 units so
                    // iCmdVerifyMCO can compare it directly with g_stWorksMPreset.
                    g_stParamMPreset[iDataM].MOffsetVal = (long)Math.Round(dRet * 10000);
                }
                else
                {
                    // Text that does not parse becomes DEF_E_ID_PARAMERR even though the exchange
                    // itself succeeded, and the previous offset is kept.
                    ret = DEF_E_ID_PARAMERR;
                }
            }
            return ret;
        }
        /********************************************************************************/
        /* 表示単位データ リード                                          */
        /********************************************************************************/
        private int iCmdReadUNI(string strInpBuf, ref string OutBuf)
        {
            // Reads the display unit code as one character and keeps it as text in
            // g_stParamOther.UNT, accepting only codes below eUnit_KIND_MAX.
            int ret = 0;
            int iMakeByte = 0;
            byte[] byReadData = new byte[32];
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeGetCmdUNT(ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            if (DEF_E_ID_OK == ret)
            {
                /* コマンド送信:正常*/
                /* 受信データ切り出し*/
                Array.Clear(byReadData, 0, byReadData.Length);
                // The unit code starts at byte 4, where the payload of every read without an axis
                // index begins.
                Array.Copy(byRecvData, 4, byReadData, 0, byReadData.Length);
                // Only the first byte is decoded, so the unit code is a single character; for
                // example, byte '2' gives the string "2".
                string strReadData = Encoding.GetEncoding("SHIFT-JIS").GetString(byReadData, 0, 1);
                // Base-10 conversion. A non-digit character such as a space makes Convert.ToInt32
                // throw a FormatException instead of returning an error code.
                int iVal = Convert.ToInt32(strReadData, 10);
                // Only an upper bound is checked: a single decimal digit cannot be negative, so 0
                // up to eUnit_KIND_MAX - 1 are accepted.
                if (eUnit_KIND_MAX > iVal)
                {
                    // The text form is stored rather than iVal, because iCmdVerifyUNI compares UNT
                    // strings and iCmdWriteUNI converts the works string back to a number.
                    g_stParamOther.UNT = strReadData;
                }
                else
                {
                    // An out-of-range code leaves UNT as it was and reports a parameter error.
                    ret = DEF_E_ID_PARAMERR;
                }
            }
            return ret;
        }
        /********************************************************************************/
        /* MACアドレス リード                                          */
        /********************************************************************************/
        private int iCmdReadMAC(string strInpBuf, ref string OutBuf)
        {
            // Reads the MAC address text into g_stParamMachineInfo.MAC. The text is not checked,
            // so any successful reply is accepted.
            int ret = 0;
            int iMakeByte = 0;
            byte[] byReadData = new byte[32];
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeGetCmdMAC(ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            if (DEF_E_ID_OK == ret)
            {
                /* コマンド送信:正常*/
                /* 受信データ切り出し*/
                Array.Clear(byReadData, 0, byReadData.Length);
                // Copies the 32-byte payload starting at offset 4.
                Array.Copy(byRecvData, 4, byReadData, 0, byReadData.Length);
                string strReadData = Encoding.GetEncoding("SHIFT-JIS").GetString(byReadData);
                // Removes trailing NUL padding so the string can equal g_stWorksMachineInfo.MAC in
                // iCmdVerifyMAC. For example, 17 characters followed by 15 zero bytes leave a
                // 17-character string. NULs followed by other characters are kept.
                strReadData = strReadData.TrimEnd('\0');
                // Overwritten on each successful read; after a failed exchange the previous MAC
                // remains.
                g_stParamMachineInfo.MAC = strReadData;
            }
            return ret;
        }
        /********************************************************************************/
        /* 製造番号 リード                                          */
        /********************************************************************************/
        private int iCmdReadSER(string strInpBuf, ref string OutBuf)
        {
            // Reads the serial-number text into g_stParamMachineInfo.SER, using the same 32-byte
            // window at offset 4 as the MAC read.
            int ret = 0;
            int iMakeByte = 0;
            byte[] byReadData = new byte[32];
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeGetCmdSER(ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            if (DEF_E_ID_OK == ret)
            {
                /* コマンド送信:正常*/
                /* 受信データ切り出し*/
                Array.Clear(byReadData, 0, byReadData.Length);
                Array.Copy(byRecvData, 4, byReadData, 0, byReadData.Length);
                string strReadData = Encoding.GetEncoding("SHIFT-JIS").GetString(byReadData);
                // Without the trim, the 32-character decoded string would never equal a shorter
                // works value in iCmdVerifySER.
                strReadData = strReadData.TrimEnd('\0');
                g_stParamMachineInfo.SER = strReadData;
            }
            return ret;
        }
        /********************************************************************************/
        /* プログラムバージョン リード                                          */
        /********************************************************************************/
        private int iCmdReadVER(string strInpBuf, ref string OutBuf)
        {
            // Reads the program version text into g_stParamVersion.VER; iCmdVerifyVER does not
            // compare it.
            int ret = 0;
            int iMakeByte = 0;
            byte[] byReadData = new byte[32];
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeGetCmdVER(ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            if (DEF_E_ID_OK == ret)
            {
                /* コマンド送信:正常*/
                /* 受信データ切り出し*/
                Array.Clear(byReadData, 0, byReadData.Length);
                Array.Copy(byRecvData, 4, byReadData, 0, byReadData.Length);
                string strReadData = Encoding.GetEncoding("SHIFT-JIS").GetString(byReadData);
                // Strips only trailing NULs, so any trailing spaces in the reply stay in VER.
                strReadData = strReadData.TrimEnd('\0');
                g_stParamVersion.VER = strReadData;
            }
            return ret;
        }
        /********************************************************************************/
        /* 制御用システムバージョン リード                                          */
        /********************************************************************************/
        private int iCmdReadIVE(string strInpBuf, ref string OutBuf)
        {
            // Reads the control system version text into g_stParamVersion.IVE, using the same
            // window at offset 4.
            int ret = 0;
            int iMakeByte = 0;
            byte[] byReadData = new byte[32];
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeGetCmdIVE(ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            if (DEF_E_ID_OK == ret)
            {
                /* コマンド送信:正常*/
                /* 受信データ切り出し*/
                Array.Clear(byReadData, 0, byReadData.Length);
                Array.Copy(byRecvData, 4, byReadData, 0, byReadData.Length);
                string strReadData = Encoding.GetEncoding("SHIFT-JIS").GetString(byReadData);
                strReadData = strReadData.TrimEnd('\0');
                // Stored on success, although iCmdVerifyIVE never compares it.
                g_stParamVersion.IVE = strReadData;
            }
            return ret;
        }
        /********************************************************************************/
        /* IPアドレス ライト                                          */
        /********************************************************************************/
        private int iCmdWriteNIP(string strInpBuf, ref string OutBuf)
        {
            // Sends the IP address text held in g_stWorksNetWork.strIpadr to the builder without
            // parsing it. The return value is only the exchange result.
            int ret = 0;
            int iMakeByte = 0;
            // Read at call time; iCmdVerifyNIP compares the same field after a read-back.
            string strValue = g_stWorksNetWork.strIpadr;
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);
            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdNIP(strValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* サブネットマスク ライト                                          */
        /********************************************************************************/
        private int iCmdWriteNSM(string strInpBuf, ref string OutBuf)
        {
            // Writes the subnet mask text from g_stWorksNetWork.strSubnet. Whether the device kept
            // it is only confirmed by a later read and iCmdVerifyNSM.
            int ret = 0;
            int iMakeByte = 0;
            string strValue = g_stWorksNetWork.strSubnet;
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdNSM(strValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* デフォルトゲートウェイ ライト                                          */
        /********************************************************************************/
        private int iCmdWriteNGW(string strInpBuf, ref string OutBuf)
        {
            // Writes the default gateway text. As with the address and mask, a good return here
            // means the exchange succeeded, not that the value was checked.
            int ret = 0;
            int iMakeByte = 0;
            string strValue = g_stWorksNetWork.strGateway;
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdNGW(strValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* 入力分解能 ライト                                          */
        /********************************************************************************/
        private int iCmdWriteIPR(string strInpBuf, ref string OutBuf)
        {
            // Writes polarity and resolution for the axis chosen by iCmdSeqVal1, converting both
            // works strings into the numbers MakeSetCmdIPR takes.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // Only the exact string "+" gives 0; "-", an empty string or any other text gives 1.
            int iPol = ("+" == g_stWorksInpuresol[iDataM].strPol ? 0 : 1);
            // The resolution text is 1-based and sent 0-based, so "3" becomes 2. Non-numeric text
            // makes Convert.ToInt32 throw.
            int iResol = (Convert.ToInt32(g_stWorksInpuresol[iDataM].strResol) - 1);

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdIPR(iDataM, iPol, iResol, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* 基準点設定 ライト                                          */
        /********************************************************************************/
        private int iCmdWriteREF(string strInpBuf, ref string OutBuf)
        {
            // Writes the use-origin setting of the axis chosen by iCmdSeqVal1.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // strUseOrg is sent as its decimal value unchanged, so "1" stays 1. iCmdVerifyREF
            // compares the strings, not this number.
            int iUseOrgDat = Convert.ToInt32(g_stWorksInpuresol[iDataM].strUseOrg);

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdREF(iDataM, iUseOrgDat, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* 出力データパラメータ ライト                                          */
        /********************************************************************************/
        private int iCmdWriteOPD(string strInpBuf, ref string OutBuf)
        {
            // Writes the output data mode of the frame chosen by iCmdSeqVal1.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // Parsed as decimal with no offset, unlike the 1-based group count in iCmdWriteCMS.
            int iOutMode = (Convert.ToInt32(g_stWorksOutDat[iDataM].strOutDat));

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdOPD(iDataM, iOutMode, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);

            return ret;
        }
        /********************************************************************************/
        /* 座標加算 ライト                                          */
        /********************************************************************************/
        private int iCmdWriteADD(string strInpBuf, ref string OutBuf)
        {
            // Writes the coordinate addition of one frame: a main signed axis and an optional
            // second signed axis.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // The exact string "+" gives 0; anything else gives 1.
            int iSign1 = ("+" == g_stWorksAxisAdd[iDataM].strMainSign ? 0 : 1);
            // The axis number is parsed as hexadecimal, so "A" is 10 and "10" is 16. Text that is
            // not hex throws.
            int iAxis1 = Convert.ToInt32(g_stWorksAxisAdd[iDataM].strMainAxis, 16);
            // Both second-term fields start at -1 and keep that value when no second term is
            // present.
            int iSign2 = -1;
            int iAxis2 = -1;
            // The second term is converted only when its sign is exactly "+" or "-". Otherwise
            // strSubAxis is never parsed, so its content does not matter.
            if (("+" == g_stWorksAxisAdd[iDataM].strSubSign) || ("-" == g_stWorksAxisAdd[iDataM].strSubSign))
            {
                iSign2 = ("+" == g_stWorksAxisAdd[iDataM].strSubSign ? 0 : 1);
                iAxis2 = Convert.ToInt32(g_stWorksAxisAdd[iDataM].strSubAxis, 16);
            }
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdADD(iDataM, iSign1, iAxis1, iSign2, iAxis2, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);

            return ret;
        }
        /********************************************************************************/
        /* 比較値モード ライト                                          */
        /********************************************************************************/
        private int iCmdWriteCMS(string strInpBuf, ref string OutBuf)
        {
            // Writes the comparison-value group count of the selected frame.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // The works value is 1-based and sent 0-based, so "4" becomes 3 and "1" becomes 0.
            int iKumi = Convert.ToInt32(g_stWorksCompMde[iDataM].strKumi) - 1;

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdCMS(iDataM, iKumi, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* 比較値データ(組数) ライト                                          */
        /********************************************************************************/
        private int iCmdWriteCMM(string strInpBuf, ref string OutBuf)
        {
            // Writes the comparison step setting of the selected frame.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // Sent as its decimal value with no offset.
            int iDan = Convert.ToInt32(g_stWorksCompMde[iDataM].strDan);

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdCMM(iDataM, iDan, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* 比較値データ ライト                                          */
        /********************************************************************************/
        private int iCmdWriteCMV(string strInpBuf, ref string OutBuf)
        {
            // Writes one comparison value, chosen by frame (iCmdSeqVal1), group (iCmdSeqVal2) and
            // slot C1 to C4 (iCmdSeqVal3).
            int ret = 0;
            int iMakeByte = 0;
            // Held as a long but passed to MakeSetCmdCMV as an int, so the value must fit in int
            // to arrive unchanged.
            long dValue = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // Group and slot come 1-based from g_stCmdCntrl and are used 0-based. For example,
            // iCmdSeqVal2 = 2 and iCmdSeqVal3 = 3 select g_stWorksCompVal[iDataM, 1].C3.
            int iKumi = g_stCmdCntrl.iCmdSeqVal2 - 1;
            int iCnt = g_stCmdCntrl.iCmdSeqVal3 - 1;
            // Maps the 0-based slot to a C field. A slot outside 0 to 3 matches no case, so dValue
            // stays 0 and that is what gets sent.
            switch (iCnt)
            {
                case 0:    /* C1 */
                    dValue = g_stWorksCompVal[iDataM, iKumi].C1;
                    break;
                case 1:    /* C2 */
                    dValue = g_stWorksCompVal[iDataM, iKumi].C2;
                    break;
                case 2:    /* C3 */
                    dValue = g_stWorksCompVal[iDataM, iKumi].C3;
                    break;
                case 3:    /* C4 */
                    dValue = g_stWorksCompVal[iDataM, iKumi].C4;
                    break;
                default:
                    break;
            }

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdCMV(iDataM, iKumi, iCnt, (int)dValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* IO機能 ライト                                          */
        /********************************************************************************/
        private int iCmdWriteIOF(string strInpBuf, ref string OutBuf)
        {
            // Writes the function code of one bit of an IO module. iCmdSeqVal1 picks the module,
            // iCmdSeqVal2 picks input (0) or output (any other value), and iCmdSeqVal3 picks bit 0
            // to 7.
            string cInpData = null;
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            int iIoKind = g_stCmdCntrl.iCmdSeqVal2;
            int iBitNum = g_stCmdCntrl.iCmdSeqVal3;
            int iDataL = 0;
            bool bRet = true;

            // The input and output branches differ only in the table they read and the no-function
            // constant used for "X".
            if (0 == iIoKind)
            {
                // A bit number outside 0 to 7 returns -1 at once, before bySendData is cleared or
                // anything is sent.
                switch (iBitNum)
                {
                    case 0:    /* B0 */
                        cInpData = g_stWorksIN_IOM[iDataM].B0;
                        break;
                    case 1:    /* B1 */
                        cInpData = g_stWorksIN_IOM[iDataM].B1;
                        break;
                    case 2:    /* B2 */
                        cInpData = g_stWorksIN_IOM[iDataM].B2;
                        break;
                    case 3:    /* B3 */
                        cInpData = g_stWorksIN_IOM[iDataM].B3;
                        break;
                    case 4:    /* B4 */
                        cInpData = g_stWorksIN_IOM[iDataM].B4;
                        break;
                    case 5:    /* B5 */
                        cInpData = g_stWorksIN_IOM[iDataM].B5;
                        break;
                    case 6:    /* B6 */
                        cInpData = g_stWorksIN_IOM[iDataM].B6;
                        break;
                    case 7:    /* B7 */
                        cInpData = g_stWorksIN_IOM[iDataM].B7;
                        break;
                    default:
                        return -1;
                }

                // Exact, case-sensitive match: "X" means no function. A lowercase "x" goes to the
                // hex parse and fails, because x is not a hex digit.
                if ("X" == cInpData)
                {
                    iDataL = eIOFuncIN_NO_FUNC;
                }
                else
                {
                    // Function codes are hex text, so "1F" gives 31. A "0x" prefix, null or empty
                    // text fails the parse and returns -1 without sending.
                    bRet = int.TryParse(cInpData, NumberStyles.HexNumber, null, out iDataL);
                    if (false == bRet)
                    {
                        return -1;
                    }
                }
                /* 送信バッファクリア*/
                Array.Clear(bySendData, 0, bySendData.Length);

                /* 送信コマンド取得*/
                iMakeByte = MakeSetCmdIOF(iDataM, iIoKind, iBitNum, iDataL, ref bySendData);
                /* コマンド送信*/
                ret = iSubSendRecvCmd(bySendData, iMakeByte);
            }
            else
            {
                // Output side, with the same bit range and the same early -1 return as the input
                // branch.
                switch (iBitNum)
                {
                    case 0:    /* B0 */
                        cInpData = g_stWorksOUTIOM[iDataM].B0;
                        break;
                    case 1:    /* B1 */
                        cInpData = g_stWorksOUTIOM[iDataM].B1;
                        break;
                    case 2:    /* B2 */
                        cInpData = g_stWorksOUTIOM[iDataM].B2;
                        break;
                    case 3:    /* B3 */
                        cInpData = g_stWorksOUTIOM[iDataM].B3;
                        break;
                    case 4:    /* B4 */
                        cInpData = g_stWorksOUTIOM[iDataM].B4;
                        break;
                    case 5:    /* B5 */
                        cInpData = g_stWorksOUTIOM[iDataM].B5;
                        break;
                    case 6:    /* B6 */
                        cInpData = g_stWorksOUTIOM[iDataM].B6;
                        break;
                    case 7:    /* B7 */
                        cInpData = g_stWorksOUTIOM[iDataM].B7;
                        break;
                    default:
                        return -1;
                }
                // "X" on an output bit maps to eIOFuncOUT_NO_FUNC, the output side's own
                // no-function value.
                if ("X" == cInpData)
                {
                    iDataL = eIOFuncOUT_NO_FUNC;
                }
                else
                {
                    // Same hex rule as the input side. Hex parsing ignores letter case, so "1f"
                    // and "1F" send the same code.
                    bRet = int.TryParse(cInpData, NumberStyles.HexNumber, null, out iDataL);
                    if (false == bRet)
                    {
                        return -1;
                    }
                }
                /* 送信バッファクリア*/
                Array.Clear(bySendData, 0, bySendData.Length);

                /* 送信コマンド取得*/
                iMakeByte = MakeSetCmdIOF(iDataM, iIoKind, iBitNum, iDataL, ref bySendData);
                /* コマンド送信*/
                ret = iSubSendRecvCmd(bySendData, iMakeByte);
            }
            // Either the exchange code, or -1 from the early returns above when the bit or its
            // text was not usable.
            return ret;
        }
        /********************************************************************************/
        /* プリセットデータ ライト                                          */
        /********************************************************************************/
        private int iCmdWritePSS(string strInpBuf, ref string OutBuf)
        {
            // Writes the preset of the selected axis from g_stWorksPreset; iCmdVerifyPSS compares
            // the same field.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // Held as a long and narrowed to int for MakeSetCmdPSS, so it must lie within int
            // range.
            long dValue = g_stWorksPreset[iDataM].PresetVal;

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdPSS(iDataM, (int)dValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* マスタープリセットデータ ライト                                          */
        /********************************************************************************/
        private int iCmdWriteMCV(string strInpBuf, ref string OutBuf)
        {
            // Sends the master preset in the 1/10000 fixed-point units that iCmdReadMCV produces,
            // so a value written and read back can compare equal in iCmdVerifyMCV.
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            // In 1/10000 units, the int cast below limits the value to about ±214748.3647
            // (2147483647 / 10000).
            long dValue = g_stWorksMPreset[iDataM].MPresetVal;

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdMCV(iDataM, (int)dValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /// <summary>
        /// Writes the master preset offset of the selected axis, the counterpart of iCmdReadMCO.
        /// The offset is sent in the same 1/10000 units and narrowed to int.
        /// </summary>
        private int iCmdWriteMCO(string strInpBuf, ref string OutBuf)
        {
            int ret = 0;
            int iMakeByte = 0;
            int iDataM = g_stCmdCntrl.iCmdSeqVal1;
            long dValue = g_stWorksMPreset[iDataM].MOffsetVal;

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdMCO(iDataM, (int)dValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* 表示単位 ライト                                          */
        /********************************************************************************/
        private int iCmdWriteUNI(string strInpBuf, ref string OutBuf)
        {
            // Writes the display unit code from g_stWorksOther.UNT.
            int ret = 0;
            int iMakeByte = 0;
            // Parsed as decimal, so "3" sends 3. Because iCmdVerifyUNI compares strings, the works
            // text must be exactly the single character the device returns.
            int iUnit = Convert.ToInt32(g_stWorksOther.UNT);

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);

            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdUNT(iUnit, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************************/
        /* MACアドレス ライト                                          */
        /********************************************************************************/
        private int iCmdWriteMAC(string strInpBuf, ref string OutBuf)
        {
            // Sends the MAC text as it is; its format is left to MakeSetCmdMAC and the device.
            int ret = 0;
            int iMakeByte = 0;
            string strValue = g_stWorksMachineInfo.MAC;
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);
            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdMAC(strValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************/
        /* 製造番号 ライト                                          */
        /********************************************************************/
        private int iCmdWriteSER(string strInpBuf, ref string OutBuf)
        {
            int ret = 0;
            int iMakeByte = 0;
            // Sends the serial-number text from g_stWorksMachineInfo.SER; iCmdVerifySER later
            // checks it against the NUL-trimmed read-back.
            string strValue = g_stWorksMachineInfo.SER;
            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);
            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdSER(strValue, ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************/
        /* 設定ライト                                          */
        /********************************************************************/
        private int iCmdWriteSAV(string strInpBuf, ref string OutBuf)
        {
            // Sends a command that takes no value from the works tables and no g_stCmdCntrl index;
            // only the exchange code is returned.
            int ret = 0;
            int iMakeByte = 0;

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);
            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdSAV(ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************/
        /* 起動サブ設定ライト                                          */
        /********************************************************************/
        private int iCmdWriteINI(string strInpBuf, ref string OutBuf)
        {
            // Like the save command, this one carries no parameter, and its result is just the
            // exchange code.
            int ret = 0;
            int iMakeByte = 0;

            /* 送信バッファクリア*/
            Array.Clear(bySendData, 0, bySendData.Length);
            /* 送信コマンド取得*/
            iMakeByte = MakeSetCmdINI(ref bySendData);
            /* コマンド送信*/
            ret = iSubSendRecvCmd(bySendData, iMakeByte);
            return ret;
        }
        /********************************************************************/
        /* IPアドレス ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyNIP(string strInpBuf, ref string OutBuf)
        {
            // Compares the address read back from the device (g_stParamNetWork) with the target
            // (g_stWorksNetWork). The comparison is exact and case-sensitive, so the read must
            // have run after the write for a match to mean anything. It returns 1 on a match; on a
            // mismatch it reports both values and returns DEF_E_ID_VERIFYERR.
            int ret = 0;
            if (g_stParamNetWork.strIpadr == g_stWorksNetWork.strIpadr)
            {
                ret = DEF_E_ID_OK;
            }
            else
            {
                // The message puts the device value before the works value. ReportProgress passes
                // INVOKE_STATUS_ERR in the percent-progress argument and the text as user state.
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![IP Addr::" + g_stParamNetWork.strIpadr + "," + g_stWorksNetWork.strIpadr + "]");
                ret = DEF_E_ID_VERIFYERR;
            }
            return ret;
        }
        /********************************************************************/
        /* サブネットマスク ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyNSM(string strInpBuf, ref string OutBuf)
        {
            int ret = 0;
            // String equality is ordinal, so two spellings of the same mask, for example one with
            // leading zeros in an octet, count as a mismatch.
            if (g_stParamNetWork.strSubnet == g_stWorksNetWork.strSubnet)
            {
                ret = DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![SubnetMask::" + g_stParamNetWork.strSubnet + "," + g_stWorksNetWork.strSubnet + "]");
                ret = DEF_E_ID_VERIFYERR;
            }
            return ret;
        }
        /********************************************************************/
        /* デフォルトゲートウェイ ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyNGW(string strInpBuf, ref string OutBuf)
        {
            int ret = 0;
            // Same exact string comparison for the gateway, with the device value first in the
            // error text.
            if (g_stParamNetWork.strGateway == g_stWorksNetWork.strGateway)
            {
                ret = DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![DefaultGateWay::" + g_stParamNetWork.strGateway + "," + g_stWorksNetWork.strGateway + "]");
                ret = DEF_E_ID_VERIFYERR;
            }
            return ret;
        }
        /********************************************************************/
        /* 入力分解能 ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyIPR(string strInpBuf, ref string OutBuf)
        {
            // Compares the polarity strings of the selected axis. The axis appears in the message
            // as a number, not as a frame letter.
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            if (g_stParamInpuresol[iAxis].strPol == g_stWorksInpuresol[iAxis].strPol)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![InputResol::Pol::Axis=" + iAxis.ToString() + "," + g_stParamInpuresol[iAxis].strPol + "," + g_stWorksInpuresol[iAxis].strPol + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 基準点設定 ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyREF(string strInpBuf, ref string OutBuf)
        {
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            // Compares the use-origin strings. iCmdWriteREF sent the numeric form, so a match
            // depends on both sides holding the same text.
            if (g_stParamInpuresol[iAxis].strUseOrg == g_stWorksInpuresol[iAxis].strUseOrg)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![UseOrigin::Axis=" + iAxis.ToString() + "," + g_stParamInpuresol[iAxis].strUseOrg + "," + g_stWorksInpuresol[iAxis].strUseOrg + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 出力データパラメータ ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyOPD(string strInpBuf, ref string OutBuf)
        {
            // Maps a 0-based frame index to a letter for the message: 0 is "A" and 15 is "P", so
            // the index must be below 16.
            string[] cFrame1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            if (g_stParamOutDat[iAxis].strOutDat == g_stWorksOutDat[iAxis].strOutDat)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![OutDat::Frame=" + cFrame1[iAxis] + "," + g_stParamOutDat[iAxis].strOutDat + "," + g_stWorksOutDat[iAxis].strOutDat + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 座標加算 ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyADD(string strInpBuf, ref string OutBuf)
        {
            string[] cFrame1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            // Compares the main sign of the selected frame's coordinate addition.
            if (g_stParamAxisAdd[iAxis].strMainSign == g_stWorksAxisAdd[iAxis].strMainSign)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![AxisAdd::MainSign::Frame=" + cFrame1[iAxis] + "," + g_stParamAxisAdd[iAxis].strMainSign + "," + g_stWorksAxisAdd[iAxis].strMainSign + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 比較値モード ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyCMS(string strInpBuf, ref string OutBuf)
        {
            string[] cFrame1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            // Compares group counts as strings, so the works value is checked in its 1-based text
            // form, not the 0-based number iCmdWriteCMS sent.
            if (g_stParamCompMde[iAxis].strKumi == g_stWorksCompMde[iAxis].strKumi)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![Comp::Kumi::Frame=" + cFrame1[iAxis] + "," + g_stParamCompMde[iAxis].strKumi + "," + g_stWorksCompMde[iAxis].strKumi + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 比較値データ(組数) ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyCMM(string strInpBuf, ref string OutBuf)
        {
            string[] cFrame1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            // Compares the step setting strings of the selected frame.
            if (g_stParamCompMde[iAxis].strDan == g_stWorksCompMde[iAxis].strDan)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![Comp::Dan::Frame=" + cFrame1[iAxis] + "," + g_stParamCompMde[iAxis].strDan + "," + g_stWorksCompMde[iAxis].strDan + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 比較値データ ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyCMV(string strInpBuf, ref string OutBuf)
        {
            string[] cFrame1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };
            // Names the four slots for the message, indexed by the 0-based iCnt.
            string[] cDan1 = new string[] { "C1", "C2", "C3", "C4" };
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            // Same 1-based to 0-based shift as iCmdWriteCMV, so both must run with the same
            // g_stCmdCntrl values.
            int iKumi = g_stCmdCntrl.iCmdSeqVal2 - 1;
            int iCnt = g_stCmdCntrl.iCmdSeqVal3 - 1;
            // dValue1 and dValue2 start unequal (0 and -1), so they only become equal after a case
            // below loads both.
            long dValue1 = 0;
            long dValue2 = -1;
            switch (iCnt)
            {
                case 0:    /* C1 */
                    dValue1 = g_stParamCompVal[iAxis, iKumi].C1;
                    dValue2 = g_stWorksCompVal[iAxis, iKumi].C1;
                    break;
                case 1:    /* C2 */
                    dValue1 = g_stParamCompVal[iAxis, iKumi].C2;
                    dValue2 = g_stWorksCompVal[iAxis, iKumi].C2;
                    break;
                case 2:    /* C3 */
                    dValue1 = g_stParamCompVal[iAxis, iKumi].C3;
                    dValue2 = g_stWorksCompVal[iAxis, iKumi].C3;
                    break;
                case 3:    /* C4 */
                    dValue1 = g_stParamCompVal[iAxis, iKumi].C4;
                    dValue2 = g_stWorksCompVal[iAxis, iKumi].C4;
                    break;
                default:
                    break;
            }
            // Compares the longs directly. For frame index 2, slot C3, device 100 and target 120,
            // the message reads Verify Error![Comp::Val::Frame=C,C3,100,120].
            if (dValue1 == dValue2)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![Comp::Val::Frame=" + cFrame1[iAxis] + "," + cDan1[iCnt] + "," + dValue1.ToString() + "," + dValue2.ToString() + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* IO機能 ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyIOF(string strInpBuf, ref string OutBuf)
        {
            // Message labels: two module names, so iCmdSeqVal1 must be 0 or 1 here, plus IN/OUT
            // and eight bit names.
            string[] cFrame1 = new string[] { "IO1", "IO2" };
            string[] cDan1 = new string[] { "IN", "OUT" };
            string[] cDan2 = new string[] { "B0", "B1", "B2", "B3", "B4", "B5", "B6", "B7" };
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            int iIoKind = g_stCmdCntrl.iCmdSeqVal2;
            int iBitNum = g_stCmdCntrl.iCmdSeqVal3;
            // "X" and "Z" differ, so the result is only a match once a case below has loaded both
            // values.
            string cValue1 = "X";
            string cValue2 = "Z";
            // Same table choice as iCmdWriteIOF: 0 selects the input tables and any other value
            // the output tables.
            if (0 == iIoKind)
            {
                switch (iBitNum)
                {
                    case 0:    /* B0 */
                        cValue1 = g_stParamIN_IOM[iAxis].B0;
                        cValue2 = g_stWorksIN_IOM[iAxis].B0;
                        break;
                    case 1:    /* B1 */
                        cValue1 = g_stParamIN_IOM[iAxis].B1;
                        cValue2 = g_stWorksIN_IOM[iAxis].B1;
                        break;
                    case 2:    /* B2 */
                        cValue1 = g_stParamIN_IOM[iAxis].B2;
                        cValue2 = g_stWorksIN_IOM[iAxis].B2;
                        break;
                    case 3:    /* B3 */
                        cValue1 = g_stParamIN_IOM[iAxis].B3;
                        cValue2 = g_stWorksIN_IOM[iAxis].B3;
                        break;
                    case 4:    /* B4 */
                        cValue1 = g_stParamIN_IOM[iAxis].B4;
                        cValue2 = g_stWorksIN_IOM[iAxis].B4;
                        break;
                    case 5:    /* B5 */
                        cValue1 = g_stParamIN_IOM[iAxis].B5;
                        cValue2 = g_stWorksIN_IOM[iAxis].B5;
                        break;
                    case 6:    /* B6 */
                        cValue1 = g_stParamIN_IOM[iAxis].B6;
                        cValue2 = g_stWorksIN_IOM[iAxis].B6;
                        break;
                    case 7:    /* B7 */
                        cValue1 = g_stParamIN_IOM[iAxis].B7;
                        cValue2 = g_stWorksIN_IOM[iAxis].B7;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (iBitNum)
                {
                    case 0:    /* B0 */
                        cValue1 = g_stParamOUTIOM[iAxis].B0;
                        cValue2 = g_stWorksOUTIOM[iAxis].B0;
                        break;
                    case 1:    /* B1 */
                        cValue1 = g_stParamOUTIOM[iAxis].B1;
                        cValue2 = g_stWorksOUTIOM[iAxis].B1;
                        break;
                    case 2:    /* B2 */
                        cValue1 = g_stParamOUTIOM[iAxis].B2;
                        cValue2 = g_stWorksOUTIOM[iAxis].B2;
                        break;
                    case 3:    /* B3 */
                        cValue1 = g_stParamOUTIOM[iAxis].B3;
                        cValue2 = g_stWorksOUTIOM[iAxis].B3;
                        break;
                    case 4:    /* B4 */
                        cValue1 = g_stParamOUTIOM[iAxis].B4;
                        cValue2 = g_stWorksOUTIOM[iAxis].B4;
                        break;
                    case 5:    /* B5 */
                        cValue1 = g_stParamOUTIOM[iAxis].B5;
                        cValue2 = g_stWorksOUTIOM[iAxis].B5;
                        break;
                    case 6:    /* B6 */
                        cValue1 = g_stParamOUTIOM[iAxis].B6;
                        cValue2 = g_stWorksOUTIOM[iAxis].B6;
                        break;
                    case 7:    /* B7 */
                        cValue1 = g_stParamOUTIOM[iAxis].B7;
                        cValue2 = g_stWorksOUTIOM[iAxis].B7;
                        break;
                    default:
                        break;
                }
            }
            // Compares the stored function text, so "1f" and "1F" differ here even though
            // iCmdWriteIOF sends the same code for both.
            if (cValue1 == cValue2)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                // Example: module 1, output side, bit 3 gives the labels IO2,OUT,B3, followed by
                // the device and works text.
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![IO Function::" + cFrame1[iAxis] + "," + cDan1[iIoKind] + "," + cDan2[iBitNum] + "," + cValue1 + "," + cValue2 + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* プリセットデータ ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyPSS(string strInpBuf, ref string OutBuf)
        {
            string[] cFrame1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P" };
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            // Compares the raw long presets; neither side is scaled in this method.
            if (g_stParamPreset[iAxis].PresetVal == g_stWorksPreset[iAxis].PresetVal)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![PresetVal::Val::Frame=" + cFrame1[iAxis] + "," + g_stParamPreset[iAxis].PresetVal.ToString() + "," + g_stWorksPreset[iAxis].PresetVal.ToString() + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* マスタープリセットデータ ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyMCV(string strInpBuf, ref string OutBuf)
        {
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            // The device side was rounded to 1/10000 units by iCmdReadMCV, so device text 1.2345
            // is stored as 12345 and matches a works value of 12345.
            if (g_stParamMPreset[iAxis].MPresetVal == g_stWorksMPreset[iAxis].MPresetVal)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![MasterPresetVal::Val::Axis=" + iAxis.ToString() + "," + g_stParamMPreset[iAxis].MPresetVal.ToString() + "," + g_stWorksMPreset[iAxis].MPresetVal.ToString() + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /// <summary>
        /// Checks the master preset offset of the selected axis the same way; the message labels it
        /// MasterPresetVal::Offset.
        /// </summary>
        private int iCmdVerifyMCO(string strInpBuf, ref string OutBuf)
        {
            int iAxis = g_stCmdCntrl.iCmdSeqVal1;
            if (g_stParamMPreset[iAxis].MOffsetVal == g_stWorksMPreset[iAxis].MOffsetVal)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![MasterPresetVal::Offset::Axis=" + iAxis.ToString() + "," + g_stParamMPreset[iAxis].MOffsetVal.ToString() + "," + g_stWorksMPreset[iAxis].MOffsetVal.ToString() + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 表示単位 ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyUNI(string strInpBuf, ref string OutBuf)
        {
            // Compares the one-character unit text stored by iCmdReadUNI with the works string.
            if (g_stParamOther.UNT == g_stWorksOther.UNT)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![Unit::" + g_stParamOther.UNT + "," + g_stWorksOther.UNT + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* MACアドレス ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyMAC(string strInpBuf, ref string OutBuf)
        {
            // Depends on iCmdReadMAC having removed the NUL padding. The comparison is
            // case-sensitive, so letters must match in case.
            if (g_stParamMachineInfo.MAC == g_stWorksMachineInfo.MAC)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![Mac Addr::" + g_stParamMachineInfo.MAC + "," + g_stWorksMachineInfo.MAC + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* 製造番号 ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifySER(string strInpBuf, ref string OutBuf)
        {
            // Compares the NUL-trimmed serial number read back with the works value, exactly and
            // case-sensitively.
            if (g_stParamMachineInfo.SER == g_stWorksMachineInfo.SER)
            {
                return DEF_E_ID_OK;
            }
            else
            {
                backgroundWorker1.ReportProgress(
                     (Int32)INVOKE_STATUS.INVOKE_STATUS_ERR, "Verify Error![SerialNumber::" + g_stParamMachineInfo.SER + "," + g_stWorksMachineInfo.SER + "]");
                return DEF_E_ID_VERIFYERR;
            }
        }
        /********************************************************************/
        /* プログラムバージョン ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyVER(string strInpBuf, ref string OutBuf)
        {
            /* バージョン情報はベリファイの対象外 問答無用でOK*/
            return DEF_E_ID_OK;
        }
        /********************************************************************/
        /* 制御用システムバージョン ベリファイ                                          */
        /********************************************************************/
        private int iCmdVerifyIVE(string strInpBuf, ref string OutBuf)
        {
            /* バージョン情報はベリファイの対象外 問答無用でOK*/
            return DEF_E_ID_OK;
        }

    }
}
