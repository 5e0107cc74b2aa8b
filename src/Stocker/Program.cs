/*
 * Starts the app with FormState as its main window.
 */
using System;
using System.Windows.Forms;

namespace Stocker
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormState());
        }
    }
}
