/*
 * Builds short ASCII command strings for a device and runs query/reply exchanges over a network
 * stream, storing the parsed replies in form-level parameter tables. Each MakeSetCmd/MakeGetCmd
 * method copies a fixed template into the caller's buffer from index 0, overwrites single bytes
 * with slot, sign and digit characters, and returns how many bytes to send. The iCmdRead methods
 * first clear the shared bySendData, build a query into it, and pass it to iSubSendRecvCmd. That
 * method writes the query to objStm, does one read into byRecvData and sorts the reply into a
 * result code. On success the read methods cut fixed byte offsets out of byRecvData, check them
 * and store them, using the slot, group and bit values the caller must first set in
 * g_stCmdCntrl.iCmdSeqVal1..3.
 */
using System;
using System.Text;
using System.Windows.Forms;

using System.Net.Sockets;
using System.Xml.Linq;
using System.Globalization;
using System.Windows.Forms.VisualStyles;

namespace MG80ParameterTransferTool
{
    public partial class Form1 : Form
    {
        /***
        # -------------------------------------
        # ADD : serial or analog Encoder main subsidiary link
        # -------------------------------------
        ADD+ = +1+1
        ***/
        private Int32 MakeSetCmdADD(Int32 a_iSlot, Int32 a_iPol1, Int32 a_iAxis1, Int32 a_iPol2, Int32 a_iAxis2, ref Byte[] byOutBuf)
        {
            // Byte layout of the template: index 6 gets the slot character, 10 the main sign, 14
            // the main axis character, 17 the sub sign and 21 the sub axis character; every other
            // template character is sent unchanged. Example: slot 5, pol1 0, axis1 3, pol2 1,
            // axis2 12 gives "ADD[C05S]=+[C03A]-[C0CA]", 24 bytes.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("ADD[C00S]=+[C00A]+[C00A]");
            Int32 iLen = byTmp.Length;

            // Values 0 to 9 become '0' to '9' and values 10 to 15 become 'A' to 'F' (11 gives
            // 'B'); every slot, gauge and axis field in these builders uses this same rule.
            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');
            // Polarity 0 gives '+'; any other value, including 1 or -1, gives '-'.
            byTmp[10] = (a_iPol1 == 0) ? (Byte)('+') : (Byte)('-');
            byTmp[14] = a_iAxis1 >= 10 ? (Byte)((a_iAxis1 - 10) + 'A') : (Byte)(a_iAxis1 + '0');

            // If either sub argument is -1, the whole second sign-and-axis group is dropped
            // instead of being filled in.
            if ((a_iPol2 == -1) || (a_iAxis2 == -1))
            {
                // These bytes are zeroed, but only the first 17 bytes are copied out, so they
                // never reach byOutBuf.
                byTmp[17] = 0x00;
                byTmp[18] = 0x00;
                byTmp[19] = 0x00;
                byTmp[20] = 0x00;
                byTmp[21] = 0x00;
                byTmp[22] = 0x00;
                byTmp[23] = 0x00;
                // Seventeen bytes end the command right after the main axis group. With slot 5,
                // pol1 0 and axis1 3 the command is "ADD[C05S]=+[C03A]".
                iLen = 17;
            }
            else
            {
                byTmp[17] = (a_iPol2 == 0) ? (Byte)('+') : (Byte)('-');
                byTmp[21] = a_iAxis2 >= 10 ? (Byte)((a_iAxis2 - 10) + 'A') : (Byte)(a_iAxis2 + '0');
            }

            // byOutBuf must hold at least iLen bytes or Array.Copy throws. Bytes past iLen are
            // left as they were, and the send log prints the whole buffer, so the read methods
            // clear bySendData before building into it.
            Array.Copy(byTmp, 0, byOutBuf, 0, iLen);   //データをコマンドバインド
            return (iLen);
        }

        private Int32 MakeGetCmdADD(Int32 a_iSlot, ref Byte[] byOutBuf)
        {
            // Query form: the template ends in '?' and only the slot byte is patched. Slot 3 gives
            // "ADD[C03S]?", 10 bytes.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("ADD[C00S]?");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------------
        # CMS : set CMSフォーマット
        # -------------------------------------
        CMS^ = 1__
        ***/
        private Int32 MakeSetCmdCMS(Int32 a_iSlot, Int32 a_iKumiNum, ref Byte[] byOutBuf)
        {
            // Index 10 takes a_iKumiNum + '1', so a zero-based group is sent as a one-based digit:
            // group 0 gives '1' and group 7 gives '8'. Slot 2 with group 0 gives "CMS[C02S]=1".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("CMS[C00S]=1");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');
            byTmp[10] = (Byte)(a_iKumiNum + '1');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        private Int32 MakeGetCmdCMS(Int32 a_iSlot, ref Byte[] byOutBuf)
        {
            // Queries the group setting of one slot. Slot 12 gives "CMS[C0CS]?".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("CMS[C00S]?");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------------
        # CMM : set compensation mode (backlash and inclination)
        # -------------------------------------
        CMM%%^	=0_
        ***/
        private Int32 MakeSetCmdCMM(Int32 a_iSlot, Int32 a_iStepMode, ref Byte[] byOutBuf)
        {
            // The step mode is written as a plain digit ('0' + value), unlike the group in CMS,
            // which is shifted by one. Mode 2 on slot 1 gives "CMM[C01S]=2". iCmdReadCMM accepts
            // only eCOMP_Mode0, eCOMP_Mode2 and eCOMP_Mode4 back from the device.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("CMM[C00S]=0");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');
            byTmp[10] = (Byte)(a_iStepMode + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        private Int32 MakeGetCmdCMM(Int32 a_iSlot, ref Byte[] byOutBuf)
        {
            // Queries the step mode of one slot; the reply digit is read at index 10 by
            // iCmdReadCMM.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("CMM[C00S]?");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------------
        # CMV : set compensation values
        # -------------------------------------
        CMV%%^1,1=±*****
        ***/
        private Int32 MakeSetCmdCMV(Int32 a_iSlot, Int32 a_iKumiNum, Int32 a_iStepNum, Int32 a_iThreshVal, ref Byte[] byOutBuf)
        {
            Int32 iLen;
            long abs_v;
            double kakedo_double;
            string kakedo01;
            // Template positions: 6 is the slot, 9 the group and 11 the step (both turned from
            // zero-based arguments into one-based digits), and 13 the sign. The magnitude text is
            // appended after these 14 bytes.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("CMV[C00S]1,1=+");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');
            byTmp[9] = (Byte)(a_iKumiNum + '1');
            byTmp[11] = (Byte)(a_iStepNum + '1');
            byTmp[13] = a_iThreshVal >= 0 ? (Byte)('+') : (Byte)('-');
            // The fixed 14-byte head goes to byOutBuf[0..13]; the number is written from offset 14
            // onward.
            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //SEND FIRST HALF
            iLen = byTmp.Length;

            // The threshold is in ten-thousandths. Its absolute value is divided by 10000 and
            // printed with four decimals using ci. Example: -12345 gives "1.2345", so slot 1,
            // group 0, step 1 builds "CMV[C01S]1,2=-1.2345", 20 bytes; 7 would give "0.0007".
            abs_v = a_iThreshVal >= 0 ? a_iThreshVal : -1 * a_iThreshVal;
            kakedo_double = (double)abs_v / 10000;
            kakedo01 = kakedo_double.ToString("0.0000", ci);
            Byte[] byTmp2 = System.Text.Encoding.ASCII.GetBytes(kakedo01);
            Array.Copy(byTmp2, 0, byOutBuf, iLen, byTmp2.Length);//SEND SECOND HALF
            iLen += byTmp2.Length;

            return (iLen);
        }

        private Int32 MakeGetCmdCMV(Int32 a_iSlot, Int32 a_iKumiNum, Int32 a_iStepNum, ref Byte[] byOutBuf)
        {
            // Same group and step shift as the set form. iCmdReadCMV passes zero-based values, so
            // its one-based sequence values come back unchanged here.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("CMV[C00S]1,1?");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');
            byTmp[9] = (Byte)(a_iKumiNum + '1');
            byTmp[11] = (Byte)(a_iStepNum + '1');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //送信完了する文をバインド
            return (byTmp.Length);
        }

        /***
         # -------------------------------
         # IOF : I/O機能設定
         # -------------------------------
         IOF[T0I0]=0
         ***/
        private Int32 MakeSetCmdIOF(Int32 a_iIoNum, Int32 a_iIoKind, Int32 a_iBitNum, Int32 a_iFunc, ref Byte[] byOutBuf)
        {
            // Index 5 takes the I/O number, 6 'I' for kind 0 and 'O' for any other kind, 7 the bit
            // number, and 10 the function code. Example: I/O 1, kind 0, bit 3, function 12 gives
            // "IOF[T1I3]=C", provided eIOFuncIN_KIND_MAX is above 12.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("IOF[T0I0]=0");

            byTmp[5] = (Byte)(a_iIoNum + '0');
            byTmp[6] = (a_iIoKind == 0) ? (Byte)('I') : (Byte)('O');
            byTmp[7] = (Byte)(a_iBitNum + '0');

            if (a_iIoKind == 0) //Input
            {
                // Input codes 0 to 9 are sent as digits, codes from 10 up to eIOFuncIN_KIND_MAX -
                // 1 as letters from 'A', and anything at or above the maximum as 'X'.
                byTmp[10] = (a_iFunc <= 9) ? (Byte)(a_iFunc + '0') :
                    (a_iFunc < eIOFuncIN_KIND_MAX) ? (Byte)((a_iFunc - 10) + 'A') : (Byte)('X');
            }
            else  //Output
            {
                // Output codes below eIOFuncOUT_KIND_MAX are sent as '0' + code with no letter
                // step; codes at or above the maximum become 'X'.
                byTmp[10] = (a_iFunc < eIOFuncOUT_KIND_MAX) ? (Byte)(a_iFunc + '0') : (Byte)('X');
            }

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        private Int32 MakeGetCmdIOF(Int32 a_iIoNum, Int32 a_iIoKind, Int32 a_iBitNum, ref Byte[] byOutBuf)
        {
            // Queries the function of one bit. I/O 0, kind 1, bit 7 gives "IOF[T0O7]?".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("IOF[T0I0]?");

            byTmp[5] = (Byte)(a_iIoNum + '0');
            byTmp[6] = (a_iIoKind == 0) ? (Byte)'I' : (Byte)'O';
            byTmp[7] = (Byte)(a_iBitNum + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
         # -------------------------------
         # PSS
         # -------------------------------
        PSS^=±********
         ***/
        private Int32 MakeSetCmdPSS(Int32 a_iSlot, Int32 a_iPresetVal, ref Byte[] byOutBuf)
        {
            Int32 iLen;
            long abs_v;
            double preset_double;
            string preset01;
            // Builds an 11-byte head "PSS[C0xS]=" plus a sign, then appends the magnitude.
            // Example: slot 0 with preset 250000 gives "PSS[C00S]=+25.0000".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("PSS[C00S]=+");


            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');
            byTmp[10] = a_iPresetVal >= 0 ? (Byte)('+') : (Byte)('-');
            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //送信完了する文をバインド送信完了
            iLen = byTmp.Length;

            // Same ten-thousandths scaling as CMV. iCmdReadPSS reverses it by multiplying the
            // parsed reply by 10000.
            abs_v = a_iPresetVal >= 0 ? a_iPresetVal : -1 * a_iPresetVal;
            preset_double = (double)abs_v / 10000;
            preset01 = preset_double.ToString("0.0000", ci);
            Byte[] byTmp2 = System.Text.Encoding.ASCII.GetBytes(preset01);
            Array.Copy(byTmp2, 0, byOutBuf, iLen, byTmp2.Length);//SEND SECOND HALF
            iLen += byTmp2.Length;

            return (iLen);
        }

        private Int32 MakeGetCmdPSS(Int32 a_iSlot, ref Byte[] byOutBuf)
        {
            // Queries the preset of one slot; iCmdReadPSS parses the reply from byte 10.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("PSS[C00S]?");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # MCV Preset
        # -------------------------------
        MCV^=±********
        ***/
        private Int32 MakeSetCmdMCV(Int32 a_iGuage, Int32 a_iPresetVal, ref Byte[] byOutBuf)
        {
            Int32 iLen;
            long abs_v;
            double preset_double;
            string preset01;
            // Uses a gauge number in the slot position and a template ending in 'A' instead of
            // 'S'. Example: gauge 10 with value -5 gives "MCV[C0AA]=-0.0005".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("MCV[C00A]=+");

            byTmp[6] = a_iGuage >= 10 ? (Byte)((a_iGuage - 10) + 'A') : (Byte)(a_iGuage + '0');
            byTmp[10] = a_iPresetVal >= 0 ? (Byte)('+') : (Byte)('-');
            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //送信完了する文をバインド送信完了
            iLen = byTmp.Length;

            abs_v = a_iPresetVal >= 0 ? a_iPresetVal : -1 * a_iPresetVal;
            preset_double = (double)abs_v / 10000;
            preset01 = preset_double.ToString("0.0000", ci);
            Byte[] byTmp2 = System.Text.Encoding.ASCII.GetBytes(preset01);
            Array.Copy(byTmp2, 0, byOutBuf, iLen, byTmp2.Length);//SEND SECOND HALF
            iLen += byTmp2.Length;

            return (iLen);
        }

        private Int32 MakeGetCmdMCV(Int32 a_iGuage, ref Byte[] byOutBuf)
        {
            // Queries one gauge's preset. Gauge 4 gives "MCV[C04A]?".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("MCV[C00A]?");

            byTmp[6] = a_iGuage >= 10 ? (Byte)((a_iGuage - 10) + 'A') : (Byte)(a_iGuage + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------
         # MCO Offset
         # -------------------------------
        MCO^=±********
        ***/
        private Int32 MakeSetCmdMCO(Int32 a_iGuage, Int32 a_iOffsetVal, ref Byte[] byOutBuf)
        {
            Int32 iLen;
            long abs_v;
            double preset_double;
            string preset01;
            // Same layout and scaling as MCV with a different mnemonic. Offset 12345 on gauge 0
            // gives "MCO[C00A]=+1.2345".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("MCO[C00A]=+");

            byTmp[6] = a_iGuage >= 10 ? (Byte)((a_iGuage - 10) + 'A') : (Byte)(a_iGuage + '0');
            byTmp[10] = a_iOffsetVal >= 0 ? (Byte)('+') : (Byte)('-');
            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //送信完了する文をバインド送信完了
            iLen = byTmp.Length;

            abs_v = a_iOffsetVal >= 0 ? a_iOffsetVal : -1 * a_iOffsetVal;
            preset_double = (double)abs_v / 10000;
            preset01 = preset_double.ToString("0.0000", ci);
            Byte[] byTmp2 = System.Text.Encoding.ASCII.GetBytes(preset01);
            Array.Copy(byTmp2, 0, byOutBuf, iLen, byTmp2.Length);//SEND SECOND HALF
            iLen += byTmp2.Length;

            return (iLen);
        }

        private Int32 MakeGetCmdMCO(Int32 a_iGuage, ref Byte[] byOutBuf)
        {
            // Queries one gauge's offset in the same 10-byte form as the other gauge queries.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("MCO[C00A]?");

            byTmp[6] = a_iGuage >= 10 ? (Byte)((a_iGuage - 10) + 'A') : (Byte)(a_iGuage + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # PAU :
        # -------------------------------
        PAU^=0
        ***/
        private Int32 MakeSetCmdPAU(Int32 a_iSlot, Int32 a_iPAUSE, ref Byte[] byOutBuf)
        {
            // The pause value is written as '0' + value at index 10, so value 1 on slot 3 gives
            // "PAU[C03S]=1".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("PAU[C00S]=0");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');
            byTmp[10] = (Byte)(a_iPAUSE + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        private Int32 MakeGetCmdPAU(Int32 a_iSlot, ref Byte[] byOutBuf)
        {
            // Queries one slot's pause setting. Slot 0 gives "PAU[C00S]?".
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("PAU[C00S]?");

            byTmp[6] = a_iSlot >= 10 ? (Byte)((a_iSlot - 10) + 'A') : (Byte)(a_iSlot + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        UNT^=0
        ***/
        private Int32 MakeSetCmdUNT(Int32 a_iUnit, ref Byte[] byOutBuf)
        {
            // Takes no slot: the unit digit goes to index 4, so unit 1 gives "UNT=1", 5 bytes.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("UNT=0");

            byTmp[4] = (Byte)(a_iUnit + '0');

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        private Int32 MakeGetCmdUNT(ref Byte[] byOutBuf)
        {
            // Fixed 4-byte unit query.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("UNT?");

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # MAC :
        # -------------------------------
        MAC^=xxxxxx
        ***/
        private Int32 MakeSetCmdMAC(String a_strMacAdr, ref Byte[] byOutBuf)
        {
            Int32 iLen;
            // Sends "MAC=" followed by the string's bytes as given. Encoding.ASCII turns non-ASCII
            // characters into '?', a null string throws, and the length returned is 4 plus the
            // string length.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("MAC=");
            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //SEND HALF
            iLen = byTmp.Length;

            Byte[] byTmp2 = System.Text.Encoding.ASCII.GetBytes(a_strMacAdr);
            Array.Copy(byTmp2, 0, byOutBuf, iLen, byTmp2.Length);//SEND REST HALF
            iLen += byTmp2.Length;

            return (iLen);
        }

        /// <summary>
        /// Fixed 4-byte query with no parameters.
        /// </summary>
        private Int32 MakeGetCmdMAC(ref Byte[] byOutBuf)
        {
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("MAC?");

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # SER : シリアルナンバー
        # -------------------------------
         SER^=xxxxxxx
        ***/
        private Int32 MakeSetCmdSER(String a_strSerialNum, ref Byte[] byOutBuf)
        {
            Int32 iLen;
            // Same two-part build as MAC: a 4-byte "SER=" head plus the serial text. "1234567"
            // gives 11 bytes.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("SER=");
            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //SEND FIRST HALF
            iLen = byTmp.Length;

            Byte[] byTmp2 = System.Text.Encoding.ASCII.GetBytes(a_strSerialNum);
            Array.Copy(byTmp2, 0, byOutBuf, iLen, byTmp2.Length);//SEND SECOOND HALF
            iLen += byTmp2.Length;

            return (iLen);
        }

        private Int32 MakeGetCmdSER(ref Byte[] byOutBuf)
        {
            // Fixed 4-byte serial number query.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("SER?");

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # SAV
        # -------------------------------
        SAV
        ***/
        private Int32 MakeSetCmdSAV(ref Byte[] byOutBuf)
        {

            // A 3-byte command with no arguments and no '=' or '?'.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("SAV");

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //送信完了する文をバインド送信完了
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # INI
        # -------------------------------
        INI^=0
        ***/
        private Int32 MakeSetCmdINI(ref Byte[] byOutBuf)
        {

            // Always sends the fixed text "INI=0"; the method takes no value.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("INI=0");

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //送信完了する文をバインド送信完了
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # VER READY
        # -------------------------------
        VER?
        ***/
        private Int32 MakeGetCmdVER(ref Byte[] byOutBuf)
        {
            // Fixed 4-byte query with no parameters.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("VER?");

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        /***
        # -------------------------------
        # IVE?
        # -------------------------------
        IVE?
        ***/
        private Int32 MakeGetCmdIVE(ref Byte[] byOutBuf)
        {
            // Fixed 4-byte query, built the same way as the VER query.
            Byte[] byTmp = System.Text.Encoding.ASCII.GetBytes("IVE?");

            Array.Copy(byTmp, 0, byOutBuf, 0, byTmp.Length);   //データをコマンドバインド
            return (byTmp.Length);
        }

        //送信機能
        private Int32 iSubSendRecvCmd(Byte[] bySendBuf, Int32 iSendLen)
        {
            // Returns DEF_E_ID_OK, DEF_E_ID_RESERR, DEF_E_ID_RESLENERR or DEF_E_ID_IRREG.
            // byRecvData stays filled with the reply, and the calling read methods parse it
            // straight after.
            Int32 iRsult = 0;

            try
            {
                //指定した文字列をサーバに送信
                objStm.Write(bySendBuf, 0, iSendLen);
                // The log decodes the whole bySendBuf, not only iSendLen bytes, so leftover bytes
                // from an earlier longer command would show up in the log if the buffer were not
                // cleared first.
                backgroundWorker1.ReportProgress(-1, "[Send]" + System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(bySendBuf) + "\r\n");

                //受信データをクリア
                objSck.ReceiveTimeout = 1000;
                // Zeroing the receive buffer makes every byte past the new reply 0. The read
                // methods rely on this when they decode fixed 32-byte windows and trim '\0'.
                Array.Clear(byRecvData, 0, byRecvData.Length);
                // One Read with the 1000 ms ReceiveTimeout set above. If nothing arrives in time
                // the read throws and the catch returns DEF_E_ID_IRREG. Only what this single call
                // returns is checked; no loop gathers more.
                Int32 iRetLen = objStm.Read(byRecvData, 0, byRecvData.Length);

                //データ受信処理
                if (iRetLen >= 5)
                {
                    // The whole buffer is decoded, and "ERR" anywhere in it marks a device error;
                    // any other reply of at least 5 bytes counts as OK and is logged.
                    string _strRecv = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byRecvData);

                    iRsult = (_strRecv.IndexOf("ERR") < 0) ? DEF_E_ID_OK : DEF_E_ID_RESERR;
                    backgroundWorker1.ReportProgress(-1, "[Recv]" + _strRecv + "\r\n");
                }
                else
                {
                    // Fewer than 5 bytes, including 0 when the peer has closed the connection,
                    // gives DEF_E_ID_RESLENERR.
                    iRsult = DEF_E_ID_RESLENERR;
                }
            }
            catch
            {
                // Any exception from the write, the timed read or the progress report ends here as
                // DEF_E_ID_IRREG.
                iRsult = DEF_E_ID_IRREG;
            }

            return (iRsult);
        }      

        //送信処理 NIP?
        private Int32 iCmdReadNIP(string strInpBuf, ref string OutBuf)
        {
            // Sends the NIP query and, on DEF_E_ID_OK, stores the reply text from byte 4 onward as
            // the IP address. On any other result g_stParamNetWork is left unchanged.
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];
            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdNIP(ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                // Copies bytes 4 to 35 of the reply, so byRecvData must hold at least 36 bytes or
                // Array.Copy throws, and this method does not catch it.
                Array.Copy(byRecvData, 4, byTmp, 0, byTmp.Length);
                string strData = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp);  //データ取り出し
                // Only NUL padding is trimmed; any other trailing characters in the reply stay in
                // the stored string.
                strData = strData.TrimEnd('\0');
               
                g_stParamNetWork.strIpadr = strData;
            }
           
            return (iResult);
        }

        //送信処理 NSM?
        private Int32 iCmdReadNSM(string strInpBuf, ref string OutBuf)
        {
            // Same exchange and 32-byte window at offset 4 as the NIP read, but the result goes to
            // strSubnet.
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];
            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdNSM(ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 4, byTmp, 0, byTmp.Length);
                string strData = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp);  //データ取り出し
                strData = strData.TrimEnd('\0');

                g_stParamNetWork.strSubnet = strData;
            }

            return (iResult);
        }

        //送信処理 NGW?
        private Int32 iCmdReadNGW(string strInpBuf, ref string OutBuf)
        {
            // Same exchange and 32-byte window at offset 4 as the NIP read, but the result goes to
            // strGateway.
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];
            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdNGW(ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 4, byTmp, 0, byTmp.Length);
                string strData = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp);  //データ取り出し
                strData = strData.TrimEnd('\0');

                g_stParamNetWork.strGateway = strData;
            }

            return (iResult);
        }


        //送信処理 IPR^=
        private Int32 iCmdReadIPR(string strInpBuf, ref string OutBuf)   //IPR^番号応答
        {
            // The slot comes from g_stCmdCntrl.iCmdSeqVal1, which must be set before the call. It
            // picks both the queried slot and the g_stParamInpuresol entry that gets updated.
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];

            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdIPR(iSlotNo, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                // Reply byte 10 must be '+' or '-'; anything else, including a zero byte from a
                // short reply, gives DEF_E_ID_PARAMERR.
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                string strPol = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                if ((strPol == "+") || (strPol == "-"))
                {
                    Array.Clear(byTmp, 0, byTmp.Length);
                    // Byte 11 is read as one decimal digit. A non-digit makes Int32.Parse throw,
                    // and nothing in this method catches that.
                    Array.Copy(byRecvData, 11, byTmp, 0, 1);
                    string strPso = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                    Int32 _inpResol = System.Int32.Parse(strPso);
                    // Sign and resolution are stored together only when the digit lies from
                    // eIPRResol_0_1 through eIPRResol10_0; otherwise the entry is left unchanged
                    // and DEF_E_ID_PARAMERR is returned.
                    if ((_inpResol >= eIPRResol_0_1) && (_inpResol <= eIPRResol10_0))
                    {
                        g_stParamInpuresol[iSlotNo].strPol = strPol.Trim();
                        g_stParamInpuresol[iSlotNo].strResol = strPso.Trim();
                    }
                    else
                    {
                        iResult = DEF_E_ID_PARAMERR;
                    }
                }
                else
                {
                    iResult = DEF_E_ID_PARAMERR;
                }
            }

            return (iResult);
        }

        //送信処理 REF^=
        private Int32 iCmdReadREF(string strInpBuf, ref string OutBuf)   //REF^番号応答
        {
            // Reads one digit at reply byte 10 for the slot in iCmdSeqVal1. A single parsed digit
            // cannot be negative, so only the upper bound eUseOrg_ON is checked; a non-digit
            // throws from Int32.Parse.
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];

            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdREF(iSlotNo, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                string strRef = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                Int32 _refUse = System.Int32.Parse(strRef);
                if (_refUse <= eUseOrg_ON)
                {
                    g_stParamInpuresol[iSlotNo].strUseOrg = strRef.Trim();
                }
                else
                {
                    iResult = DEF_E_ID_PARAMERR;
                }
            }

            return (iResult);
        }

        //送信処理 OPD^=
        private Int32 iCmdReadOPD(string strInpBuf, ref string OutBuf)   //OPD^番号応答
        {
            // Same one-digit read at byte 10. Values below eDISPKind_MAX are stored in
            // g_stParamOutDat for the slot; others give DEF_E_ID_PARAMERR.
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];

            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdOPD(iSlotNo, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                string strOpd = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                Int32 _iCmpGet = System.Int32.Parse(strOpd);
                if (_iCmpGet < eDISPKind_MAX)
                {
                    g_stParamOutDat[iSlotNo].strOutDat = strOpd.Trim();
                }
                else
                {
                    iResult = DEF_E_ID_PARAMERR;
                }
            }

            return (iResult);
        }

        //送信処理 ADD^=
        private Int32 iCmdReadADD(string strInpBuf, ref string OutBuf)   //ADD^番号応答
        {
            // Reads four reply bytes: 10 is the main sign, 11 the main axis as a hex digit, 12 the
            // sub sign and 13 the sub axis. Example: bytes "+3-C" there store main "+","3" and sub
            // "-","C".
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];

            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdADD(iSlotNo, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                string strPol = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                if ((strPol == "+") || (strPol == "-"))
                {
                    Array.Clear(byTmp, 0, byTmp.Length);
                    Array.Copy(byRecvData, 11, byTmp, 0, 1);
                    string strPso = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                    int iHex;
                    // Base-16 parsing accepts 0 to 9 and a to f in either case, so one character
                    // gives 0 to 15; any other character throws FormatException, which is not
                    // caught here.
                    iHex = System.Convert.ToInt32(strPso, 16);
                    if (iHex < 0x10)
                    {
                        g_stParamAxisAdd[iSlotNo].strMainSign = strPol.Trim();
                        g_stParamAxisAdd[iSlotNo].strMainAxis = strPso.Trim();
                    }
                    else
                    {
                        iResult = DEF_E_ID_PARAMERR;
                        return (iResult);
                    }
                }
                else
                {
                    iResult = DEF_E_ID_PARAMERR;
                    return (iResult);
                }

                Array.Clear(byTmp, 0, byTmp.Length);
                // The sub group is parsed only after the main fields are stored, so a bad sub axis
                // returns DEF_E_ID_PARAMERR with the main fields already updated.
                Array.Copy(byRecvData, 12, byTmp, 0, 1);
                string strSpol = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                if ((strSpol == "+") || (strSpol == "-"))
                {
                    Array.Clear(byTmp, 0, byTmp.Length);
                    Array.Copy(byRecvData, 13, byTmp, 0, 1);
                    string strSpso = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                    int iHex;
                    iHex = System.Convert.ToInt32(strSpso, 16);
                    if (iHex < 0x10)
                    {
                        g_stParamAxisAdd[iSlotNo].strSubSign = strSpol.Trim();
                        g_stParamAxisAdd[iSlotNo].strSubAxis = strSpso.Trim();
                    }
                    else
                    {
                        iResult = DEF_E_ID_PARAMERR;
                        return (iResult);
                    }
                }
                else
                {
                    // Without a sign at byte 12 (for example a zero byte after a reply with only a
                    // main axis) the sub fields are set to " " and "0", and the result stays OK.
                    g_stParamAxisAdd[iSlotNo].strSubSign = " ";
                    g_stParamAxisAdd[iSlotNo].strSubAxis = "0";
                }
            }

            return (iResult);
        }

        //送信処理 CMS^＝
        private Int32 iCmdReadCMS(string strInpBuf, ref string OutBuf)
        {
            // Reads the group digit at reply byte 10 for the slot in iCmdSeqVal1. It is stored as
            // text only when it lies from eCOMP_Kumi1 through eCOMP_Kumi8; a non-digit throws from
            // Int32.Parse.
            int iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];
            string strCms;

            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdCMS(iSlotNo, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                strCms = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                Int32 _iThrCms = System.Int32.Parse(strCms);
                if ((_iThrCms >= eCOMP_Kumi1) && (_iThrCms <= eCOMP_Kumi8))
                {
                    g_stParamCompMde[iSlotNo].strKumi = strCms.Trim();
                }
                else
                {
                    iResult = DEF_E_ID_PARAMERR;
                }
            }

            return (iResult);
        }

        //送信処理 CMM^＝
        private Int32 iCmdReadCMM(string strInpBuf, ref string OutBuf)
        {
            // Reads the step-mode digit at byte 10. Only the values eCOMP_Mode0, eCOMP_Mode2 and
            // eCOMP_Mode4 are stored; any other value gives DEF_E_ID_PARAMERR.
            int iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];
            string strCmm;

            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdCMM(iSlotNo, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                strCmm = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                Int32 _iThrCmm = System.Int32.Parse(strCmm);
                if ((_iThrCmm == eCOMP_Mode0) || (_iThrCmm == eCOMP_Mode2) || (_iThrCmm == eCOMP_Mode4))
                {
                    g_stParamCompMde[iSlotNo].strDan = strCmm.Trim();
                }
                else
                {
                    iResult = DEF_E_ID_PARAMERR;
                }
            }

            return (iResult);
        }

        //送信処理 CMV^1＝
        private Int32 iCmdReadCMV(string strInpBuf, ref string OutBuf)
        {
            int iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];
            string strCmv;

            // The sequence values are one-based and turned zero-based here; MakeGetCmdCMV adds '1'
            // back. Example: Val2 3 and Val3 1 give _iCCnt 2 and _iSCnt 0, the query
            // "CMV[C0xS]3,1?", and storage in [slot, 2].C1.
            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;
            Int32 _iCCnt = g_stCmdCntrl.iCmdSeqVal2 - 1;
            Int32 _iSCnt = g_stCmdCntrl.iCmdSeqVal3 - 1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdCMV(iSlotNo, _iCCnt, _iSCnt, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                // The value starts at reply byte 13 with its sign, and the whole 32-byte window is
                // decoded, zero padding included.
                Array.Copy(byRecvData, 13, byTmp, 0, byTmp.Length);
                strCmv = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp);

                // Double.Parse throws on text it cannot read, and nothing here catches it;
                // iCmdReadPSS uses TryParse instead and returns DEF_E_ID_PARAMERR.
                double _dCmv = System.Double.Parse(strCmv, System.Globalization.NumberStyles.Any, ci);
                // Converts back to ten-thousandths, rounding to the nearest integer instead of
                // truncating: "-1.2345" becomes -12345.
                long _iCmv = (long)(Math.Round(_dCmv * 10000F));

                // Only steps 0 to 3 map to C1 to C4. Any other step stores nothing but the method
                // still returns the OK result.
                switch (_iSCnt)
                {
                    case 0:
                        g_stParamCompVal[iSlotNo, _iCCnt].C1 = _iCmv;
                        break;

                    case 1:
                        g_stParamCompVal[iSlotNo, _iCCnt].C2 = _iCmv;
                        break;

                    case 2:
                        g_stParamCompVal[iSlotNo, _iCCnt].C3 = _iCmv;
                        break;

                    case 3:
                        g_stParamCompVal[iSlotNo, _iCCnt].C4 = _iCmv;
                        break;
                }
            }

            return (iResult);
        }

        //送信処理 IOF^=
        private Int32 iCmdReadIOF(string strInpBuf, ref string OutBuf)
        {
            int iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];
            string strIomo;

            // iCmdSeqVal1 goes to the I/O number position (index 5) of the query, iCmdSeqVal2
            // chooses input (0) or output, and iCmdSeqVal3 is the bit.
            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;
            Int32 iIoKind = g_stCmdCntrl.iCmdSeqVal2;
            Int32 iBitNum = g_stCmdCntrl.iCmdSeqVal3;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdIOF(iSlotNo, iIoKind, iBitNum, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                // The function code is the single character at reply byte 10.
                strIomo = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp, 0, 1);

                //iomoのチェック
                if (strIomo != "X")
                {
                    // 'X' skips the range check and is stored as it is. Any other character is
                    // parsed as hex and must stay below the maximum for its kind; input 'C' parses
                    // to 12, for example.
                    Int32 _iIomo = System.Convert.ToInt32(strIomo, 16);
                    Int32 _iFrange = (iIoKind == 0) ? eIOFuncIN_KIND_MAX : eIOFuncOUT_KIND_MAX;

                    if (_iIomo >= _iFrange)
                    {
                        iResult = DEF_E_ID_PARAMERR;
                        return (iResult);
                    }
                }

                // Bits 0 to 7 map to fields B0 to B7 of the input table. Any other bit number
                // stores nothing and still returns OK.
                if (iIoKind == 0)
                {
                    switch (iBitNum)
                    {
                        case 0:
                            g_stParamIN_IOM[iSlotNo].B0 = strIomo.Trim();
                            break;
                        case 1:
                            g_stParamIN_IOM[iSlotNo].B1 = strIomo.Trim();
                            break;
                        case 2:
                            g_stParamIN_IOM[iSlotNo].B2 = strIomo.Trim();
                            break;
                        case 3:
                            g_stParamIN_IOM[iSlotNo].B3 = strIomo.Trim();
                            break;
                        case 4:
                            g_stParamIN_IOM[iSlotNo].B4 = strIomo.Trim();
                            break;
                        case 5:
                            g_stParamIN_IOM[iSlotNo].B5 = strIomo.Trim();
                            break;
                        case 6:
                            g_stParamIN_IOM[iSlotNo].B6 = strIomo.Trim();
                            break;
                        case 7:
                            g_stParamIN_IOM[iSlotNo].B7 = strIomo.Trim();
                            break;
                    }
                }
                else
                {
                    // The same bit-to-field mapping, applied to the output table for any kind
                    // other than 0.
                    switch (iBitNum)
                    {
                        case 0:
                            g_stParamOUTIOM[iSlotNo].B0 = strIomo.Trim();
                            break;
                        case 1:
                            g_stParamOUTIOM[iSlotNo].B1 = strIomo.Trim();
                            break;
                        case 2:
                            g_stParamOUTIOM[iSlotNo].B2 = strIomo.Trim();
                            break;
                        case 3:
                            g_stParamOUTIOM[iSlotNo].B3 = strIomo.Trim();
                            break;
                        case 4:
                            g_stParamOUTIOM[iSlotNo].B4 = strIomo.Trim();
                            break;
                        case 5:
                            g_stParamOUTIOM[iSlotNo].B5 = strIomo.Trim();
                            break;
                        case 6:
                            g_stParamOUTIOM[iSlotNo].B6 = strIomo.Trim();
                            break;
                        case 7:
                            g_stParamOUTIOM[iSlotNo].B7 = strIomo.Trim();
                            break;
                    }
                }
            }

            return (iResult);
        }

        //送信処理 PSS^=
        private Int32 iCmdReadPSS(string strInpBuf, ref string OutBuf)
        {
            Int32 iResult = 0;
            Int32 iLen;
            Byte[] byTmp = new Byte[32];

            // Reads the slot's preset, again taking the slot from iCmdSeqVal1.
            Int32 iSlotNo = g_stCmdCntrl.iCmdSeqVal1;

            //送信データをクリア
            Array.Clear(bySendData, 0, bySendData.Length);
            iLen = MakeGetCmdPSS(iSlotNo, ref bySendData);
            iResult = iSubSendRecvCmd(bySendData, iLen);
            if (iResult == DEF_E_ID_OK)
            {
                Array.Clear(byTmp, 0, byTmp.Length);
                Array.Copy(byRecvData, 10, byTmp, 0, byTmp.Length);
                // The text from byte 10 includes the sign, so a reply holding "+25.0000" there
                // parses as 25.0.
                string strPset9 = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetString(byTmp);
                
                double _dPset9;
                // A failed parse leaves PresetVal unchanged and returns DEF_E_ID_PARAMERR. A
                // successful one stores round(value × 10000), so "+25.0000" becomes 250000.
                bool ok = System.Double.TryParse(strPset9, System.Globalization.NumberStyles.Any, ci, out _dPset9);
                if (ok == true)
                {
                    g_stParamPreset[iSlotNo].PresetVal = (long)(Math.Round(_dPset9 * 10000F));
                }
                else
                {
                    iResult = DEF_E_ID_PARAMERR;
                }
            }

            return (iResult);
        }
    }
}
