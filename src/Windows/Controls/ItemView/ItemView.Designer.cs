using System.ComponentModel;
using System.Windows.Forms;
using Solvelio.Windows.Controls;

namespace Solvelio.Windows.Controls.ItemView
{
    public partial class ItemView : ImageButton,IItem
    {
        protected override void Dispose(bool disposing)
        { 
    
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
         
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
