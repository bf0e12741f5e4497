/*
 * Computes a table-driven CRC-16 with the reflected polynomial 0xA001 and a zero initial value.
 * The constructor fills the 256-entry table once, and ComputeCrc folds each input byte through it.
 */
using System;

namespace CodeMeter
{
    internal class Crc16
    {
        private const ushort Polynomial = 0xA001;
        private ushort[] table = new ushort[256];

        public ushort ComputeCrc(byte[] A_0)
        {
            ushort u = 0;
            for (int i = 0; i < A_0.Length; i++)
            {
                byte b = (byte) (u ^ A_0[i]);
                // The low byte of the running CRC, XORed with the input byte, selects the table
                // entry; empty input returns 0.
                u = (ushort) ((u >> 8) ^ table[b]);
            }
            return u;
        }

        public byte[] ComputeCrcBytes(byte[] A_0)
        {
            // The two CRC bytes come out in the platform's byte order.
            return BitConverter.GetBytes(ComputeCrc(A_0));
        }

        public Crc16()
        {
            ushort u = 0;
            ushort u1 = 0;
            ushort u2 = 0;
            for (u2 = 0; u2 < table.Length; u2++)
            {
                u = 0;
                u1 = u2;
                for (byte b = 0; b < 8; b++)
                {
                    // Bitwise reference step: it shifts right and applies the polynomial whenever
                    // the low bits differ, giving the CRC of the single byte u2.
                    if (((u ^ u1) & 0x0001) != 0)
                    {
                        u = (ushort) ((u >> 1) ^ 0xA001);
                    }
                    else
                    {
                        u >>= 1;
                    }
                    u1 >>= 1;
                }
                table[u2] = u;
            }
        }
    }
}
