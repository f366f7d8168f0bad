/*
 * Event handlers for the main window of a tool that finds a networked unit by UDP broadcast, then
 * reads, writes or verifies its parameters over TCP on a background worker. Connect binds a UDP
 * client to the PC's 192.168.100.x address, broadcasts a request and starts a 3-second timer. The
 * receive callback checks the reply's address against TCP_CMD_IP_ADR and sends a follow-up; when
 * that send completes, the UI is switched to the connected state through Invoke, which also keeps
 * the timer from disconnecting. The read, write and verify buttons each prime the shared
 * g_stCmdCntrl block and start backgroundWorker1, whose DoWork opens the TCP socket and calls
 * iMG80CmdFunctions until bWaitFlg drops. ProgressChanged and RunWorkerCompleted bring progress
 * and results back to the UI thread, close the progress window, report the outcome and either
 * restore the controls or disconnect.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace MG80ParameterTransferTool
{
    public partial class Form1 : Form
    {
        #region Load&Closing

        /// <summary>
        /// Runs when the window loads. It refuses a second copy, makes sure the log file exists,
        /// puts the controls in the disconnected state and shows or hides the verify feature
        /// depending on whether the .ini file sits next to the executable.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // 2重起動防止
            string procName = Process.GetCurrentProcess().ProcessName;
            // Counts running processes that share this one's name. More than one means another
            // copy is open, so this copy shows an error and exits before touching the log or the
            // UI.
            if (Process.GetProcessesByName(procName).Length > 1)
            {
                MessageBox.Show(LOG_MSG_DOUBLE_APP_ERR, LOG_MSG_ERR_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Application.Exit();
                // The return is needed because Application.Exit does not end this handler; without
                // it the rest of Load would still run.
                return;
            }
            // ログファイル操作
            AppPath = Application.ExecutablePath;
            // Removing the executable's file name from its full path leaves the directory with its
            // trailing separator, so the log and .ini names below can be appended directly.
            AppPath = AppPath.Replace("MG80-EI_PN_EC_ParameterTransferTool.exe", "");
            LogFileName = AppPath + "LogFile.txt";
            // The log file is created empty here because Addlog only appends when the file already
            // exists.
            if (!File.Exists(LogFileName))
            {
                using (FileStream fsnew = File.Create(LogFileName))
                {
                }
            }
            // 各操作UIの初期化操作
            txtIPAdr.Enabled = false;
            btnConnect.Enabled = true;
            btnConnect.Visible = true;
            btnDisConnect.Visible = false;
            chkSetMacAdr.Checked = false;
            // The operation group stays disabled until a device completes the UDP handshake and
            // FormBtnConnect(true) enables it.
            grpBoxOpe.Enabled = false;

            // パラメータ機能切替の操作(起動時にiniファイルでUI表示を初期化)
            string strExecpath = AppPath + "MG80-EI_PN_EC_ParameterTransferTool.ini";
            // Only the presence of the .ini file matters; its contents are not read here. With it,
            // the window is widened to 950 pixels and the verify button is shown. Without it, the
            // window is 650 wide and verify is hidden and disabled.
            if (File.Exists(strExecpath))
            {
                // ウィンドウの幅調整
                this.Size = new Size(950, 530);

                // 照合ボタンを表示
                btnVerifyParam.Enabled = true;
                btnVerifyParam.Visible = true;
            }
            else
            {
                // ウィンドウの幅調整
                this.Size = new Size(650, 530);

                // 照合ボタンを非表示
                btnVerifyParam.Enabled = false;
                btnVerifyParam.Visible = false;
            }
        }

        /// <summary>
        /// Closing the window releases the TCP socket and UDP client through the same path as the
        /// disconnect button.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            vSubDiscconect();
        }
        #endregion


        #region UI Class

        /// <summary>
        /// Starts discovery by finding the PC's own address on the 192.168.100 subnet, broadcasting
        /// the connect request over UDP and arming the 3-second timer that disconnects if no
        /// handshake completes. The button stays disabled until success or a failure path
        /// re-enables it.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Connect ボタン無効
                btnConnect.Enabled = false;

                // PCから見えるネットワークアドレスを取得(192.168.100.X)
                bool bGetMyIp = false;
                string HostName = Dns.GetHostName();
                IPAddress[] addrList = Dns.GetHostAddresses(HostName);
                // Every local address containing 192.168.100 is accepted, and the loop keeps the
                // last match. With two such adapters, the later one in the list is used.
                foreach (var address in addrList)
                {
                    string strAdr = address.ToString();
                    if (strAdr.Contains("192.168.100"))
                    {
                        MyIpAdr = strAdr;
                        bGetMyIp = true;
                    }
                }
                // Without a matching address there is no interface to bind the UDP client to, so
                // the button is restored and the user is told before any socket is opened.
                if (!bGetMyIp)
                {
                    // Connect ボタン有効(戻す)
                    btnConnect.Enabled = true;
                    // エラーメッセージ
                    Addlog(LOG_MSG_ERR_CONNECT);
                    MessageBox.Show(LOG_MSG_ERR_MY_IPADR, LOG_MSG_ERR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // UDP通信用のボードキャストメッセージ
                string strBroadcastCmdStr = "CON=0";
                byte[] arrBroadcastCmd = Encoding.UTF8.GetBytes(strBroadcastCmdStr);

                // A client left over from an earlier attempt is closed first so the new one can
                // bind the same local port.
                if (udpClient != null)
                {
                    udpClient.Close();
                    udpClient = null;
                }

                // Binding to MyIpAdr rather than to any address makes the broadcast leave through
                // the 192.168.100 interface found above.
                udpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(MyIpAdr), UDP_LOCAL_PORT));
                udpClient.EnableBroadcast = true;
                // 送信先
                IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Broadcast, UDP_REMORT_PORT);

                // タイマー開始
                timer1.Interval = 3000;		// 3000ms
                // The timer starts before the broadcast. timer1_Tick then checks bConnectFlg,
                // which is cleared next and set only by FormBtnConnect(true).
                timer1.Enabled = true;

                // This makes the timer treat the attempt as unanswered until the handshake
                // finishes. Receiving is started before the broadcast so an immediate reply is not
                // missed. Only one receive is posted, so only the first datagram that arrives is
                // examined.
                bConnectFlg = false;

                // 受信開始
                udpClient.BeginReceive(UdpReceiveCallback, udpClient);

                // ボードキャストメッセージ送信
                udpClient.BeginSend(arrBroadcastCmd, arrBroadcastCmd.Length,
                    iPEndPoint, UdpSendCallback, udpClient);
            }
            catch (Exception ex)
            {
                // Socket or parse failures are logged and the button is re-enabled. If the timer
                // was already started, it will still disconnect after its 3 seconds unless the
                // handshake completed.
                Addlog(ex.Message);
                // Connect ボタン有効(戻す)
                btnConnect.Enabled = true;
            }
        }

        /// <summary>
        /// vSubDiscconect logs its own failures and does not rethrow, so the disconnect message
        /// appears here even when closing failed.
        /// </summary>
        private void btnDisConnect_Click(object sender, EventArgs e)
        {
            try
            {
                vSubDiscconect();

                Addlog(LOG_MSG_DISCONNECT);
            }
            catch (Exception ex)
            {
                Addlog(ex.Message);
            }
        }

        /// <summary>
        /// Shared teardown used by the disconnect button, form closing, the UDP timeout and failed
        /// background runs. It closes the TCP stream and socket, then the UDP client, and returns
        /// the buttons to the disconnected layout. An exception in the close calls skips the button
        /// changes and is only logged.
        /// </summary>
        private void vSubDiscconect()
        {
            try
            {
                // The stream and socket are closed only while the socket still reports Connected;
                // otherwise both fields are left as they are.
                if (objSck != null && objSck.Connected)
                {
                    objStm.Close();
                    objSck.Close();
                    objStm = null;
                    objSck = null;
                }
                if (udpClient != null)
                {
                    udpClient.Close();
                    udpClient = null;
                }

                // ボタン狀態変更
                btnConnect.Enabled = true;
                btnConnect.Visible = true;
                btnDisConnect.Visible = false;
                grpBoxOpe.Enabled = false;
            }
            catch (Exception ex)
            {
                Addlog(ex.Message);
            }
        }

        /// <summary>
        /// Starts a parameter read by opening the progress window, locking the operation controls,
        /// priming g_stCmdCntrl to step 0 of the read table and launching the background worker. If
        /// a progress window is still open, an operation is treated as running and only a failure
        /// is logged.
        /// </summary>
        private void btnGetParam_Click(object sender, EventArgs e)
        {
            try
            {
                if (form2Instance == null || form2Instance.IsDisposed)
                {
                    form2Instance = new Form2();
                    form2Instance.Show();

                    // ボタン狀態変更(命令の実行中は操作不可)
                    grpBoxOpe.Enabled = false;
                    btnDisConnect.Enabled = false;

                    // 読込み操作初期化
                    g_stCmdCntrl.iCmdSeqStep = 0;
                    // GetLength(0) is the number of rows in the read sequence table. DoWork
                    // divides by this step count to get the progress percentage.
                    g_stCmdCntrl.iCmdSeqStepMax = tbl_CmdSeqRead.GetLength(0);
                    g_stCmdCntrl.iCmdSeqKind = CMD_SEQ_KIND_READ;      // 読込み
                    g_stCmdCntrl.iCmdSeqResult = DEF_E_ID_OK;    // 正常終了
                    // bWaitFlg is the loop condition in backgroundWorker1_DoWork. It must be true
                    // before RunWorkerAsync, or the worker would connect and then exit without
                    // running a step.
                    g_stCmdCntrl.bWaitFlg = true;

                    Addlog(LOG_MSG_START_READ);
                    backgroundWorker1.RunWorkerAsync(100);
                }
                else
                {
                    Addlog(LOG_MSG_FAILE_READ);
                }

            }
            catch (Exception ex)
            {
                Addlog(LOG_MSG_FAILE_READ + ex.Message);
            }
        }

        /// <summary>
        /// Writes a parameter file to the device. The user picks the file, which is loaded into the
        /// g_stWorks* area over fresh defaults and checked. After the user confirms (twice when the
        /// MAC change box is ticked), the write sequence runs on the background worker the same way
        /// as a read.
        /// </summary>
        private void btnSetParam_Click(object sender, EventArgs e)
        {
            try
            {
                // パラメータファイルの読み出し
                ParamFileName = null;

                // Cancelling the file dialog leaves ParamFileName null and returns after a notice,
                // so nothing is loaded.
                OpenFileDialog frmFiles = new OpenFileDialog();
                frmFiles.InitialDirectory = OPEN_DLOG_INI_DIR;
                frmFiles.FileName = OPEN_DLOG_FILENAME;
                frmFiles.Filter = OPEN_DLOG_FILTER;
                frmFiles.Title = OPEN_DLOG_TITLE;
                frmFiles.RestoreDirectory = true;    // 最初に開いたディレクトリを記憶する

                if (frmFiles.ShowDialog() == DialogResult.OK)
                {
                    ParamFileName = frmFiles.FileName;
                }
                else
                {
                    MessageBox.Show(LOG_MSG_CANCEL, LOG_MSG_FINISH_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // ワークのデフォルト値設定
                vSetDefaultWorks();
                // XMLパラメータファイルを読み込む(ワーク領域)
                int iRet = iReadParamFile();
                // Defaults go into the work area first so any field the file lacks keeps a known
                // value. A nonzero result from reading, and then from checking, stops here with
                // the same error message in either case.
                if (iRet != 0)
                {
                    Addlog(LOG_MSG_OPEN_PARAMFILE_NG);
                    MessageBox.Show(LOG_MSG_OPEN_PARAMFILE_NG, LOG_MSG_ERR_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // パラメータファイルチェック
                iRet = iChkParamFile();
                if (iRet != 0)
                {
                    Addlog(LOG_MSG_OPEN_PARAMFILE_NG);
                    MessageBox.Show(LOG_MSG_OPEN_PARAMFILE_NG, LOG_MSG_ERR_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                Addlog(LOG_MSG_OPEN_PARAMFILE_OK);

                // bWriteMACFlg is flipped by chkSetMacAdr_CheckedChanged. When it is set, the user
                // must accept an extra MAC warning before the general write confirmation, and
                // Cancel on either ends the operation with nothing sent.
                if (g_stCmdCntrl.bWriteMACFlg)
                {
                    // 「MACアドレス変更」チェック時は書込みを確認
                    DialogResult result = MessageBox.Show(LOG_MSG_CONFRM_WRITE_MAC, LOG_MSG_CONFRM_TITLE,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result != DialogResult.OK)
                    {
                        MessageBox.Show(LOG_MSG_CANCEL, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                DialogResult result2 = MessageBox.Show(LOG_MSG_CONFRM_WRITE_PARAM, LOG_MSG_CONFRM_TITLE,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result2 != DialogResult.OK)
                {
                    MessageBox.Show(LOG_MSG_CANCEL, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // From here on the steps mirror btnGetParam_Click, but with the write table and
                // CMD_SEQ_KIND_WRITE, which RunWorkerCompleted uses to choose its messages.
                if (form2Instance == null || form2Instance.IsDisposed)
                {
                    form2Instance = new Form2();
                    form2Instance.Show();

                    // ボタン狀態変更(命令の実行中は操作不可)
                    grpBoxOpe.Enabled = false;
                    btnDisConnect.Enabled = false;

                    // 書込み操作初期化
                    g_stCmdCntrl.iCmdSeqStep = 0;
                    g_stCmdCntrl.iCmdSeqStepMax = tbl_CmdSeqWrite.GetLength(0);
                    g_stCmdCntrl.iCmdSeqKind = CMD_SEQ_KIND_WRITE;      // 書込み
                    g_stCmdCntrl.iCmdSeqResult = DEF_E_ID_OK;    // 正常終了
                    g_stCmdCntrl.bWaitFlg = true;

                    Addlog(LOG_MSG_START_WRITE);
                    backgroundWorker1.RunWorkerAsync(100);
                }
                else
                {
                    Addlog(LOG_MSG_FAILE_WRITE + "::Do not open progress bar");
                }

            }
            catch (Exception ex)
            {
                Addlog(LOG_MSG_FAILE_WRITE + "::" + ex.Message);
            }
        }

        /// <summary>
        /// Loads and checks a parameter file exactly as the write does, then runs the verify
        /// sequence instead. No confirmation is asked. The button is shown only when the .ini file
        /// was present at load.
        /// </summary>
        private void btnVerifyParam_Click(object sender, EventArgs e)
        {
            try
            {
                // パラメータファイルの読み出し
                ParamFileName = null;

                OpenFileDialog frmFiles = new OpenFileDialog();
                frmFiles.InitialDirectory = OPEN_DLOG_INI_DIR;
                frmFiles.FileName = OPEN_DLOG_FILENAME;
                frmFiles.Filter = OPEN_DLOG_FILTER;
                frmFiles.Title = OPEN_DLOG_TITLE;
                frmFiles.RestoreDirectory = true;    // 最初に開いたディレクトリを記憶する

                if (frmFiles.ShowDialog() == DialogResult.OK)
                {
                    ParamFileName = frmFiles.FileName;
                }
                else
                {
                    MessageBox.Show(LOG_MSG_CANCEL, LOG_MSG_FINISH_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // ワークのデフォルト値設定
                vSetDefaultWorks();
                // XMLパラメータファイルを読み込む(ワーク領域)
                int iRet = iReadParamFile();
                if (iRet != 0)
                {
                    Addlog(LOG_MSG_OPEN_PARAMFILE_NG);
                    MessageBox.Show(LOG_MSG_OPEN_PARAMFILE_NG, LOG_MSG_ERR_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // パラメータファイルチェック
                iRet = iChkParamFile();
                if (iRet != 0)
                {
                    Addlog(LOG_MSG_OPEN_PARAMFILE_NG);
                    MessageBox.Show(LOG_MSG_OPEN_PARAMFILE_NG, LOG_MSG_ERR_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                Addlog(LOG_MSG_OPEN_PARAMFILE_OK);

                // Uses the same priming as the read and write paths, with the verify table's row
                // count as the step maximum.
                if (form2Instance == null || form2Instance.IsDisposed)
                {
                    form2Instance = new Form2();
                    form2Instance.Show();

                    // ボタン狀態変更(命令の実行中は操作不可)
                    grpBoxOpe.Enabled = false;
                    btnDisConnect.Enabled = false;

                    // 照合操作初期化
                    g_stCmdCntrl.iCmdSeqStep = 0;
                    g_stCmdCntrl.iCmdSeqStepMax = tbl_CmdSeqVerify.GetLength(0);
                    g_stCmdCntrl.iCmdSeqKind = CMD_SEQ_KIND_VERIFY;      // 照合
                    g_stCmdCntrl.iCmdSeqResult = DEF_E_ID_OK;    // 正常終了
                    g_stCmdCntrl.bWaitFlg = true;

                    Addlog(LOG_MSG_START_VERIFY);
                    backgroundWorker1.RunWorkerAsync(100);
                }
                else
                {
                    Addlog(LOG_MSG_FAILE_VERIFY + "::Do not open progress bar");
                }

            }
            catch (Exception ex)
            {
                Addlog(LOG_MSG_FAILE_VERIFY + "::" + ex.Message);
            }
        }

        /// <summary>
        /// Switches between the connected and disconnected layouts. Passing true also sets
        /// bConnectFlg, which keeps timer1_Tick from tearing the connection down. It touches
        /// controls and the log list, so it must run on the UI thread.
        /// </summary>
        internal void FormBtnConnect(bool flg)
        {
            if (flg)
            {
                bConnectFlg = true;
                btnConnect.Enabled = false;
                btnConnect.Visible = false;
                btnDisConnect.Visible = true;
                grpBoxOpe.Enabled = true;
                Addlog(LOG_MSG_CONNECT);
            }
            else
            {
                bConnectFlg = false;
                btnConnect.Enabled = true;
                btnConnect.Visible = true;
                btnDisConnect.Visible = false;
                grpBoxOpe.Enabled = false;
                Addlog(LOG_MSG_DISCONNECT);
            }
        }

        private void UpdateBtnConnect(bool bFlg)
        {
            // The UDP callbacks run on a thread-pool thread, so the UI change is marshalled
            // through Invoke, which blocks until FormBtnConnect has run on the UI thread.
            this.Invoke(new btnConnectDelegate(this.FormBtnConnect), bFlg);
        }



        // チェックバックスのパラメータ書き込み許可フラグ
        private void chkSetMacAdr_CheckedChanged(object sender, EventArgs e)
        {
            // 「MACアドレス変更」チェックボックス
            g_stCmdCntrl.bWriteMACFlg = (g_stCmdCntrl.bWriteMACFlg) ? false : true;
        }

        #endregion


        #region UDP通信

        /// <summary>
        /// Completes the initial broadcast send. A socket error or an already closed client, after
        /// a disconnect or timeout, is swallowed here; the timeout path then reports the failure.
        /// </summary>
        private void UdpSendCallback(IAsyncResult ar)
        {
            UdpClient udp = (UdpClient)ar.AsyncState;
            try
            {
                udp.EndSend(ar);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Handles the single reply to the connect broadcast. If the reply can't be read, is too
        /// short or names an address other than TCP_CMD_IP_ADR, the callback just returns and the
        /// pending timer later disconnects. Otherwise it broadcasts a second command, and that
        /// send's completion marks the link as up.
        /// </summary>
        private void UdpReceiveCallback(IAsyncResult ar)
        {
            UdpClient udp = (UdpClient)ar.AsyncState;
            IPEndPoint remoteEP = null;
            byte[] rcvBytes;
            try
            {
                rcvBytes = udp.EndReceive(ar, ref remoteEP);
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }

            // Shorter datagrams are dropped here, before the fixed-offset Substring calls below;
            // the reply must reach at least 19 bytes to be parsed.
            if (rcvBytes.Length < 19)
            {
                return;
            }

            // 応答からIPアドレスを取り出す
            string rcvMsg = Encoding.ASCII.GetString(rcvBytes);
            // The unit's address is carried as four two-character hex fields at offsets 11, 13, 15
            // and 17, each parsed base 16, so "C0" gives 192 and "64" gives 100.
            int iAdr1 = Convert.ToInt32(rcvMsg.Substring(11, 2), 16);
            int iAdr2 = Convert.ToInt32(rcvMsg.Substring(13, 2), 16);
            int iAdr3 = Convert.ToInt32(rcvMsg.Substring(15, 2), 16);
            int iAdr4 = Convert.ToInt32(rcvMsg.Substring(17, 2), 16);
            string strRcvIp = iAdr1.ToString() + "." + iAdr2.ToString() + "." + iAdr3.ToString() + "." + iAdr4.ToString();
            if (strRcvIp != TCP_CMD_IP_ADR)
            {
                return;
            }

            // 接続確認メッセージ送信
            string strSendCmd = "CQT";
            byte[] arrSendCmd = Encoding.UTF8.GetBytes(strSendCmd);
            // The client is normally still the one opened by btnConnect_Click. A new one, bound to
            // the same local address and port, is created only if a disconnect has cleared the
            // field.
            if (udpClient == null)
            {
                udpClient = new UdpClient(new IPEndPoint(IPAddress.Parse(MyIpAdr), UDP_LOCAL_PORT));
            }
            udpClient.EnableBroadcast = true;
            IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Broadcast, UDP_REMORT_PORT);
            // The completion of this send, not any reply to it, is what declares the connection:
            // dumyCallback switches the UI to connected.
            udpClient.BeginSend(arrSendCmd, arrSendCmd.Length, iPEndPoint, dumyCallback, udpClient);
        }

        /// <summary>
        /// Runs on the send's completion thread and only hands the connected state over to the UI
        /// thread.
        /// </summary>
        private void dumyCallback(IAsyncResult ar)
        {
            UpdateBtnConnect(true);
        }

        /// <summary>
        /// Fires 3 seconds after the connect broadcast and disables itself, so it acts once per
        /// attempt. If the handshake has not set bConnectFlg by then, the UDP client is closed and
        /// the timeout is logged. A completed handshake leaves the connection untouched.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            if (!bConnectFlg)
            {
                vSubDiscconect();
                Addlog(LOG_MSG_UDP_TIMOUT);
            }
        }

        #endregion


        #region BackgroundWorker

        /// <summary>
        /// Runs a read, write or verify sequence off the UI thread. It opens a fresh TCP connection
        /// to TCP_CMD_IP_ADR on TCP_CMD_PORT, then calls iMG80CmdFunctions repeatedly, reporting
        /// progress after each call, until bWaitFlg is cleared. The outcome goes back through
        /// g_stCmdCntrl.iCmdSeqResult, which RunWorkerCompleted reads, not through e.Result.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (objSck == null)
                {
                    objSck = new TcpClient();
                }
                else
                {
                    // An already connected socket from an earlier run is closed and replaced, so
                    // each sequence starts on a new connection. A socket that exists but is not
                    // connected is reused for the connect attempt.
                    if (objSck.Connected)
                    {
                        objSck.Close();
                        objSck = new TcpClient();
                    }
                }

                if (!objSck.Connected)
                {
                    objSck.Connect(TCP_CMD_IP_ADR, TCP_CMD_PORT);
                    if (objSck.Connected)
                    {
                        objStm = objSck.GetStream();
                    }
                }

                // If Connect returns without a connection, the sequence is skipped and
                // DEF_E_ID_TCP_CONERR is recorded. A refused or timed-out connect throws a
                // SocketException instead, which lands in the catch as DEF_E_ID_IRREG.
                if (objSck.Connected)
                {
                    while (g_stCmdCntrl.bWaitFlg)
                    {
                        int iRet = iMG80CmdFunctions();
                        // Any result other than DEF_E_ID_OK is stored and ends the loop after this
                        // pass's progress report.
                        if (iRet != DEF_E_ID_OK)
                        {
                            g_stCmdCntrl.iCmdSeqResult = iRet;
                            g_stCmdCntrl.bWaitFlg = false;
                        }
                        // 進捗率
                        double dStep = g_stCmdCntrl.iCmdSeqStep;
                        double dStepMax = g_stCmdCntrl.iCmdSeqStepMax;
                        // Percent is the finished fraction of the table: step 7 of a 20-row table
                        // gives 7 / 20 * 100 = 35. Computing in double avoids the integer division
                        // that would give 0 until the last step.
                        int iPercent = (int)(dStep / dStepMax * 100d);
                        backgroundWorker1.ReportProgress(-2, iPercent.ToString());
                        // Pauses 10 ms between calls, so each pass of the loop takes at least that
                        // long.
                        Thread.Sleep(10);
                    }
                }
                else
                {
                    e.Result = null;
                    g_stCmdCntrl.iCmdSeqResult = DEF_E_ID_TCP_CONERR;
                    g_stCmdCntrl.bWaitFlg = false;
                }
            }
            catch
            {
                // Any exception ends the sequence as DEF_E_ID_IRREG and discards the socket.
                // RunWorkerCompleted reacts to that code with a full disconnect.
                e.Result = null;
                g_stCmdCntrl.iCmdSeqResult = DEF_E_ID_IRREG;
                g_stCmdCntrl.bWaitFlg = false;
                if (objSck != null)
                {
                    objSck.Dispose();
                    objSck = null;
                }
            }
        }

        /// <summary>
        /// Raised on the UI thread. Code -2 carries a percentage string for the progress window,
        /// clamped to 100, and code -1 carries a log line for Addlog. Other codes are ignored.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case -2:
                    // 進捗表示
                    int iPercent = int.Parse((string)e.UserState);
                    if (iPercent >= 100)
                    {
                        iPercent = 100;
                    }
                    form2Instance.ProgresssBarVal = iPercent;
                    form2Instance.lblProgressText = iPercent.ToString() + "%";
                    break;
                case -1:
                    // ログ表示
                    Addlog((string)e.UserState);
                    break;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends. It closes the progress window, reports success
        /// or failure for the kind of sequence that ran and saves read results to a file. It then
        /// either restores the operation controls or, after an irregular failure, disconnects.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                form2Instance.Close();
                form2Instance = null;

                switch (g_stCmdCntrl.iCmdSeqKind)
                {
                    case CMD_SEQ_KIND_READ:     // 読込み
                        if (g_stCmdCntrl.iCmdSeqResult == DEF_E_ID_OK)
                        {
                            Addlog(LOG_MSG_SUCCESS_READ);

                            int iRet;
                            DateTime dtNow = DateTime.Now;
                            // The suggested file name is the serial from g_stParamMachineInfo plus
                            // a local timestamp in yyyyMMdd_HHmmss form, so reads from one unit
                            // sort by time.
                            strXMLFileName = g_stParamMachineInfo.SER + "_" + dtNow.ToString("yyyyMMdd_HHmmss") + ".xml";

                            SaveFileDialog frmSave = new SaveFileDialog();
                            frmSave.InitialDirectory = SAVE_DLOG_INI_DIR;
                            frmSave.FileName = strXMLFileName;
                            frmSave.Filter = SAVE_DLOG_FILTER;
                            frmSave.Title = SAVE_DLOG_TITLE;
                            frmSave.RestoreDirectory = true;

                            if (frmSave.ShowDialog() == DialogResult.OK)
                            {
                                ParamFileName = frmSave.FileName;
                                // iSaveParamFile writes to ParamFileName, so that field must be
                                // set to the chosen path first; zero means the file was saved.
                                iRet = iSaveParamFile();
                                if (iRet == 0)
                                {
                                    Addlog(LOG_MSG_PARAM_SAVE_OK);
                                    MessageBox.Show(LOG_MSG_FINISH_OK, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    Addlog(LOG_MSG_PARAM_SAVE_NG);
                                    MessageBox.Show(LOG_MSG_FINISH_NG, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                            else
                            {
                                // Declining to save still reports the operation as finished, since
                                // the read itself succeeded.
                                MessageBox.Show(LOG_MSG_FINISH_OK, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                        {
                            Addlog(LOG_MSG_FAILE_READ);
                            MessageBox.Show(LOG_MSG_FINISH_NG, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;

                    case CMD_SEQ_KIND_WRITE:     // 書込み
                        if (g_stCmdCntrl.iCmdSeqResult == DEF_E_ID_OK)
                        {
                            Addlog(LOG_MSG_SUCCESS_WRITE);
                            MessageBox.Show(LOG_MSG_FINISH_OK, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            Addlog(LOG_MSG_FAILE_WRITE);
                            MessageBox.Show(LOG_MSG_FINISH_NG, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;

                    case CMD_SEQ_KIND_VERIFY:     // 照合
                        if (g_stCmdCntrl.iCmdSeqResult == DEF_E_ID_OK)
                        {
                            Addlog(LOG_MSG_SUCCESS_VERIFY);
                            MessageBox.Show(LOG_MSG_FINISH_OK, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            Addlog(LOG_MSG_FAILE_VERIFY);
                            MessageBox.Show(LOG_MSG_FINISH_NG, LOG_MSG_FINISH_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;
                }

                Addlog(LOG_MSG_END_PROC);

                // Only DEF_E_ID_IRREG tears the connection down. Other failures, such as a command
                // error or DEF_E_ID_TCP_CONERR, leave the UI connected so the user can try again.
                if (g_stCmdCntrl.iCmdSeqResult == DEF_E_ID_IRREG)
                {
                    vSubDiscconect();
                }
                else
                {
                    grpBoxOpe.Enabled = true;
                    btnDisConnect.Enabled = true;
                }
            }
            catch
            {
                // A failure while reporting, such as a save dialog or file error, is logged and
                // ends in a full disconnect.
                Addlog(LOG_MSG_ERR_PROC);
                vSubDiscconect();
            }
        }

        #endregion


        #region ログ

        /// <summary>
        /// Writes a time-stamped line to the on-screen list, followed by a &gt;&gt; marker line,
        /// and selects the last entry so the list scrolls to it. It then appends the same message
        /// with a full date to the log file. All errors are swallowed so logging never breaks the
        /// caller. It touches controls, so it must be called on the UI thread.
        /// </summary>
        private void Addlog(string strMsg)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                string strDisp = dtNow.ToString("HH:mm:ss") + " " + strMsg;
                lstLog.Items.Add(strDisp);
                lstLog.Items.Add(">>");
                lstLog.SelectedIndex = lstLog.Items.Count - 1;
                lstLog.Refresh();

                if (File.Exists(LogFileName))
                {
                    // FileShare.ReadWrite lets another program keep the file open during the
                    // append. The stream is disposed after each message, so nothing stays locked
                    // between calls.
                    using (FileStream fs = new FileStream(LogFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    {
                        string strLog = dtNow.ToString("yyyy/MM/dd HH:mm:ss") + " " + strMsg;
                        // A message that already ends in CRLF does not get a second one, so each
                        // entry ends with a single line break.
                        AddText(fs, strLog.EndsWith("\r\n") ? strLog : strLog + "\r\n");
                    }
                }
            }
            catch
            {
                // ログ出力の失敗は無視する
            }
        }

        private static void AddText(FileStream fs, string value)
        {
            // GetBytes does not emit a byte-order mark even with the true flag; only GetPreamble
            // does. Appended entries are therefore plain UTF-8 bytes.
            byte[] info = new UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }

        #endregion


        #region デフォルト値設定

        /// <summary>
        /// Fills the g_stParam* set with fixed defaults: network settings, per-axis and per-frame
        /// values, all IOM bits as X, and fixed MAC and serial strings.
        /// </summary>
        private void vSetDefaultParam()
        {
            // The default IP is TCP_CMD_IP_ADR, the same address the UDP handshake compares
            // against and the TCP connection targets.
            g_stParamNetWork.strIpadr = TCP_CMD_IP_ADR;
            g_stParamNetWork.strSubnet = "255.255.255.0";
            g_stParamNetWork.strGateway = "192.168.100.254";

            for (int i = 0; i < DEF_AXIS_MAX; i++)
            {
                g_stParamInpuresol[i].strPol = "+";
                g_stParamInpuresol[i].strResol = "1";
                g_stParamInpuresol[i].strUseOrg = "0";
                g_stParamMPreset[i].MPresetVal = 0L;
                g_stParamMPreset[i].MOffsetVal = 0L;
            }

            for (int i = 0; i < DEF_FRAME_MAX; i++)
            {
                g_stParamOutDat[i].strOutDat = "0";
                g_stParamAxisAdd[i].strMainSign = "+";
                g_stParamAxisAdd[i].strMainAxis = "0";
                g_stParamAxisAdd[i].strSubSign = " ";
                g_stParamAxisAdd[i].strSubAxis = "0";
                g_stParamCompMde[i].strKumi = "1";
                g_stParamCompMde[i].strDan = "0";
                // Each frame has DEF_COMP_KUMI_MAX comp value sets, and every set starts at 1000,
                // 2000, 3000 and 4000 for C1 to C4.
                for (int j = 0; j < DEF_COMP_KUMI_MAX; j++)
                {
                    g_stParamCompVal[i, j].C1 = 1000L;
                    g_stParamCompVal[i, j].C2 = 2000L;
                    g_stParamCompVal[i, j].C3 = 3000L;
                    g_stParamCompVal[i, j].C4 = 4000L;
                }
                g_stParamPreset[i].PresetVal = 0L;
                g_stParamPreset[i].OffsetVal = 0L;
                g_stParamPause[i].PAUSE = "0";
            }

            for (int i = 0; i < DEF_IOM_MAX; i++)
            {
                g_stParamIN_IOM[i].B0 = "X";
                g_stParamIN_IOM[i].B1 = "X";
                g_stParamIN_IOM[i].B2 = "X";
                g_stParamIN_IOM[i].B3 = "X";
                g_stParamIN_IOM[i].B4 = "X";
                g_stParamIN_IOM[i].B5 = "X";
                g_stParamIN_IOM[i].B6 = "X";
                g_stParamIN_IOM[i].B7 = "X";
                g_stParamOUTIOM[i].B0 = "X";
                g_stParamOUTIOM[i].B1 = "X";
                g_stParamOUTIOM[i].B2 = "X";
                g_stParamOUTIOM[i].B3 = "X";
                g_stParamOUTIOM[i].B4 = "X";
                g_stParamOUTIOM[i].B5 = "X";
                g_stParamOUTIOM[i].B6 = "X";
                g_stParamOUTIOM[i].B7 = "X";
            }

            g_stParamOther.UNT = "0";
            g_stParamMachineInfo.MAC = "00-03-44-89-02-AE";
            g_stParamMachineInfo.SER = "12345678";
        }

        /// <summary>
        /// Writes the same defaults as vSetDefaultParam into the g_stWorks* set. The write and
        /// verify handlers call it before iReadParamFile so the loaded file overlays known values.
        /// When a field is added, both methods need the same change to stay identical.
        /// </summary>
        private void vSetDefaultWorks()
        {
            g_stWorksNetWork.strIpadr = TCP_CMD_IP_ADR;
            g_stWorksNetWork.strSubnet = "255.255.255.0";
            g_stWorksNetWork.strGateway = "192.168.100.254";

            for (int i = 0; i < DEF_AXIS_MAX; i++)
            {
                g_stWorksInpuresol[i].strPol = "+";
                g_stWorksInpuresol[i].strResol = "1";
                g_stWorksInpuresol[i].strUseOrg = "0";
                g_stWorksMPreset[i].MPresetVal = 0L;
                g_stWorksMPreset[i].MOffsetVal = 0L;
            }

            for (int i = 0; i < DEF_FRAME_MAX; i++)
            {
                g_stWorksOutDat[i].strOutDat = "0";
                g_stWorksAxisAdd[i].strMainSign = "+";
                g_stWorksAxisAdd[i].strMainAxis = "0";
                g_stWorksAxisAdd[i].strSubSign = " ";
                g_stWorksAxisAdd[i].strSubAxis = "0";
                g_stWorksCompMde[i].strKumi = "1";
                g_stWorksCompMde[i].strDan = "0";
                for (int j = 0; j < DEF_COMP_KUMI_MAX; j++)
                {
                    g_stWorksCompVal[i, j].C1 = 1000L;
                    g_stWorksCompVal[i, j].C2 = 2000L;
                    g_stWorksCompVal[i, j].C3 = 3000L;
                    g_stWorksCompVal[i, j].C4 = 4000L;
                }
                g_stWorksPreset[i].PresetVal = 0L;
                g_stWorksPreset[i].OffsetVal = 0L;
                g_stWorksPause[i].PAUSE = "0";
            }

            for (int i = 0; i < DEF_IOM_MAX; i++)
            {
                g_stWorksIN_IOM[i].B0 = "X";
                g_stWorksIN_IOM[i].B1 = "X";
                g_stWorksIN_IOM[i].B2 = "X";
                g_stWorksIN_IOM[i].B3 = "X";
                g_stWorksIN_IOM[i].B4 = "X";
                g_stWorksIN_IOM[i].B5 = "X";
                g_stWorksIN_IOM[i].B6 = "X";
                g_stWorksIN_IOM[i].B7 = "X";
                g_stWorksOUTIOM[i].B0 = "X";
                g_stWorksOUTIOM[i].B1 = "X";
                g_stWorksOUTIOM[i].B2 = "X";
                g_stWorksOUTIOM[i].B3 = "X";
                g_stWorksOUTIOM[i].B4 = "X";
                g_stWorksOUTIOM[i].B5 = "X";
                g_stWorksOUTIOM[i].B6 = "X";
                g_stWorksOUTIOM[i].B7 = "X";
            }

            g_stWorksOther.UNT = "0";
            g_stWorksMachineInfo.MAC = "00-03-44-89-02-AE";
            g_stWorksMachineInfo.SER = "12345678";
        }

        /// <summary>
        /// Resets both the g_stParam* and g_stWorks* sets to the same defaults, Param first.
        /// </summary>
        private void vAlldefaultParam()
        {
            vSetDefaultParam();
            vSetDefaultWorks();
        }

        #endregion
    }
}
