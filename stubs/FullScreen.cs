// Stand-in for the device's full-screen interop (namespace NERO.WindowsCE.Interop).
// On the terminal it stretches a dialog over the whole screen and sets the device font;
// on a desktop the dialog keeps the size and font its designer gave it.
using System.Windows.Forms;

namespace NERO.WindowsCE.Interop
{
    public static class FullScreen
    {
        public static void StartFullScreen(Control control) { }

        public static void ChangeFontOnDialog(Form form) { }
    }
}
