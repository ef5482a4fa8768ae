/*
 * Init must run before Write. It sets up the line with the external stty program and only then
 * opens the device for writing. UnInit closes the device and may be called more than once. IsValid
 * only reports whether the stream is open.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace PrintService.ImpressaoGDI.Comunicacao
{
    /// <summary>
    /// Writes straight to the port's device file (e.g. /dev/ttyS0); the line settings are applied
    /// with stty before the port is opened. Parity 0 is none, 1 odd, 2 even; stop bits 2 means two.
    /// </summary>
    public class NativeSerialCommHelper : ISerialCommHelper
    {
        private FileStream porta;

        public void Init(string portName, int baudRate, byte parity, byte stopBits, byte byteSize)
        {
            // Example: Init("/dev/ttyS0", 9600, 0, 1, 8) runs stty -F "/dev/ttyS0" 9600 cs8
            // -parenb -cstopb raw -echo. Any parity other than 0 or 1 is taken as even.
            var paridade = parity == 0 ? "-parenb" : parity == 1 ? "parenb parodd" : "parenb -parodd";
            var argumentos = string.Format("-F \"{0}\" {1} cs{2} {3} {4} raw -echo", portName, baudRate, byteSize, paridade, stopBits == 2 ? "cstopb" : "-cstopb");

            using (var stty = Process.Start(new ProcessStartInfo("stty", argumentos) { UseShellExecute = false }))
            {
                stty.WaitForExit();

                // A failed stty stops Init before any new stream is opened.
                if (stty.ExitCode != 0)
                    throw new IOException(string.Format("Não foi possível configurar a porta serial {0}.", portName));
            }

            porta = new FileStream(portName, FileMode.Open, FileAccess.Write);
        }

        public void UnInit()
        {
            if (porta != null)
            {
                porta.Dispose();
                porta = null;
            }
        }

        public bool IsValid
        {
            get { return porta != null; }
        }

        public int Write(byte[] data, int size)
        {
            if (!IsValid)
                throw new InvalidOperationException("A porta da impressora não foi inicializada.");

            // The stream is flushed after every write so the bytes reach the device at once. The
            // method always returns size.
            porta.Write(data, 0, size);
            porta.Flush();
            return size;
        }

        public int Write(byte[] data)
        {
            return Write(data, data.Length);
        }
    }
}
