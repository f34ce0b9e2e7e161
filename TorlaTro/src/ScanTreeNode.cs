using System.Drawing;
using System.Windows.Forms;

namespace TorlaTro
{
  /*
   * We just need to extend the TreeViewNode to store a little more information
   */
  public class ScanTreeNode : TreeNode
  {
    /// <summary>
    /// Lets each tree entry keep its scanned page and an optional working bitmap alongside the
    /// displayed node.
    /// </summary>
    public ScannedImage ScannedImage { get; set; }
    public Bitmap TemporaryImage { get; set; }

  }
}
