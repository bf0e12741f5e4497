using System;
using CodeMeter.Managing;

namespace CodeMeter
{
    internal class LicenseRequestChannel : CodeMeterSession
    {
        protected FasBlockRequestWithData requestPacket = new FasBlockRequestWithData();
        protected FasBlockResponseWithData responsePacket = new FasBlockResponseWithData();

        public LicenseRequestChannel()
            : base()
        {
            // Each channel is bound to a single CommandCode, which TryGetSessionInfo writes into
            // the header of every request.
            State = CommandCode.ReadPage;
        }

        public void Send(HCMSysEntry client, CmLtFlags options, CmLtRequest request, byte[] data, uint hContainer)
        {
            // Fill Request structure
            requestPacket.Entry = client.Clone();
            // The container handle is OR-ed into a cloned entry so that the caller's HCMSysEntry
            // is not modified. Bits already set in the client handle remain set.
            requestPacket.Entry.handle |= hContainer;
            requestPacket.Index = (uint)options;
            requestPacket.Block = new dfCmLtRequest(request);

            // Data istypisch ein bytes Array das theoretisch gar genullt sein kann.
            // Das wird leider vom CmApi weder in C/C++ noch .net akzeptiert/zugelassen/interpretiert
            // was freilich zu verwirrenden Ergebnissen führt.

            if (data != null)
            {
                // The data is copied so that later changes to the caller's array cannot alter a
                // request that is waiting to be serialized.
                requestPacket.Data = new byte[data.Length];
                Array.Copy(data, 0, requestPacket.Data, 0, requestPacket.Data.Length);
            }
            else
            {
                // A null payload becomes an empty array. TryGetSessionInfo reads Data.Length with
                // no null check, so this replacement is required.
                requestPacket.Data = new byte[0];
            }

            // The RawBlock5000 count is captured first and then cleared, so each Send consumes it
            // once. A second Send without a refill would send zero.
            requestPacket.Offset = (uint)ActivationClient.GetInstance().catalog.GetCount(ActivationClient.BufferTable.BufferKind.RawBlock5000);
            ActivationClient.GetInstance().catalog.ClearData(ActivationClient.BufferTable.BufferKind.RawBlock5000);
        }

        public bool Receive(out byte[] CmLtResultData)
        {
            if (responsePacket.Data == null)
            {
                CmLtResultData = new byte[0];
                return false;
            }
            else
            {
                CmLtResultData = new byte[responsePacket.Data.Length];
                Array.Copy(responsePacket.Data, CmLtResultData, CmLtResultData.Length);
            }

            // The return value is true only if a reply was stored and its byte count is nonzero.
            // An empty but successful reply returns false, even though CmLtResultData is set.
            return responsePacket.Value != 0;
        }

        public override bool TryGetSessionInfo(out byte[] serializedBytes)
        {
            // Fill Request
            FasBlockRequest Data = new FasBlockRequest();

            SetState(ref Data.Command, State);
            AssignEntry(ref Data.Entry, requestPacket.Entry);

            Data.Index = requestPacket.Index;
            Data.Block = requestPacket.Block;
            Data.Offset = requestPacket.Offset;
            Data.Length = (uint)requestPacket.Data.Length;

            byte[] requestBuffer = Serializer.ToByteArray(Data);

            // Fill Data
            serializedBytes = new byte[requestBuffer.Length + Data.Length];
            Array.Copy(requestBuffer, 0, serializedBytes, 0, requestBuffer.Length);
            Array.Copy(requestPacket.Data, 0, serializedBytes, requestBuffer.Length, requestPacket.Data.Length);

            return true;
        }

        public override bool TryValidateResponse(byte[] ComResult)
        {
            // Replies shorter than the fixed header are rejected before deserializing, because
            // FromByteArray would otherwise read past the end of the buffer.
            int headerSize = Serializer.SizeOf(typeof(FasBlockResponse));

            if (ComResult.Length < headerSize)
                return false;

            FasBlockResponse Data = (FasBlockResponse)Serializer.FromByteArray(typeof(FasBlockResponse), ComResult);

            LastError = FilterError(Data.Status);
            responsePacket.Value = UIntHelper.Identity(Data.Value);

            // On a runtime error, the reply is still treated as well formed, so the caller reads
            // the error from LastError. responsePacket.Data keeps whatever it held before, which
            // is null if no earlier reply succeeded.
            if (LastError != 0)
                return true;

            // The sum is taken as long so that a Value near uint.MaxValue cannot wrap around and
            // pass the bounds check. For example, a Value of 0xFFFFFFF0 plus a 16-byte header is
            // larger than any real reply.
            if ((long)responsePacket.Value + headerSize > ComResult.Length)
                return false;

            responsePacket.Data = new byte[responsePacket.Value];
            Array.Copy(ComResult, headerSize, responsePacket.Data, 0, (int)responsePacket.Value);

            return true;
        }

        internal uint GetState()
        {
            return responsePacket.Value;
        }
    } // LicenseRequestChannel

    internal class LicenseTransferChannel : CodeMeterSession
    {
        protected PackedEntryRequestWithData transferRequest = new PackedEntryRequestWithData();
        protected PackedEntryResponseWithData transferResponse = new PackedEntryResponseWithData();

        public LicenseTransferChannel()
            : base()
        {
            State = CommandCode.WritePage;
        }

        public void Send(HCMSysEntry client, CmLtFlags options, CmLtTransfer transfer, byte[] data, uint hContainer)
        {
            // Fill Request structure
            transferRequest.Entry = client.Clone();
            transferRequest.Entry.handle |= hContainer;
            transferRequest.Index = (uint)options;
            transferRequest.Command2 = new LicenseBlob(transfer);

            if (data != null)
            {
                transferRequest.Data = new byte[data.Length];
                Array.Copy(data, 0, transferRequest.Data, 0, transferRequest.Data.Length);
            }
            else
            {
                transferRequest.Data = new byte[0];
            }

            // The RawBlock20000 count is captured before the catalog entry is cleared. Reversing
            // these two steps would always send zero.
            transferRequest.Length = (uint)ActivationClient.GetInstance().catalog.GetCount(ActivationClient.BufferTable.BufferKind.RawBlock20000);
            ActivationClient.GetInstance().catalog.ClearData(ActivationClient.BufferTable.BufferKind.RawBlock20000);
        }

        // Let user check results
        public bool Receive(out LicenseBlob _Property, out byte[] CmLtResultData)
        {
            CmLtResultData = new byte[0];
            _Property = null;

            // When no LicenseBlob was parsed, the result is false and _Property is null. This
            // happens before a reply arrives or after a non-overflow error.
            if (transferResponse.Command == null)
                return false;

            _Property = transferResponse.Command;

            // Having a LicenseBlob but no data is reported as success. This is the overflow case,
            // where the caller still gets the blob and should check LastError.
            if (transferResponse.Data == null)
                return true;

            CmLtResultData = new byte[transferResponse.Data.Length];
            Array.Copy(transferResponse.Data, CmLtResultData, CmLtResultData.Length);

            // As with the request channel, a zero Value returns false even when a data array is
            // present.
            return transferResponse.Value != 0;
        }

        public override bool TryGetSessionInfo(out byte[] serializedBytes)
        {
            // Fill Request
            PackedEntryRequest Data = new PackedEntryRequest();

            SetState(ref Data.Command, State);
            AssignEntry(ref Data.Entry, transferRequest.Entry);

            Data.Index = transferRequest.Index;
            Data.Command2 = transferRequest.Command2;
            // In this request, Offset carries the payload byte count and Length carries the buffer
            // count. Both the serialized size and the trailing copy depend on Offset matching
            // transferRequest.Data.Length.
            Data.Offset = (uint)transferRequest.Data.Length;
            Data.Length = transferRequest.Length;

            byte[] requestBuffer = Serializer.ToByteArray(Data);

            // Fill Data
            serializedBytes = new byte[requestBuffer.Length + Data.Offset];
            Array.Copy(requestBuffer, 0, serializedBytes, 0, requestBuffer.Length);
            Array.Copy(transferRequest.Data, 0, serializedBytes, requestBuffer.Length, transferRequest.Data.Length);

            return true;
        }

        public override bool TryValidateResponse(byte[] ComResult)
        {
            int headerSize = Serializer.SizeOf(typeof(PackedEntryResponse));

            if (ComResult.Length < headerSize)
                return false;

            PackedEntryResponse Data = (PackedEntryResponse)Serializer.FromByteArray(typeof(PackedEntryResponse), ComResult);

            LastError = FilterError(Data.Status);
            transferResponse.Value = UIntHelper.Identity(Data.Value);

            if (LastError != 0
                && LastError != ErrorCodes2.BufferOverflow
                && LastError != ErrorCodes2.TransferBufferOverflow)
                return true;

            // The length check runs only on success. On an overflow status, Value can claim more
            // bytes than were returned, so it is not compared against the buffer length.
            if (LastError == 0 && (long)transferResponse.Value + headerSize > ComResult.Length)
                return false;

            transferResponse.Command = new LicenseBlob();
            byte[] propertyBytes = new byte[transferResponse.Command.GetSize()];
            // The LicenseBlob bytes are read from a fixed offset of 8 into the reply, not from
            // headerSize. The reply must therefore hold at least 8 + GetSize() bytes, or
            // Array.Copy throws.
            Array.Copy(ComResult, 8, propertyBytes, 0, propertyBytes.Length);
            ((ICmGetSet)transferResponse.Command).Set(propertyBytes);

            if (LastError != 0)
                return true;

            transferResponse.Data = new byte[transferResponse.Value];
            Array.Copy(ComResult, headerSize, transferResponse.Data, 0, (int)transferResponse.Value);

            return true;
        }

        internal uint GetState()
        {
            return transferResponse.Value;
        }
    } // LicenseTransferChannel

    internal class LicenseStatusChannel : CodeMeterSession
    {
        protected PackedSegmentRequestWithData statusRequest = new PackedSegmentRequestWithData();
        protected PackedValueResponse statusResponse = new PackedValueResponse();

        public LicenseStatusChannel()
            : base()
        {
            State = CommandCode.ReadLog;
        }

        public void Send(HCMSysEntry client, CmLtFlags options, byte[] data, uint hContainer)
        {
            // Fill Request
            statusRequest.Entry = client.Clone();
            statusRequest.Entry.handle |= hContainer;
            // For this command, the option flags go into Offset rather than Index.
            statusRequest.Offset = (uint)options;

            if (data != null)
            {
                statusRequest.Data = new byte[data.Length];
                Array.Copy(data, 0, statusRequest.Data, 0, statusRequest.Data.Length);
            }
            else
            {
                statusRequest.Data = new byte[0];
            }
        }

        /// <summary>
        /// The status and return channels report only the filtered error. Their Value is stored but
        /// never exposed.
        /// </summary>
        public ErrorCodes2 GetState()
        {
            return LastError;
        }

        public override bool TryGetSessionInfo(out byte[] serializedBytes)
        {
            // Fill Request
            PackedSegmentRequest Data = new PackedSegmentRequest();

            SetState(ref Data.Command, State);
            AssignEntry(ref Data.Entry, statusRequest.Entry);

            Data.Offset = statusRequest.Offset;
            Data.Length = (uint)statusRequest.Data.Length;

            byte[] requestBuffer = Serializer.ToByteArray(Data);

            // Fill Data
            serializedBytes = new byte[requestBuffer.Length + Data.Length];
            Array.Copy(requestBuffer, 0, serializedBytes, 0, requestBuffer.Length);
            Array.Copy(statusRequest.Data, 0, serializedBytes, requestBuffer.Length, statusRequest.Data.Length);

            return true;
        }

        public override bool TryValidateResponse(byte[] ComResult)
        {
            // These replies carry no payload, so only the header size is checked and the extra
            // bytes are ignored.
            if (ComResult.Length < Serializer.SizeOf(typeof(PackedValueResponse)))
                return false;

            PackedValueResponse Data = (PackedValueResponse)Serializer.FromByteArray(typeof(PackedValueResponse), ComResult);

            LastError = FilterError(Data.Status);
            statusResponse.Value = UIntHelper.Identity(Data.Value);

            return true;
        }
    } // LicenseStatusChannel

    internal class LicenseQueryChannel : CodeMeterSession
    {
        protected PackedBlockRequest queryRequest = new PackedBlockRequest();
        protected PackedValueResponse2WithData queryResponse = new PackedValueResponse2WithData();

        public LicenseQueryChannel()
            : base()
        {
            State = CommandCode.WriteLog;
        }

        public void Send(HCMSysEntry client, CmLtFlags options, CmLtRequest request, uint hContainer)
        {
            // Fill Request structure
            queryRequest.Entry = client.Clone();
            queryRequest.Entry.handle |= hContainer;
            queryRequest.Index = (uint)options;
            queryRequest.Block = new dfCmLtRequest(request);
            // The RawBlock2000 count is read and then cleared, as in the other channels. Only the
            // first query after a refill carries a nonzero Length.
            queryRequest.Length = (uint)ActivationClient.GetInstance().catalog.GetCount(ActivationClient.BufferTable.BufferKind.RawBlock2000);
            ActivationClient.GetInstance().catalog.ClearData(ActivationClient.BufferTable.BufferKind.RawBlock2000);
        }

        public bool Receive(out byte[] CmLtResultData)
        {
            if (queryResponse.Data == null)
            {
                CmLtResultData = new byte[0];
                return false;
            }

            CmLtResultData = new byte[queryResponse.Data.Length];
            Array.Copy(queryResponse.Data, CmLtResultData, CmLtResultData.Length);

            return queryResponse.Value != 0;
        }

        public override bool TryGetSessionInfo(out byte[] serializedBytes)
        {
            // Fill Request
            PackedBlockRequest Data = new PackedBlockRequest();

            SetState(ref Data.Command, State);
            AssignEntry(ref Data.Entry, queryRequest.Entry);

            Data.Index = queryRequest.Index;
            Data.Length = queryRequest.Length;
            Data.Block = queryRequest.Block;

            // A query sends the header only, because the request has no trailing payload.
            serializedBytes = Serializer.ToByteArray(Data);

            return true;
        }

        public override bool TryValidateResponse(byte[] ComResult)
        {
            int headerSize = Serializer.SizeOf(typeof(PackedValueResponse2));

            if (ComResult.Length < headerSize)
                return false;

            PackedValueResponse2 Data = (PackedValueResponse2)Serializer.FromByteArray(typeof(PackedValueResponse2), ComResult);

            LastError = FilterError(Data.Status);
            queryResponse.Value = UIntHelper.Identity(Data.Value);

            // Unlike the other channels, the length check here also runs on error status, so a
            // failed query whose Value exceeds the returned bytes is reported as malformed.
            if ((long)queryResponse.Value + headerSize > ComResult.Length)
                return false;

            queryResponse.Data = new byte[queryResponse.Value];
            Array.Copy(ComResult, headerSize, queryResponse.Data, 0, (int)queryResponse.Value);

            return true;
        }

        internal uint GetState()
        {
            return queryResponse.Value;
        }
    } // LicenseQueryChannel

    internal class LicenseReturnChannel : CodeMeterSession
    {
        protected PackedRangeRequestWithData returnRequest = new PackedRangeRequestWithData();
        protected PackedValueResponse3 returnResponse = new PackedValueResponse3();

        public LicenseReturnChannel()
            : base()
        {
            State = CommandCode.ReadKey;
        }

        public void Send(HCMSysEntry client, CmLtFlags options, byte[] data, uint hContainer)
        {
            // Fill Request
            returnRequest.Entry = client.Clone();
            returnRequest.Entry.handle |= hContainer;
            returnRequest.Index = (uint)options;

            if (data != null)
            {
                returnRequest.Data = new byte[data.Length];
                Array.Copy(data, 0, returnRequest.Data, 0, returnRequest.Data.Length);
            }
            else
            {
                returnRequest.Data = new byte[0];
            }
        }

        public ErrorCodes2 GetState()
        {
            return LastError;
        }

        public override bool TryGetSessionInfo(out byte[] serializedBytes)
        {
            // Fill Request
            PackedRangeRequest Data = new PackedRangeRequest();

            SetState(ref Data.Command, State);
            AssignEntry(ref Data.Entry, returnRequest.Entry);

            Data.Index = returnRequest.Index;
            Data.Length = (uint)returnRequest.Data.Length;

            byte[] requestBuffer = Serializer.ToByteArray(Data);

            // Fill Data
            serializedBytes = new byte[requestBuffer.Length + Data.Length];
            Array.Copy(requestBuffer, 0, serializedBytes, 0, requestBuffer.Length);
            Array.Copy(returnRequest.Data, 0, serializedBytes, requestBuffer.Length, returnRequest.Data.Length);

            return true;
        }

        public override bool TryValidateResponse(byte[] ComResult)
        {
            if (ComResult.Length < Serializer.SizeOf(typeof(PackedValueResponse3)))
                return false;

            PackedValueResponse3 Data = (PackedValueResponse3)Serializer.FromByteArray(typeof(PackedValueResponse3), ComResult);

            LastError = FilterError(Data.Status);
            returnResponse.Value = UIntHelper.Identity(Data.Value);

            return true;
        }
    } // LicenseReturnChannel

    internal class LicenseCleanupChannel : CodeMeterSession
    {
        protected PackedValueResponse4 cleanupResponse = new PackedValueResponse4();
        protected PackedInfoRequest cleanupRequest = new PackedInfoRequest();

        public LicenseCleanupChannel()
            : base()
        {
            State = CommandCode.WriteKey;
        }

        /// <summary>
        /// Cleanup only fills in the request and always returns true. The command itself goes out
        /// later, when the session serializes it.
        /// </summary>
        public bool Cleanup(HCMSysEntry client, CmLtCleanupOption option, uint hContainer)
        {
            cleanupRequest.Entry = client.Clone();
            cleanupRequest.Entry.handle |= hContainer;
            cleanupRequest.Index = (uint)option;

            return true;
        }

        public ErrorCodes2 GetState()
        {
            return LastError;
        }

        public override bool TryGetSessionInfo(out byte[] serializedBytes)
        {
            // Fill Request
            PackedInfoRequest Data = new PackedInfoRequest();

            SetState(ref Data.Command, State);
            AssignEntry(ref Data.Entry, cleanupRequest.Entry);

            Data.Index = cleanupRequest.Index;

            // The cleanup request is a header only, holding the entry and the option in Index.
            serializedBytes = Serializer.ToByteArray(Data);

            return true;
        }

        public override bool TryValidateResponse(byte[] ComResult)
        {
            if (ComResult.Length < Serializer.SizeOf(typeof(PackedValueResponse4)))
                return false;

            PackedValueResponse4 Data = (PackedValueResponse4)Serializer.FromByteArray(typeof(PackedValueResponse4), ComResult);

            LastError = FilterError(Data.Status);
            cleanupResponse.Value = UIntHelper.Identity(Data.Value);

            return true;
        }
    } // LicenseCleanupChannel


}
