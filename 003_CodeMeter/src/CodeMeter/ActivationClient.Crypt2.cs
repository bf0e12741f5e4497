/*
 * Runs encryption and decryption for a session. With no entry it uses local AES; with an entry it
 * sends requests through the transport. The public ProcessCrypt validates the command and length
 * and can compute or check a CRC kept in the crypt's base block. It then builds a 48-byte key
 * buffer by passing a 16-byte block through the entry and hands the payload to a buffer-based
 * ProcessCrypt overload. Each RunCrypt overload checks bounds, looks up a handle for the entry,
 * fills a request with a clone of the entry and probes the transport; every failure path returns
 * 0.
 */
using System;
using CodeMeter.Managing;

namespace CodeMeter
{
  internal partial class ActivationClient : CodeMeterSession
  {
    /// <summary>
    /// Returns the number of bytes processed, or 0 on failure; most validation failures call
    /// ReportError first.
    /// </summary>
    public int ProcessCrypt(
      HCMSysEntry entry,
      CmCryptOption option,
      CmCrypt2 crypt,
      byte[] data,
      int offset,
      uint length)
    {
      if (crypt == null)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }
      // The sum is taken as long so a large offset plus length cannot overflow int. For example,
      // offset 10 and length 4 need data.Length of at least 14.
      if (data.Length < offset + (long) length)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }
      if (entry == null)
      {
        // The entry-less path runs direct AES and requires every base crypt field checked here to
        // be zero; any other command falls through to the checks below.
        if (crypt.BaseCrypt.Crc != 0U
          || crypt.BaseCrypt.Ctrl != 0
          || crypt.BaseCrypt.EncryptionCode != 0U
          || crypt.BaseCrypt.EncryptionCodeOptions != 0U
          || crypt.BaseCrypt.FeatureCode != 0U
          || crypt.BaseCrypt.KeyExtType != 0U
          || crypt.BaseCrypt.ReleaseDate.GetTime() != 0U)
        {
          this.ReportError(ErrorCodes2.InvalidParameter);
          return 0;
        }
        AesCipher cipher = new AesCipher();
        cipher.SetKey(crypt.DirectAesKey);
        cipher.SetIv(crypt.InitKey);
        // processed goes in as the requested length and comes back through ref as the count
        // returned to the caller.
        uint processed = length;
        CmCryptOption directCommand = option & CmCryptOption.CmdMask;
        if (directCommand == CmCryptOption.AesEncryptCbcDirect)
          return cipher.EncryptCbc(data, offset, ref processed) ? (int) processed : 0;
        if (directCommand == CmCryptOption.AesDecryptCbcDirect)
          return cipher.DecryptCbc(data, offset, ref processed) ? (int) processed : 0;
      }

      CmCryptOption cmCryptOption = option & CmCryptOption.CmdMask;
      // Only the two direct AES commands skip entry validation.
      if (cmCryptOption != CmCryptOption.AesEncryptCbcDirect
        && cmCryptOption != CmCryptOption.AesDecryptCbcDirect
        && !this.IsValidEntry(entry))
        return 0;
      // Commands numbered 0 to 2 go straight to the entry crypt, with no CRC or key-buffer
      // handling.
      if ((uint) cmCryptOption <= 2U)
        return this.RunCrypt(entry, option, crypt, data, offset, length);
      // The unsigned subtraction tests both ends at once. Values below 3 wrap to large numbers, so
      // only 3 through 9 pass; 10 gives 7, which exceeds 6 and is rejected.
      if ((uint) ((int) cmCryptOption - 3) > 6U)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }

      bool autoKey = (option & CmCryptOption.AutoKey) != 0;
      if (cmCryptOption != CmCryptOption.Stream)
      {
        // Block modes need at least one 16-byte block, or 32 bytes with AutoKey, because the first
        // 16 bytes then hold the key header.
        int minimumLength = autoKey ? 32 : 16;
        if ((long) length < minimumLength)
        {
          this.ReportError(ErrorCodes2.InvalidParameter);
          return 0;
        }
      }
      // Stream mode skipped the minimum check above, so an empty stream is caught here.
      if (length == 0U)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }
      if (autoKey && cmCryptOption == CmCryptOption.Stream)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }

      uint remaining = length;
      // CalcCrc hashes the input before any crypt and stores the result in crypt.BaseCrypt.Crc.
      if ((crypt.BaseCrypt.Ctrl & CmBaseCrypt.Option.CalcCrc) != 0)
      {
        CryptBuffer crcBuffer = new CryptBuffer();
        uint crc = 0U;
        // Update takes only a buffer and a length, so a nonzero offset needs a zero-based copy of
        // the range.
        if (offset != 0)
        {
          byte[] segment = new byte[(int) length];
          Array.Copy(data, offset, segment, 0, (int) length);
          crcBuffer.Update(segment, length);
          Array.Copy(segment, 0, data, offset, (int) length);
        }
        else
          crcBuffer.Update(data, length);
        // The zero crc is serialized only to give Finish a buffer sized for a uint, which is then
        // read back as the checksum.
        byte[] crcBytes = Serializer.ToByteArray((object) crc);
        crcBuffer.Finish(ref crcBytes);
        crc = (uint) Serializer.FromByteArray(typeof (uint), crcBytes);
        crypt.BaseCrypt.Crc = crc;
      }
      // CheckCrc is read here because the next line clears both CRC flags.
      bool checkCrc = (crypt.BaseCrypt.Ctrl & CmBaseCrypt.Option.CheckCrc) != 0;

      // The flags are cleared before the RunCrypt calls below pass crypt along, so those calls do
      // not carry them.
      crypt.BaseCrypt.Ctrl &= ~(CmBaseCrypt.Option.CalcCrc | CmBaseCrypt.Option.CheckCrc);
      // The buffer has three 16-byte slots. Without AutoKey only the first 16 bytes are used as
      // the key; with AutoKey all 48 bytes are used.
      using (ByteBuffer keyBuffer = new ByteBuffer(48))
      {
        uint keyLength = (uint) keyBuffer.Data.Length;
        if (!autoKey)
        {
          // InitKey is encrypted through the entry in place, and that 16-byte result becomes the
          // key.
          Array.Copy(crypt.InitKey, 0, keyBuffer.Data, 0, crypt.InitKey.Length);
          if (this.RunCrypt(entry, CmCryptOption.DirectEncryption, crypt, keyBuffer.Data, 0, 16U) == 0)
            return 0;
          keyLength = 16U;
        }
        else
        {
          // With AutoKey, the first 16 bytes of data are a header that is crypted through the
          // entry. The header is saved before and after that call, into slots 0 and 16 in an order
          // set by direction, and InitKey fills the slot at 32.
          CmCryptOption direction = CmCryptOption.DirectEncryption;
          switch (cmCryptOption)
          {
            case CmCryptOption.AesEncryptEcb:
            case CmCryptOption.AesEncryptCfb:
            case CmCryptOption.AesEncryptCbc:
              direction = CmCryptOption.DirectEncryption;
              Array.Copy(data, offset, keyBuffer.Data, 0, 16);
              break;
            case CmCryptOption.AesDecryptEcb:
            case CmCryptOption.AesDecryptCfb:
            case CmCryptOption.AesDecryptCbc:
              direction = CmCryptOption.DirectDecryption;
              Array.Copy(data, offset, keyBuffer.Data, 16, 16);
              break;
          }
          if (this.RunCrypt(entry, direction, crypt, data, offset, 16U) == 0)
            return 0;
          if (direction != 0)
            Array.Copy(data, offset, keyBuffer.Data, 0, 16);
          else
            Array.Copy(data, offset, keyBuffer.Data, 16, 16);
          Array.Copy(crypt.InitKey, 0, keyBuffer.Data, 32, crypt.InitKey.Length);
          // The payload after the header is processed separately, so offset and remaining skip
          // those 16 bytes.
          offset += 16;
          remaining = length - 16U;
        }

        // This buffer-based overload does the bulk work and reports the processed count back
        // through remaining.
        if (!this.ProcessCrypt(option, keyBuffer.Data, keyLength, data, offset, ref remaining))
          return 0;

        if (autoKey)
        {
          // The header is counted again so the CRC and length checks cover the whole range. For
          // example, with length 48 the payload is 32, and restoring 16 gives 48, which matches
          // length.
          offset -= 16;
          remaining += 16U;
        }

        if (checkCrc)
        {
          // CheckCrc hashes the output and compares it with the CRC the caller supplied.
          CryptBuffer crcBuffer = new CryptBuffer();
          uint crc = 0U;
          if (offset != 0)
          {
            byte[] segment = new byte[(int) remaining];
            Array.Copy(data, offset, segment, 0, (int) remaining);
            crcBuffer.Update(segment, remaining);
            Array.Copy(segment, 0, data, offset, (int) remaining);
          }
          else
            crcBuffer.Update(data, remaining);
          byte[] crcBytes = Serializer.ToByteArray((object) crc);
          crcBuffer.Finish(ref crcBytes);
          crc = (uint) Serializer.FromByteArray(typeof (uint), crcBytes);
          if (crypt.BaseCrypt.Crc != crc)
          {
            this.ReportError(ErrorCodes2.CrcVerifyFailed);
            return 0;
          }
        }

        // Any shortfall in processed bytes is reported as a crypt failure rather than returned as
        // a partial count.
        if (remaining != length)
        {
          this.ReportError(ErrorCodes2.CryptionFailed);
          return 0;
        }
        return (int) remaining;
      }
    }

    /// <summary>
    /// Sends one crypt request for the entry and copies the result into data at offset; it returns
    /// 0 if the bounds check or the transport probe fails.
    /// </summary>
    private int RunCrypt(
      HCMSysEntry entry,
      CmCryptOption option,
      CmCrypt crypt,
      byte[] data,
      int offset,
      uint length)
    {
      if (data.Length < offset + (long) length)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }
      CryptItem item = new CryptItem();
      uint tHandle = handles.GetTHandle(entry);
      item.Initialize(entry.Clone(), option, crypt, data, offset, length, tHandle);
      // The transport is told the expected request and response sizes: the serialized struct plus
      // 4 plus the payload, so a 16-byte payload adds 20.
      if (!transport.Probe(item, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptRequest)) + 4) + length, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptResponse)) + 4) + length))
        return 0;
      return (int) item.CopyResult(crypt, data, offset);
    }

    private int RunCrypt(
      HCMSysEntry entry,
      CmCryptOption option,
      CmCrypt2 crypt,
      byte[] data,
      int offset,
      uint length)
    {
      if (data.Length < offset + (long) length)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }
      CryptItemV2 item = new CryptItemV2();
      uint tHandle = handles.GetTHandle(entry);
      item.Initialize2(entry.Clone(), option, crypt, data, offset, length, tHandle);
      // Same flow as the CmCrypt overload, using the version-2 request and response types.
      if (!transport.Probe(item, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptRequest2)) + 4) + length, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptResponse2)) + 4) + length))
        return 0;
      return (int) item.CopyResult2(crypt, data, offset);
    }

    private int RunCrypt(
      HCMSysEntry entry,
      CmCryptOption option,
      CmCryptSim crypt,
      byte[] data,
      int offset,
      uint length)
    {
      if (data.Length < offset + (long) length)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }
      SimCryptItem item = new SimCryptItem();
      uint tHandle = handles.GetTHandle(entry);
      item.InitializeSim(entry.Clone(), (uint) option, crypt, data, offset, length, tHandle);
      if (!transport.Probe(item, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptSimRequest)) + 4) + length, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptSimResponse)) + 4) + length))
        return 0;
      byte[] result;
      // The sim result comes back as a separate array, and length bytes of it are copied into data
      // at offset.
      uint num = item.CopyResultSim(crypt, out result);
      Array.Copy(result, 0, data, offset, (int) length);
      return (int) num;
    }

    private int RunCrypt(
      HCMSysEntry entry,
      CmCryptOption option,
      CmCryptSim2 crypt,
      byte[] data,
      int offset,
      uint length)
    {
      if (data.Length < offset + (long) length)
      {
        this.ReportError(ErrorCodes2.InvalidParameter);
        return 0;
      }
      // Same flow for CmCryptSim2, using a ProtectedBlockStore as the request object.
      ProtectedBlockStore store = new ProtectedBlockStore();
      uint tHandle = handles.GetTHandle(entry);
      store.Prepare(entry.Clone(), (uint) option, crypt, data, offset, length, tHandle);
      if (!transport.Probe(store, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptSim2Request)) + 4) + length, (uint) (Serializer.SizeOf(typeof (CodeMeterSession.CryptSim2Response)) + 4) + length))
        return 0;
      byte[] keySim;
      uint num = store.ReadBlock(crypt, out keySim);
      Array.Copy(keySim, 0, data, offset, (int) length);
      return (int) num;
    }
  }
}
