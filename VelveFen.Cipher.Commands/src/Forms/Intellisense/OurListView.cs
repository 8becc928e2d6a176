/*
 * ListView subclass whose paint override only calls the base ListView painting.
 */
using System.Windows.Forms;


namespace VelveFen.Cipher.Commands.Forms.Intellisense
{
    public class OurListView : System.Windows.Forms.ListView
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

    }
}
