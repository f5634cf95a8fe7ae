/*
 * Runs the WinForms message loop with a new Configure form as its main form.
 */
using System;
using System.Windows.Forms;

namespace BlyncCommandServer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Configure());
        }
    }
}
