using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MG80ParameterTransferTool;
using Xunit;

// The tests share the unit's ports and the program's local UDP port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MG80ParameterTransferTool.Tests
{
    /// <summary>
    /// Reaches Form1's private members by reflection, so that the tests run the program's own code.
    /// </summary>
    static class Probe
    {
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Get(object o, string strName) => o.GetType().GetField(strName, ANY).GetValue(o);

        public static void Set(object o, string strName, object v) => o.GetType().GetField(strName, ANY).SetValue(o, v);

        public static object Call(object o, string strName, params object[] args) => o.GetType().GetMethod(strName, ANY).Invoke(o, args);

        public static T Ctl<T>(Form1 f, string strName) => (T)Get(f, strName);

        /// <summary>Reads one field of a struct field, such as g_stCmdCntrl.iCmdSeqResult.</summary>
        public static object GetIn(Form1 f, string strStruct, string strField)
        {
            object st = Get(f, strStruct);
            return st.GetType().GetField(strField).GetValue(st);
        }

        /// <summary>Sets one field of a struct field, such as g_stCmdCntrl.bWaitFlg.</summary>
        public static void SetIn(Form1 f, string strStruct, string strField, object v)
        {
            object st = Get(f, strStruct);
            st.GetType().GetField(strField).SetValue(st, v);
            Set(f, strStruct, st);
        }

        /// <summary>Reads one field of an element of a struct array, such as g_stWorksCompVal[2, 1].C3.</summary>
        public static object GetAt(Form1 f, string strArray, string strField, params int[] idx)
        {
            object st = ((Array)Get(f, strArray)).GetValue(idx);
            return st.GetType().GetField(strField).GetValue(st);
        }

        public static void SetAt(Form1 f, string strArray, string strField, object v, params int[] idx)
        {
            Array a = (Array)Get(f, strArray);
            object st = a.GetValue(idx);
            st.GetType().GetField(strField).SetValue(st, v);
            a.SetValue(st, idx);
        }

        public static string Log(Form1 f) => string.Join("\n", Ctl<ListBox>(f, "lstLog").Items.Cast<object>());

        /// <summary>
        /// Runs a read (0), write (1) or verify (2) sequence on this thread, set up as its button
        /// sets it up, and returns its result.
        /// </summary>
        public static int RunSeq(Form1 f, int iKind)
        {
            string[] strTbl = { "tbl_CmdSeqRead", "tbl_CmdSeqWrite", "tbl_CmdSeqVerify" };
            Set(f, "form2Instance", new Form2());
            SetIn(f, "g_stCmdCntrl", "iCmdSeqStep", 0);
            SetIn(f, "g_stCmdCntrl", "iCmdSeqStepMax", ((int[,])Get(f, strTbl[iKind])).GetLength(0));
            SetIn(f, "g_stCmdCntrl", "iCmdSeqKind", iKind);
            SetIn(f, "g_stCmdCntrl", "iCmdSeqResult", 1);
            SetIn(f, "g_stCmdCntrl", "bWaitFlg", true);
            Call(f, "backgroundWorker1_DoWork", null, new DoWorkEventArgs(null));
            return (int)GetIn(f, "g_stCmdCntrl", "iCmdSeqResult");
        }

        /// <summary>Saves the g_stParam* set to a new file and returns its path.</summary>
        public static string Save(Form1 f)
        {
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            Set(f, "ParamFileName", strPath);
            Assert.Equal(0, Call(f, "iSaveParamFile"));
            return strPath;
        }

        /// <summary>Opens a parameter file as Write and Verify do: the read's and the check's results.</summary>
        public static Tuple<int, int> Open(Form1 f, string strPath)
        {
            Set(f, "ParamFileName", strPath);
            Call(f, "vSetDefaultWorks");
            int iRead = (int)Call(f, "iReadParamFile");
            return Tuple.Create(iRead, iRead == 0 ? (int)Call(f, "iChkParamFile") : 0);
        }

        /// <summary>
        /// Closes a shown form and removes the log file that its Load made beside the test host.
        /// </summary>
        public static void Close(Form1 f)
        {
            f.Close();
            File.Delete((string)Get(f, "LogFileName"));
        }

        /// <summary>Lets the form's messages run until done() or the time is up.</summary>
        public static void Pump(Func<bool> done, int iMillis)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(iMillis);
            while (!done() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
