using System;
using System.Runtime.InteropServices;
using CodeMeter.Managing;

namespace CodeMeter
{
    internal class CodeMeterSession
    {
        /// <summary>
        /// A single bit, 0x20000 (bit 17). Combine it with other flags using bitwise operations,
        /// not addition.
        /// </summary>
        public const uint BufferFlagMask = 131072;

        public bool Enabled;

        /// <summary>
        /// A single bit, 0x10000000 (bit 28), kept separate from BufferFlagMask so both can be set
        /// in one flags word.
        /// </summary>
        protected const uint DeviceFlag = 268435456;

        /// <summary>
        /// Read through GetState. SetState writes to the reference it is given, not to this field
        /// directly.
        /// </summary>
        protected CodeMeterSession.CommandCode State;

        /// <summary>
        /// Lowest pending start accepted so far. ResetCounter sets it back to uint.MaxValue.
        /// </summary>
        protected uint Counter;

        public ErrorCodes2 LastError;

        public CodeMeterSession()
        {
            // A new session starts with no recorded error.
            LastError = ErrorCodes2.NoError;
        }

        /// <summary>
        /// The base session supports none of these operations. Each one reports failure, or returns
        /// zero or null, until a derived session overrides it.
        /// </summary>
        public virtual bool TryGetSessionInfo(out byte[] data) { data = null; return false; }
        public virtual bool TryValidateResponse(byte[] authResponse) { return false; }
        public virtual bool TryParseHeader(byte[] data) { return false; }
        public virtual bool IsComplete() { return false; }
        public virtual bool TryVerifyChecksum(byte[] data) { return false; }
        public virtual byte ReadFlagByte() { return 0; }
        /// <summary>
        /// Only the lowest bit is tested, so 0x03 enables and 0x02 disables.
        /// </summary>
        public virtual void SetEnabled(byte value) { Enabled = (value & 0x01) == 0x01; }

        /// <summary>
        /// Assigns to the caller's variable. Pass State by reference to change this session's own
        /// state.
        /// </summary>
        internal void SetState(ref CodeMeterSession.CommandCode curSession, CodeMeterSession.CommandCode session)
        {
            curSession = session;
        }

        public CodeMeterSession.CommandCode GetState()
        {
            return State;
        }

        public void ResetCounter()
        {
            // uint.MaxValue is the highest value, so after this any pending start lower than it
            // passes the check in TryReadCounter.
            Counter = uint.MaxValue;
        }

        /// <summary>
        /// Reads a pending descriptor and takes its start value as the new counter if it is lower than the current one.
        /// </summary>
        public bool TryReadCounter(byte[] data, uint size, ref uint counter)
        {
            // The out value is zeroed first, so callers see 0 whenever this returns false,
            // whatever the reason.
            bool resultSuccess = false;
            counter = 0;
            // Only a reply of exactly the marshalled size of a FasDescriptor is read. A shorter
            // status-only reply or a longer one is rejected before any bytes are deserialized.
            if (size != Serializer.SizeOf(typeof(FasDescriptor)))
                return resultSuccess;

            FasDescriptor descriptor = (FasDescriptor)Serializer.FromByteArray(typeof(FasDescriptor), data);
            uint start = descriptor.Start;
            // A descriptor counts only while the runtime still reports the command as pending. Any
            // other status leaves Counter unchanged.
            if (ErrorCodes2.CommandPending != descriptor.Status)
                return resultSuccess;
            // Counter only moves downward. After ResetCounter it is uint.MaxValue, so the first
            // pending start below that is taken. For example, with Counter at MaxValue, a start of
            // 40 sets it to 40; a later 40 is then rejected and a 12 is accepted.
            if (start >= Counter)
                return resultSuccess;

            // Counter is updated before the out value is copied, so both hold the same accepted
            // start.
            Counter = start;
            counter = Counter;
            resultSuccess = true;
            return resultSuccess;
        }

        /// <summary>
        /// Checks whether the raw response reports a rejected request because of overload.
        /// </summary>
        public bool TryReadStatus(byte[] data, uint size)
        {
            // The reply must be exactly one uint long, which is the size of ResponseBase with only
            // its Status field. Any reply that carries more fields is not treated as a status
            // reply here.
            if (size != Serializer.SizeOfUInt)
                return false;

            ResponseBase response = (ResponseBase)Serializer.FromByteArray(typeof(ResponseBase), data);
            // Only the overload rejection status gives true. Every other status, including
            // success, gives false.
            if (ErrorCodes2.RequestOverloadRejected != response.Status)
                return false;

            return true;
        }

        /// <summary>
        /// Always returns true. The buffer is replaced with a new serialized descriptor, and
        /// whatever it held before is dropped.
        /// </summary>
        public static bool BuildCommandRequest(uint size, ref byte[] buffer)
        {
            FasDescriptor descriptor = new FasDescriptor();
            // The size is written into Start. This is the field TryReadCounter compares against
            // Counter when such a descriptor comes back.
            descriptor.Start = size;
            // Marking the descriptor as pending means that a buffer built here meets the status
            // check in TryReadCounter.
            descriptor.Status = ErrorCodes2.CommandPending;
            buffer = Serializer.ToByteArray(descriptor);
            return true;
        }

        /// <summary>
        /// Returns the code unchanged. Derived code can rely on the input being the output.
        /// </summary>
        protected ErrorCodes2 FilterError(ErrorCodes2 result)
        {
            return result;
        }

        protected void AssignEntry(ref HCMSysEntry curSysEntry, HCMSysEntry entry)
        {
            curSysEntry = entry;
        }

        /// <summary>
        /// HCMSysEntry is returned as is. Whether the caller gets a separate copy depends on
        /// whether that type is a value type.
        /// </summary>
        protected HCMSysEntry CopyEntry(HCMSysEntry curSysEntry)
        {
            return curSysEntry;
        }

        /// <summary>
        /// The message classes below are marshalled field by field in declaration order.
        /// Reordering, adding or removing a field, or changing its type, changes the byte layout
        /// the runtime expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal abstract class RequestBase
        {
            public CodeMeterSession.CommandCode Command;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal class ResponseBase
        {
            public ErrorCodes2 Status;
        }

        /// <summary>
        /// Pack = 8 allows fields to be padded to natural alignment. The offsets here can differ
        /// from the Pack = 1 layouts further down even where the fields match.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ExtendedResponse : ResponseBase
        {
            public uint Value;
        }

        /// <summary>
        /// This type adds a variable-length payload to the fixed response. It has no StructLayout
        /// of its own, and its array is not a fixed-size field of the layout.
        /// </summary>
        internal class ExtendedResponseWithData : ExtendedResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class SysEntryInfoRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Answer;

            public uint Flags;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class AccessRequest : RequestBase
        {
            public uint Mode;

            public CmAccess Access;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class SysEntryResponse : ResponseBase
        {
            public HCMSysEntry Entry;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ItemAccessRequest : RequestBase
        {
            public uint ItemId;

            public CodeMeter.AccessWrapper2 ItemAccess;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class SysEntryRequest : CodeMeterSession.RequestBase
        {
            public HCMSysEntry Entry;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ValueResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class EmptyRequest : RequestBase
        {
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ValueResponseExt : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Length;

            public CmCrypt Crypt;

            public uint Flags;
        }

        internal class CryptRequestWithData : CodeMeterSession.CryptRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptResponse : ResponseBase
        {
            public uint Value;

            public CmCrypt Crypt;
        }

        internal class CryptResponseWithData : CodeMeterSession.CryptResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptRequest2 : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Length;

            public CmCrypt2 Crypt2;

            public uint Flags;
        }

        internal class CryptRequest2WithData : CodeMeterSession.CryptRequest2
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptResponse2 : ResponseBase
        {
            public uint Value;

            public CmCrypt2 Crypt2;
        }

        internal class CryptResponse2WithData : CodeMeterSession.CryptResponse2
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptSimRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Length;

            public CmCryptSim CryptSim;

            public uint Flags;
        }

        internal class CryptSimRequestWithData : CryptSimRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptSimResponse : ResponseBase
        {
            public uint Value;

            public CmCryptSim CryptSim;
        }

        internal class CryptSimResponseWithData : CodeMeterSession.CryptSimResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptSim2Request : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Length;

            public CmCryptSim2 CryptSim2;

            public uint Flags;
        }

        internal class CryptSim2RequestWithData : CryptSim2Request
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CryptSim2Response : CodeMeterSession.ResponseBase
        {
            public uint Value;

            public CmCryptSim2 CryptSim2;
        }

        internal class CryptSim2ResponseWithData : CryptSim2Response
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class PiocRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public CmPioCk Pioc;

            public uint Length;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class DataResponse : ResponseBase
        {
            public uint Value;
        }

        internal class DataResponseWithData : CodeMeterSession.DataResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class SecureDataRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public CmSecureData SecureData;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class EntryDataResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;

            public CmEntryData EntryData;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class BoxRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ValueResponse3 : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        internal class ValueResponse3WithData : CodeMeterSession.ValueResponse3
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class PairRequest : CodeMeterSession.RequestBase
        {
            public uint First, Second;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class PairResponse : CodeMeterSession.ResponseBase
        {
            public uint First, Second;
        }

        internal class PairResponseString : PairResponse
        {
            public string Text;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ReserveRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;
            public uint Flags;
        }

        internal class ReserveRequestWithData : ReserveRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ReserveResponse : ResponseBase
        {
            public uint Value;
        }

        internal class ReserveResponseWithData : ReserveResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ReleaseRequest : RequestBase
        {
            public HCMSysEntry Entry;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ReleaseResponse : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class BoxInfoRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index, Flags;

            public CmBoxInfo BoxInfo;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class BoxInfoResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class QueryRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;

            public uint Flags;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class QueryResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        internal class QueryResponseWithData : QueryResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ListRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ListResponse : ResponseBase
        {
            public uint Value;

            public CmReserveFi ReserveFile;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FileRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Offset, Length;
        }

        internal class FileRequestWithData : FileRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FileResponse : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CreateItemRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;

            public CmCreateItem CreateItem;

            public uint Flags;
        }

        internal class CreateItemRequestWithData : CreateItemRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class CreateItemResponse : ResponseBase
        {
            public uint Value;

            public CmCreateItem CreateItem;
        }

        internal class CreateItemResponseWithData : CreateItemResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ItemInfoRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index, Offset, Length;
        }

        internal class ItemInfoRequestWithData : ItemInfoRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ItemInfoResponse : ResponseBase
        {
            public uint Value;
        }

        internal class ItemInfoResponseWithData : ItemInfoResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ItemRangeRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index, Offset, Length;
        }

        internal class ItemRangeRequestWithData : ItemRangeRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ItemRangeResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        internal class ItemRangeResponseWithData : ItemRangeResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ItemSegmentRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index, Offset, Length;
        }

        internal class ItemSegmentRequestWithData : ItemSegmentRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ItemSegmentResponse : ResponseBase
        {
            public uint Value, Length;
        }

        internal class ItemSegmentResponseWithData : ItemSegmentResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class BoxInfoSetRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;

            public CmBoxInfo BoxInfo;
            public uint Flags;
        }

        internal class BoxInfoSetRequestWithData : BoxInfoSetRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class SignedListResponse : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class SignedListKeyResponse : SignedListResponse
        {
            public CmSignedListKeyInfo KeyInfo;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class BoxRequestWithIndex : RequestBase
        {
            public HCMSysEntry Entry;
            public LicenseEntry Box;

            public uint Index;
        }

        internal class BoxRequestWithIndexAndData : BoxRequestWithIndex
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class BoxResponse : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class TextRequest : RequestBase
        {
            public uint Index;
        }

        internal class TextRequestWithText : TextRequest
        {
            public string Text;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class TextResponse : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class StringRequest : RequestBase
        {
            public uint Index;
        }

        internal class StringRequestWithText : StringRequest
        {
            public string Text;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class StringResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ReadSegmentRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Offset, Length;
        }

        internal class ReadSegmentRequestWithData : ReadSegmentRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ReadSegmentResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class EntryRequest : RequestBase
        {
            public HCMSysEntry Entry;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class HandleResponse : ResponseBase
        {
            public bh Handle;

            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class HandleRequest : RequestBase
        {
            public HCMSysEntry Entry;
            public bh Handle;

            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ValueResponse4 : ResponseBase
        {
            public uint Value;
        }

        internal class ValueResponse4WithData : ValueResponse4
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class HandleRequestWithIndex : RequestBase
        {
            public HCMSysEntry Entry;
            public bh Handle;

            public uint Index;
        }

        internal class HandleRequestWithData : HandleRequestWithIndex
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class ValueResponse5 : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class StringIndexRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;
        }

        internal class StringIndexRequestWithText : StringIndexRequest
        {
            public string Text;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class StringIndexResponse : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class AuthenticateRequest : RequestBase
        {
            public HCMSysEntry Entry;

            /// <summary>
            /// Initialized so the nested structure exists when the request is serialized, even if
            /// the caller never sets it.
            /// </summary>
            public CmAuthenticate Authentication = new CmAuthenticate();

            public uint Length;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class AuthenticateResponse : ResponseBase
        {
            public uint Value;
        }

        internal class AuthenticateResponseWithData : AuthenticateResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class AuthenticateRequest2 : RequestBase
        {
            public HCMSysEntry Entry;

            /// <summary>
            /// Initialized for the same reason as in AuthenticateRequest.
            /// </summary>
            public CmAuthenticate Authentication = new CmAuthenticate();

            public uint Length;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class AuthenticateResponse2 : ResponseBase
        {
            public uint Value;
        }

        internal class AuthenticateResponse2WithData : AuthenticateResponse2
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class SegmentRequest : RequestBase
        {
            public uint Start, End, Offset, Length;
        }

        internal class SegmentRequestWithData : SegmentRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasRequest : RequestBase
        {
            public uint Start, End, Offset, Length, Count;
        }

        internal class FasRequestWithData : FasRequest
        {
            public byte[] Data;

            /// <summary>
            /// Carries a list of CmFas items in addition to the raw data, for requests that send
            /// both.
            /// </summary>
            public CmFas[] FasItems;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasResponse : ResponseBase
        {
            public uint Value, Length, Offset;
        }

        internal class FasResponseWithItems : FasResponse
        {
            public CmFas[] FasItems;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasValueResponse : ResponseBase
        {
            public uint Value;
        }

        internal class FasValueResponseWithData : FasValueResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasSegmentRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Offset, Length, Flags;
        }

        internal class FasSegmentRequestWithData : FasSegmentRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasSegmentResponse : ResponseBase
        {
            public uint Value;
        }

        internal class FasSegmentResponseWithData : FasSegmentResponse
        {
            public byte[] Data;
        }

        /// <summary>
        /// Derives from ResponseBase, so Status comes first and Start, End, Offset and Length
        /// follow. BuildCommandRequest writes this layout, and TryReadCounter reads it back and
        /// checks its size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasDescriptor : ResponseBase
        {
            public uint Start;

            public uint End, Offset, Length;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasBlockRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;

            public br Block;

            public uint Offset;

            public uint Length;
        }

        internal class FasBlockRequestWithData : FasBlockRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        internal class FasBlockResponse : ResponseBase
        {
            public uint Value;
        }

        internal class FasBlockResponseWithData : FasBlockResponse
        {
            public byte[] Data;
        }

        /// <summary>
        /// Pack = 1 removes all padding, so each field starts right after the previous one.
        /// Changing Pack here shifts every later offset on the wire.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedEntryRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;

            public CodeMeter.LicenseBlob Command2;
            public uint Offset;

            public uint Length;
        }

        protected class PackedEntryRequestWithData : PackedEntryRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedEntryResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;

            public CodeMeter.LicenseBlob Command;
        }

        protected class PackedEntryResponseWithData : PackedEntryResponse
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedSegmentRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Offset, Length;
        }

        protected class PackedSegmentRequestWithData : PackedSegmentRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedValueResponse : CodeMeterSession.ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedBlockRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index, Length;

            public br Block;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedValueResponse2 : ResponseBase
        {
            public uint Value;
        }

        protected class PackedValueResponse2WithData : PackedValueResponse2
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedRangeRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;
            public uint Length;
        }

        protected class PackedRangeRequestWithData : PackedRangeRequest
        {
            public byte[] Data;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedValueResponse3 : ResponseBase
        {
            public uint Value;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedInfoRequest : RequestBase
        {
            public HCMSysEntry Entry;

            public uint Index;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected class PackedValueResponse4 : ResponseBase
        {
            public uint Value;
        }

        /// <summary>
        /// These numbers are the codes sent on the wire. Changing any value breaks exchanges with
        /// the runtime, while adding new names is safe.
        /// </summary>
        internal enum CommandCode : uint
        {
            None = 0,
            Connect = 1,
            Login = 2,
            Logout = 5,
            ReadData = 10,
            WriteData = 11,
            Authenticate = 15,
            Encrypt = 16,
            Decrypt = 17,
            Sign = 18,
            GetInfo = 20,
            ListItems = 29,
            ReadFile = 30,
            WriteFile = 31,
            DeleteFile = 32,
            CreateFile = 33,
            OpenFile = 34,
            CloseFile = 35,
            GetCounter = 36,
            ReadBox = 50,
            WriteBox = 51,
            ReadSecure = 52,
            WriteSecure = 53,
            ReadCrypt = 54,
            WriteCrypt = 55,
            ReserveItem = 70,
            ReleaseItem = 71,
            QueryItem = 72,
            ListSigned = 73,
            ResetDevice = 80,
            Shutdown = 90,
            Reboot = 91,
            GetVersion = 92,
            GetSerial = 93,
            ReadFlash = 100,
            WriteFlash = 101,
            EraseFlash = 102,
            ReadMemory = 103,
            WriteMemory = 104,
            ReadTable = 105,
            WriteTable = 106,
            ReadBlock = 107,
            WriteBlock = 108,
            ReadPage = 109,
            WritePage = 110,
            ReadLog = 111,
            WriteLog = 112,
            ReadKey = 113,
            WriteKey = 114,
            ReadConfig = 115,
            ClearCache = 116,
            /// <summary>
            /// All bits set. This lies outside the defined range.
            /// </summary>
            Invalid = 0xFFFFFFFF,
            /// <summary>
            /// An alias of None with the same value 0, so the two compare equal.
            /// </summary>
            Unknown = None,
            /// <summary>
            /// An alias of the highest defined ordinary code, 116. Keep it pointing at the last
            /// code if new ones are added after ClearCache.
            /// </summary>
            Final = ClearCache,
        }
    }
}
