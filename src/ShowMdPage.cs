using System.Windows.Forms;

namespace RalveBex
{
    //实时行情界面
    public class ShowMdPage : Form
    {
    }
}
