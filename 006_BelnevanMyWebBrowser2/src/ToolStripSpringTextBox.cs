using System;
using System.Windows.Forms;
using System.Drawing;

namespace Belnevan.MyWebBrowser2
{
    /// <summary>
    /// 伸缩宽度控件
    /// </summary>
    public class ToolStripSpringTextBox : ToolStripTextBox
    {
        /// <summary>
        /// Fills whatever width the owning ToolStrip leaves over, split equally among visible
        /// spring boxes. Owner is dereferenced without a check, so the item must be on a ToolStrip.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Use the default size if the text box is on the overflow menu
            // or is on a vertical ToolStrip.
            if (IsOnOverflow || Owner.Orientation == Orientation.Vertical)
            {
                return DefaultSize;
            }
            else
            {
                // Declare a variable to store the total available width as 
                //  it is calculated, starting with the display width of the 
                //  owning ToolStrip.
                Int32 width = Owner.DisplayRectangle.Width;
                // Subtract the width of the overflow button if it is displayed. 
                if (Owner.OverflowButton.Visible)
                {
                    width = width - Owner.OverflowButton.Width -
                        Owner.OverflowButton.Margin.Horizontal;
                }
                // Declare a variable to maintain a count of ToolStripSpringTextBox 
                // items currently displayed in the owning ToolStrip. 
                Int32 springBoxCount = 0;
                foreach (ToolStripItem item in Owner.Items)
                {
                    // Ignore items on the overflow menu.
                    if (item.IsOnOverflow) continue;
                    if (item is ToolStripSpringTextBox)
                    {
                        // For ToolStripSpringTextBox items, increment the count and 
                        // subtract the margin width from the total available width.
                        springBoxCount++;
                        // Only the margin is taken for spring boxes, because their widths are what
                        // is being computed; using them would tie the result to the previous
                        // layout.
                        width -= item.Margin.Horizontal;
                    }
                    else
                    {
                        // For all other items, subtract the full width from the total
                        // available width.
                        width = width - item.Width - item.Margin.Horizontal;
                    }
                }
                // If there are multiple ToolStripSpringTextBox items in the owning
                // ToolStrip, divide the total available width between them. 
                if (springBoxCount > 1) width /= springBoxCount;
                // If the available width is less than the default width, use the
                // default width, forcing one or more items onto the overflow menu.
                if (width < DefaultSize.Width) width = DefaultSize.Width;
                // Retrieve the preferred size from the base class, but change the
                // width to the calculated width.
                Size size = base.GetPreferredSize(constrainingSize);
                // Only the width is replaced; the height stays as the base class computed it.
                size.Width = width;
                return size;
            }
        }
    }
}
