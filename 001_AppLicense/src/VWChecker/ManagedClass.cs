/*
 * Asks the user to confirm through an OK/Cancel dialog whose text and caption are the same
 * resource string, and reports the choice through a ref int.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VWChecker
{
    public static class ManagedClass
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowValue(ref int value)
        {
            string message = (string)ResolveText(5168);
            if (MessageBox.Show(message, message, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                value = 1;
            }
            else
            {
                // Any result other than OK, including closing the dialog, yields 2; the incoming
                // value is always overwritten.
                value = 2;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveText(int id)
        {
            return global::Internal.ResourceTable.p3PmljJicK(id);
        }
    }

}
