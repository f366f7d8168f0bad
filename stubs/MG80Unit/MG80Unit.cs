/*
 * Stand-in for the MG80 unit, a device that these machines lack; it is not the unit's firmware.
 * It answers the program's discovery on UDP 20000 and its commands on TCP 21000, one reply per
 * command, from a store of parameter texts that starts at the unit's defaults and keeps what is
 * written for as long as it runs. Run it only inside the network namespace of stubs/netns.sh.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace MG80UnitStub
{
    public class MG80Unit
    {
        const int UDP_PORT = (20000);
        const int TCP_PORT = (21000);
        const string HEX = "0123456789ABCDEF";

        readonly IPAddress ipAdr;
        /* "HEAD" -> value, as in "HEAD=value" */
        readonly Dictionary<string, string> dicParam = new Dictionary<string, string>();
        readonly List<TcpClient> lstClient = new List<TcpClient>();
        UdpClient udpServer;
        TcpListener tcpServer;

        public MG80Unit(IPAddress a_ipAdr)
        {
            ipAdr = a_ipAdr;

            dicParam["NIP"] = ipAdr.ToString();
            dicParam["NSM"] = "255.255.255.0";
            dicParam["NGW"] = "192.168.100.254";
            for (int i = 0; i < 16; i++)
            {
                string strNo = "[C0" + HEX[i];
                dicParam["IPR" + strNo + "A]"] = "+1";
                dicParam["REF" + strNo + "A]"] = "0";
                dicParam["MCV" + strNo + "A]"] = "+0.0000";
                dicParam["MCO" + strNo + "A]"] = "+0.0000";
                dicParam["OPD" + strNo + "S]"] = "0";
                dicParam["ADD" + strNo + "S]"] = "+0";
                dicParam["CMS" + strNo + "S]"] = "1";
                dicParam["CMM" + strNo + "S]"] = "0";
                dicParam["PSS" + strNo + "S]"] = "+0.0000";
                for (int j = 1; j <= 8; j++)
                {
                    for (int k = 1; k <= 4; k++)
                    {
                        dicParam["CMV" + strNo + "S]" + j + "," + k] = "+0." + k + "000";
                    }
                }
            }
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    dicParam["IOF[T" + i + "I" + j + "]"] = "X";
                    dicParam["IOF[T" + i + "O" + j + "]"] = "X";
                }
            }
            dicParam["UNT"] = "0";
            dicParam["MAC"] = "00-03-44-89-02-AE";
            dicParam["SER"] = "12345678";
            dicParam["VER"] = "1.00-STUB";
            dicParam["IVE"] = "1.00-STUB";
        }

        /// <summary>
        /// The reply to one command: a set "HEAD=value" of a known head stores the value and
        /// answers what is stored, a query "HEAD?" answers "HEAD=value", SAV and INI=0 are
        /// acknowledged, and anything else is answered with ERR.
        /// </summary>
        public string Reply(string strCmd)
        {
            lock (dicParam)
            {
                if ((strCmd == "SAV") || (strCmd == "INI=0"))
                {
                    return strCmd + " OK";
                }
                string strHead = strCmd.TrimEnd('?');
                int iEq = strCmd.IndexOf('=');
                if (iEq > 0)
                {
                    strHead = strCmd.Substring(0, iEq);
                    if (dicParam.ContainsKey(strHead))
                    {
                        /* ADD is kept as read back: "+[C0BA]-[C03A]" -> "+B-3" */
                        dicParam[strHead] = Regex.Replace(strCmd.Substring(iEq + 1), @"\[C0(.)A\]", "$1");
                    }
                }
                else if (strHead == strCmd)
                {
                    return "ERR";
                }
                string strVal;
                return dicParam.TryGetValue(strHead, out strVal) ? strHead + "=" + strVal : "ERR";
            }
        }

        public void Start()
        {
            udpServer = new UdpClient(new IPEndPoint(IPAddress.Any, UDP_PORT));
            tcpServer = new TcpListener(ipAdr, TCP_PORT);
            tcpServer.Start();
            vStartThread(vUdpLoop);
            vStartThread(vTcpLoop);
        }

        public void Stop()
        {
            udpServer.Close();
            tcpServer.Stop();
            lock (lstClient)
            {
                foreach (TcpClient objClient in lstClient)
                {
                    objClient.Close();
                }
            }
        }

        private static void vStartThread(ThreadStart fnLoop)
        {
            Thread th = new Thread(fnLoop);
            th.IsBackground = true;
            th.Start();
        }

        /* 検索(CON=0)に自分のアドレスを16進で返す: "CON=0,ADDR=C0A86401" */
        private void vUdpLoop()
        {
            try
            {
                while (true)
                {
                    IPEndPoint epRemote = null;
                    byte[] byRecv = udpServer.Receive(ref epRemote);
                    if (Encoding.ASCII.GetString(byRecv) == "CON=0")
                    {
                        string strHex = BitConverter.ToString(ipAdr.GetAddressBytes()).Replace("-", "");
                        byte[] bySend = Encoding.ASCII.GetBytes("CON=0,ADDR=" + strHex);
                        udpServer.Send(bySend, bySend.Length, epRemote);
                    }
                }
            }
            catch (Exception)
            {
                /* Stop() */
            }
        }

        private void vTcpLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient objClient = tcpServer.AcceptTcpClient();
                    /* Stop() resets the connection, so that no TIME_WAIT keeps the port from a restart */
                    objClient.LingerState = new LingerOption(true, 0);
                    lock (lstClient)
                    {
                        lstClient.Add(objClient);
                    }
                    vStartThread(() => vServe(objClient));
                }
            }
            catch (Exception)
            {
                /* Stop() */
            }
        }

        private void vServe(TcpClient objClient)
        {
            try
            {
                NetworkStream objStm = objClient.GetStream();
                byte[] byRecv = new byte[256];
                int iLen;
                while ((iLen = objStm.Read(byRecv, 0, byRecv.Length)) > 0)
                {
                    byte[] bySend = Encoding.ASCII.GetBytes(Reply(Encoding.ASCII.GetString(byRecv, 0, iLen)));
                    objStm.Write(bySend, 0, bySend.Length);
                }
            }
            catch (Exception)
            {
                /* 切断 */
            }
            objClient.Close();
        }

        static void Main(string[] args)
        {
            IPAddress ipAdr = IPAddress.Parse(args.Length > 0 ? args[0] : "192.168.100.1");
            new MG80Unit(ipAdr).Start();
            Console.WriteLine("MG80 stand-in at " + ipAdr + " (UDP " + UDP_PORT + ", TCP " + TCP_PORT + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
