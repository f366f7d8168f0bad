/*
 * Declares the value types that hold device parameters, each matching one or a few device
 * commands, plus the sequence-control record and a progress code. The stM80 structs are mutable
 * value types kept in arrays indexed by axis, frame or IO module, so a field is changed in place
 * through the array element. CmdSeqStruct carries a running sequence's kind, step, limit and
 * current indices from one step call to the next.
 */
namespace MG80ParameterTransferTool
{
    /*======================================================*/
    /*		構造体定義                                        */
    /*======================================================*/
    /* ネットワーク(NIP, NSM, NGW) */
    public struct stM80ParamNetWork
    {
        public string strIpadr;
        public string strSubnet;
        public string strGateway;
    }

    /* 入力分解能(IPR)と基準点設定(REF): 軸毎 */
    public struct stM80Inpuresol
    {
        public string strPol;
        public string strResol;
        public string strUseOrg;
    }

    /* マスタープリセット(MCV)とオフセット(MCO): 軸毎、1/10000単位 */
    public struct stM80MPreset
    {
        /// <summary>
        /// Held as whole counts of 1/10000 unit, so 1.2345 is stored as 12345; long leaves room
        /// past nine-digit values such as 999999999.
        /// </summary>
        public long MPresetVal;
        public long MOffsetVal;
    }

    /* 出力データ(OPD): フレーム毎 */
    public struct stM80OutDat
    {
        public string strOutDat;
    }

    /* 座標加算(ADD): フレーム毎 */
    public struct stM80AxisAdd
    {
        /// <summary>
        /// The sign fields hold one character; a frame with no second axis keeps a single space as
        /// its sub sign.
        /// </summary>
        public string strMainSign;
        public string strMainAxis;
        public string strSubSign;
        public string strSubAxis;
    }

    /* 比較値組数(CMS)とモード(CMM): フレーム毎 */
    public struct stM80CompMde
    {
        public string strKumi;
        public string strDan;
    }

    /* 比較値(CMV): フレーム毎・組毎、1/10000単位 */
    public struct stM80CompVal
    {
        public long C1;
        public long C2;
        public long C3;
        public long C4;
    }

    /* プリセット(PSS): フレーム毎、1/10000単位 */
    public struct stM80Preset
    {
        public long PresetVal;
        public long OffsetVal;
    }

    /* ポーズ: フレーム毎 */
    public struct stM80Pause
    {
        public string PAUSE;
    }

    /* IO機能(IOF): IOモジュール毎、ビット0～7 */
    public struct stM80IOM
    {
        public string B0;
        public string B1;
        public string B2;
        public string B3;
        public string B4;
        public string B5;
        public string B6;
        public string B7;
    }

    /* 表示単位(UNT) */
    public struct stM80ParamOther
    {
        public string UNT;
    }

    /* MACアドレス、製造番号 */
    public struct stM80MachineInfo
    {
        public string MAC;
        public string SER;
    }

    /* バージョン(VER, IVE) */
    public struct stM80Version
    {
        public string VER;
        public string IVE;
    }

    /* コマンドシーケンス制御 */
    public struct CmdSeqStruct
    {
        public int iCmdSeqKind;         /* 0:読込み 1:書込み 2:照合 */
        public int iCmdSeqStep;
        /// <summary>
        /// Row count of the running table; the step runner clears bWaitFlg once iCmdSeqStep reaches
        /// it.
        /// </summary>
        public int iCmdSeqStepMax;
        public int iCmdSeqResult;
        public int iCmdSeqVal1;         /* 軸/フレーム/IOモジュール */
        public int iCmdSeqVal2;         /* 組(1～8)/入出力(0:IN 1:OUT) */
        public int iCmdSeqVal3;         /* 比較値(1～4)/ビット */
        public bool bWaitFlg;           /* シーケンス実行中 */
        public bool bWriteMACFlg;       /* MACアドレス書込み */
    }

    /* backgroundWorker1.ReportProgress の進捗コード */
    public enum INVOKE_STATUS
    {
        INVOKE_STATUS_ERR = -1,         /* ログ表示 */
    }

    public delegate void btnConnectDelegate(bool flg);
}
