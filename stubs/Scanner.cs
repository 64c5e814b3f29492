// Stand-in for the terminal's barcode scanner device (namespace Scanner.InterfaceDevice).
// There is no scanner here: each line read from standard input is one scan, and Scan(code)
// raises a scan directly. Not the device's driver, only what the dialogs call.
using System;
using System.Threading;

namespace Scanner.InterfaceDevice
{
    public delegate void ActionReadScannerCodeHandler(object sender, ActionReadScannerCodeEventArgs e);

    public class ActionReadScannerCodeEventArgs : EventArgs
    {
        public ActionReadScannerCodeEventArgs(string scannerCode) { ScannerCode = scannerCode; }
        public string ScannerCode { get; private set; }
    }

    public interface IScanner
    {
        event ActionReadScannerCodeHandler Done;
        void EnableBar();
        void DisableBar();
        void ErrorBeep();
        void RegisteredEventScanner();
        void UnRegisteredEventScanner();
    }

    public class Scanner : IScanner
    {
        static Scanner _scanner;
        readonly SynchronizationContext _context;
        Thread _reader;
        bool _barEnabled;

        public event ActionReadScannerCodeHandler Done;

        Scanner()
        {
            _context = SynchronizationContext.Current ?? new System.Windows.Forms.WindowsFormsSynchronizationContext();
        }

        /// <summary>One scanner per process, as on the device.</summary>
        public static IScanner CreateScanner()
        {
            return _scanner ?? (_scanner = new Scanner());
        }

        public void EnableBar() { _barEnabled = true; }

        public void DisableBar() { _barEnabled = false; }

        public void ErrorBeep() { Console.Error.WriteLine("[scanner] beep"); }

        /// <summary>From now on each line of standard input becomes one scan on the UI thread.</summary>
        public void RegisteredEventScanner()
        {
            if (_reader != null)
                return;
            _reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    string code = line.Trim();
                    _context.Post(_ => Scan(code), null);
                }
            });
            _reader.IsBackground = true;
            _reader.Start();
        }

        public void UnRegisteredEventScanner() { }

        /// <summary>Raises Done while the bar is enabled; drops the code while it is disabled.</summary>
        public void Scan(string code)
        {
            if (_barEnabled && Done != null)
                Done(this, new ActionReadScannerCodeEventArgs(code));
        }
    }
}
