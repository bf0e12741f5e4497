using System;
using System.Windows.Forms;

namespace CodeMeter
{
    internal partial class ActivationClient : CodeMeterSession
    {
        /// <summary>
        /// Returns the number of bytes processed, or 0 after reporting an error. Commands 0 to 2 go
        /// straight to the runtime; commands 3 to 9 get the CRC and key handling below.
        /// </summary>
        public int Process(HCMSysEntry hCMSys, CmCryptOption dwOption, CmCrypt bCrypt, byte[] pbBuffer, int dwOffset, uint dwSize)
        {
            if (!IsValidEntry(hCMSys))
            {
                return 0;
            }

            // The long cast keeps the sum from overflowing int. For example, offset 10 with size
            // 4294967295 is still compared correctly against the buffer length.
            if (bCrypt == null || pbBuffer.Length < dwOffset + (long)dwSize)
            {
                ReportError(ErrorCodes2.InvalidParameter);
                return 0;
            }

            CmCryptOption cryptCmd = dwOption & CmCryptOption.CmdMask;
            uint commandNumber = (uint)cryptCmd;
            // Command numbers 0, 1 and 2 skip every check below, including the CRC and auto-key
            // handling.
            if (commandNumber <= 2u)
            {
                return RunCrypt(hCMSys, dwOption, bCrypt, pbBuffer, dwOffset, dwSize);
            }

            // The unsigned subtraction wraps values below 3 to large numbers, so only commands 3
            // to 9 get past this check.
            if (commandNumber - 3u > 6u)
            {
                ReportError(ErrorCodes2.InvalidParameter);
                return 0;
            }

            bool useAutoKey = (dwOption & CmCryptOption.AutoKey) != 0;

            if (cryptCmd != CmCryptOption.Stream)
            {
                // Block modes need at least one 16-byte block. Auto-key needs a second one,
                // because the first block is used up as key material.
                ulong minDataLength = 16;
                if (useAutoKey)
                {
                    minDataLength = 32;
                }

                if (dwSize < minDataLength)
                {
                    ReportError(ErrorCodes2.InvalidParameter);
                    return 0;
                }
            }

            // This only matters for Stream, which skipped the minimum-length check above.
            if (dwSize == 0)
            {
                ReportError(ErrorCodes2.InvalidParameter);
                return 0;
            }

            // Auto-key takes its key from a first block, which a stream command does not have.
            if (useAutoKey && cryptCmd == CmCryptOption.Stream)
            {
                ReportError(ErrorCodes2.InvalidParameter);
                return 0;
            }

            uint cryptLength = dwSize;

            if ((bCrypt.BaseCrypt.Ctrl & CmBaseCrypt.Option.CalcCrc) != 0)
            {
                CryptBuffer crcCalculator = new CryptBuffer();
                uint crcValue = 0;

                // The slice is copied to index 0 because Update is given only a length, not an
                // offset. It is copied back so the caller's buffer stays in step with the slice.
                if (dwOffset != 0)
                {
                    byte[] crcData = new byte[(int)dwSize];
                    Array.Copy(pbBuffer, dwOffset, crcData, 0, (int)dwSize);
                    crcCalculator.Update(crcData, dwSize);
                    Array.Copy(crcData, 0, pbBuffer, dwOffset, (int)dwSize);
                }
                else
                {
                    crcCalculator.Update(pbBuffer, dwSize);
                }

                byte[] crcBytes = Managing.Serializer.ToByteArray(crcValue);
                crcCalculator.Finish(ref crcBytes);
                crcValue = (uint)Managing.Serializer.FromByteArray(typeof(uint), crcBytes);

                bCrypt.BaseCrypt.Crc = crcValue;
            }

            bool checkCrc = false;
            if ((bCrypt.BaseCrypt.Ctrl & CmBaseCrypt.Option.CheckCrc) != 0)
            {
                checkCrc = true;
            }

            bCrypt.BaseCrypt.Ctrl &= ~(CmBaseCrypt.Option)0x30000;

            using (ByteBuffer keyBuffer = new ByteBuffer(48))
            {
                uint keyLength = (uint)keyBuffer.Data.Length;

                // Without auto-key, the init key is passed through the dongle and the first 16
                // bytes of the result become the key.
                if (!useAutoKey)
                {
                    Array.Copy(bCrypt.InitKey, 0, keyBuffer.Data, 0, bCrypt.InitKey.Length);
                    if (RunCrypt(hCMSys, CmCryptOption.DirectEncryption, bCrypt, keyBuffer.Data, 0, 16u) == 0)
                    {
                        return 0;
                    }

                    keyLength = 16;
                }
                else
                {
                    CmCryptOption commandOption = CmCryptOption.DirectEncryption;
                    switch (cryptCmd)
                    {
                        case CmCryptOption.AesEncryptEcb:
                        case CmCryptOption.AesEncryptCfb:
                        case CmCryptOption.AesEncryptCbc:
                        {
                            commandOption = CmCryptOption.DirectEncryption;
                            Array.Copy(pbBuffer, dwOffset, keyBuffer.Data, 0, 16);
                            break;
                        }

                        case CmCryptOption.AesDecryptEcb:
                        case CmCryptOption.AesDecryptCfb:
                        case CmCryptOption.AesDecryptCbc:
                        {
                            commandOption = CmCryptOption.DirectDecryption;
                            Array.Copy(pbBuffer, dwOffset, keyBuffer.Data, 16, 16);
                            break;
                        }
                    }

                    // The first block is processed in place, and the result is then stored in the
                    // matching half of the key buffer.
                    if (RunCrypt(hCMSys, commandOption, bCrypt, pbBuffer, dwOffset, 16u) == 0)
                    {
                        return 0;
                    }

                    if (commandOption != 0)
                    {
                        Array.Copy(pbBuffer, dwOffset, keyBuffer.Data, 0, 16);
                    }
                    else
                    {
                        Array.Copy(pbBuffer, dwOffset, keyBuffer.Data, 16, 16);
                    }

                    // The init key fills the last third of the 48-byte key buffer, bytes 32 to 47.
                    Array.Copy(bCrypt.InitKey, 0, keyBuffer.Data, 32, bCrypt.InitKey.Length);
                    // The key block is excluded from the main run. For example, size 48 at offset
                    // 0 processes 32 bytes starting at offset 16.
                    dwOffset += 16;
                    cryptLength = dwSize - 16;
                }

                bool ret = ProcessCrypt(dwOption, keyBuffer.Data, keyLength, pbBuffer, dwOffset, ref cryptLength);
                if (!ret)
                {
                    return 0;
                }

                if (useAutoKey)
                {
                    // Restores the caller's offset and length so the CRC check and the return
                    // value cover the whole buffer, key block included.
                    dwOffset -= 16;
                    cryptLength += 16;
                }

                if (checkCrc)
                {
                    CryptBuffer verifyCalculator = new CryptBuffer();
                    uint verifyCrc = 0;

                    if (dwOffset != 0)
                    {
                        byte[] verifyData = new byte[(int)cryptLength];
                        Array.Copy(pbBuffer, dwOffset, verifyData, 0, (int)cryptLength);
                        verifyCalculator.Update(verifyData, cryptLength);
                        Array.Copy(verifyData, 0, pbBuffer, dwOffset, (int)cryptLength);
                    }
                    else
                    {
                        verifyCalculator.Update(pbBuffer, cryptLength);
                    }

                    byte[] tempCrc = Managing.Serializer.ToByteArray(verifyCrc);
                    verifyCalculator.Finish(ref tempCrc);
                    verifyCrc = (uint)Managing.Serializer.FromByteArray(typeof(uint), tempCrc);

                    if (bCrypt.BaseCrypt.Crc != verifyCrc)
                    {
                        ReportError(ErrorCodes2.CrcVerifyFailed);
                        return 0;
                    }
                }

                // Partial processing counts as failure, so the caller only ever gets back the full
                // requested size.
                if (cryptLength != dwSize)
                {
                    ReportError(ErrorCodes2.CryptionFailed);
                    return 0;
                }

                return (int)cryptLength;
            }
        }
    }
}
