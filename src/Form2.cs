using System.Windows.Forms;

namespace MG80ParameterTransferTool
{
    /// <summary>
    /// Progress window shown while a read, write or verify sequence runs.
    /// </summary>
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }

        /* 進捗率(0～100) */
        public int ProgresssBarVal
        {
            set { progressBar1.Value = value; }
        }

        /* 進捗表示テキスト */
        public string lblProgressText
        {
            set
            {
                lblProgress.Text = value;
                // 表示を即時更新(進捗通知の間も描画されるように)
                lblProgress.Refresh();
            }
        }
    }
}
