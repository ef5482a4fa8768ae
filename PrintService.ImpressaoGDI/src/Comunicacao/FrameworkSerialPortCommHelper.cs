using System;
using System.IO.Ports;

namespace PrintService.ImpressaoGDI.Comunicacao
{
    /// <summary>
    /// Serial printer port through System.IO.Ports.SerialPort; parity and stop bits take the
    /// values of the Parity and StopBits enums (0 = none, 1 = one stop bit).
    /// </summary>
    public class FrameworkSerialPortCommHelper : ISerialCommHelper
    {
        private SerialPort porta;

        public void Init(string portName, int baudRate, byte parity, byte stopBits, byte byteSize)
        {
            porta = new SerialPort(portName, baudRate, (Parity)parity, byteSize, (StopBits)stopBits);
            porta.Open();
        }

        public void UnInit()
        {
            if (porta != null)
            {
                porta.Close();
                porta = null;
            }
        }

        public bool IsValid
        {
            get { return porta != null && porta.IsOpen; }
        }

        public int Write(byte[] data, int size)
        {
            if (!IsValid)
                throw new InvalidOperationException("A porta da impressora não foi inicializada.");

            porta.Write(data, 0, size);
            return size;
        }

        public int Write(byte[] data)
        {
            return Write(data, data.Length);
        }
    }
}
