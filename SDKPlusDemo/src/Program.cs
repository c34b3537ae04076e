/*
 * Runs SDKPlusForm on an STA thread, which Windows Forms requires.
 */
using System;
using System.Windows.Forms;

namespace SDKPlusDemo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SDKPlusForm());
        }
    }
}
