using System;
using System.Collections;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Windows.Forms;
using CodeMeter.Managing;

namespace CodeMeter
{
    internal partial class ActivationClient
    {
        internal partial class BufferTable
        {
            internal class BufferEntry
            {
                internal int Count;

                internal byte[] Data;

                internal BufferEntry(int count, byte[] data)
                {
                    Count = count;
                    Data = data;
                }
            }

            public enum BufferKind
            {
                ItemTypeA,
                ItemTypeB,
                ItemTypeC,
                BoxInfo,
                EntryData,
                InternalEntryInfo,
                EnablingBlockItemList,
                EnablingLookupEntry,
                EnablingLookupEntryAlt,
                EnableContext,
                NetInfoCluster,
                ItemTypeD,
                ItemTypeE,
                BorrowItem,
                RawBlock120,
                SerializedBlock1,
                BoxControl,
                BoxInfoAlt,
                BoxSecurity,
                BoxTime,
                ItemTypeF,
                ItemTypeG,
                MemInfo,
                SerializedBlock23,
                SignedTime,
                ItemTypeH,
                Version,
                EnableContextAlt,
                ChipInfo,
                ItemTypeI,
                ItemTypeJ,
                SecurityVersion,
                MemInfo2,
                ItemTypeK,
                ItemTypeL = 35,
                VersionAlt,
                ItemTypeM,
                ItemTypeN,
                RawBlock128,
                RawBlock100,
                RawBlock5000,
                RawBlock20000,
                RawBlock2000,
                RawBlock1000,
                ItemTypeO,
                ItemTypeP,
                EntryDataAlt,
                RawBlock126976,
                SerializedBlock49
            }

            public enum DefaultBufferSize
            {
                DefaultCountA = 5,
                DefaultCountB = 5,
                DefaultCountC = 5,
                DefaultCountD = 2,
                DefaultCountE = 5,
                DefaultCountF = 5,
                DefaultCountG = 5,
                DefaultCountH = 5,
                DefaultCountI = 5,
                DefaultCountJ = 5,
                DefaultCountK = 5,
                DefaultCountL = 5,
                DefaultCountM = 5,
                DefaultCountN = 5,
                DefaultCountO = 120,
                DefaultCountP = 100,
                DefaultCountQ = 128,
                DefaultCountR = 5000,
                DefaultCountS = 20000,
                DefaultCountT = 2000,
                DefaultCountU = 1000,
                DefaultCountV = 5,
                DefaultCountW = 40,
                DefaultCountX = 2,
                DefaultCountY = 126976,
                DefaultCountZ = 1
            }

            private void InitializeBuffers()
            {
                Buffers = new Hashtable();

                void Allocate(BufferKind kind, int count, int elementSize)
                {
                    Buffers[kind] = new BufferEntry(count, new byte[elementSize * count]);
                }

                Allocate(BufferKind.ItemTypeA, 5, Serializer.SizeOf(typeof(EntryDataRecord)));
                Allocate(BufferKind.ItemTypeB, 5, Serializer.SizeOf(typeof(BoxInfoRecord)));
                Allocate(BufferKind.ItemTypeC, 5, Serializer.SizeOf(typeof(LicenseInfoAdapter)));
                Allocate(BufferKind.BoxInfo, 2, Serializer.SizeOf(typeof(CmBoxInfo)));
                Allocate(BufferKind.EntryData, 5, Serializer.SizeOf(typeof(CmEntryData)));
                Allocate(BufferKind.InternalEntryInfo, 5, Serializer.SizeOf(typeof(CmInternalEntryInfo)));
                Allocate(BufferKind.EnablingBlockItemList, 5, Serializer.SizeOf(typeof(CmEnablingEnableBlockItemList)));
                Allocate(BufferKind.EnablingLookupEntry, 5, Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)));
                Allocate(BufferKind.EnablingLookupEntryAlt, 5, Serializer.SizeOf(typeof(CmEnablingEnableLookupEntry)));
                Allocate(BufferKind.EnableContext, 5, Serializer.SizeOf(typeof(CmEnableContext)));
                Allocate(BufferKind.NetInfoCluster, 5, Serializer.SizeOf(typeof(CmNetInfoCluster)));
                Allocate(BufferKind.ItemTypeD, 5, Serializer.SizeOf(typeof(NetInfoUserRecord)));
                Allocate(BufferKind.ItemTypeE, 5, Serializer.SizeOf(typeof(LicenseItemE)));
                Allocate(BufferKind.BorrowItem, 5, Serializer.SizeOf(typeof(CmBorrowItem)));
                Allocate(BufferKind.RawBlock120, 120, 1);
                Allocate(BufferKind.SerializedBlock1, 1, Serializer.SizeOfUInt);
                Allocate(BufferKind.BoxControl, 1, Serializer.SizeOf(typeof(CmBoxControl)));
                Allocate(BufferKind.BoxInfoAlt, 1, Serializer.SizeOf(typeof(CmBoxInfo)));
                Allocate(BufferKind.BoxSecurity, 1, Serializer.SizeOf(typeof(CmBoxSecurity)));
                Allocate(BufferKind.BoxTime, 1, Serializer.SizeOf(typeof(CmBoxTime)));
                Allocate(BufferKind.ItemTypeF, 1, Serializer.SizeOf(typeof(EntryDataRecord)));
                Allocate(BufferKind.ItemTypeG, 1, Serializer.SizeOf(typeof(BoxInfoRecord)));
                Allocate(BufferKind.MemInfo, 1, Serializer.SizeOf(typeof(CmMemInfo)));
                Allocate(BufferKind.SerializedBlock23, 1, Serializer.SizeOfByte);
                Allocate(BufferKind.SignedTime, 1, Serializer.SizeOf(typeof(CmSignedTime)));
                Allocate(BufferKind.ItemTypeH, 1, Serializer.SizeOf(typeof(LicenseItemF)));
                Allocate(BufferKind.Version, 1, Serializer.SizeOf(typeof(CmVersion)));
                Allocate(BufferKind.EnableContextAlt, 1, Serializer.SizeOf(typeof(CmEnableContext)));
                Allocate(BufferKind.ChipInfo, 1, Serializer.SizeOf(typeof(CmChipInfo)));
                Allocate(BufferKind.ItemTypeI, 1, Serializer.SizeOf(typeof(EnableInfoRecord)));
                Allocate(BufferKind.ItemTypeJ, 1, Serializer.SizeOf(typeof(CredentialData)));
                Allocate(BufferKind.SecurityVersion, 1, Serializer.SizeOf(typeof(CmSecurityVersion)));
                Allocate(BufferKind.MemInfo2, 1, Serializer.SizeOf(typeof(CmMemInfo2)));
                Allocate(BufferKind.ItemTypeK, 1, Serializer.SizeOf(typeof(ActLicenseData)));
                Allocate(BufferKind.ItemTypeL, 1, Serializer.SizeOf(typeof(ActErrorData)));
                Allocate(BufferKind.VersionAlt, 1, Serializer.SizeOf(typeof(CmVersion)));
                Allocate(BufferKind.ItemTypeM, 1, Serializer.SizeOf(typeof(BorrowClientData)));
                Allocate(BufferKind.ItemTypeN, 1, Serializer.SizeOf(typeof(BorrowDataInfo)));
                Allocate(BufferKind.RawBlock128, 128, Serializer.SizeOf(typeof(BoxInfoRecord)));
                Allocate(BufferKind.RawBlock100, 100, 1);
                Allocate(BufferKind.RawBlock5000, 5000, 1);
                Allocate(BufferKind.RawBlock20000, 20000, 1);
                Allocate(BufferKind.RawBlock2000, 2000, 1);
                Allocate(BufferKind.RawBlock1000, 1000, 1);
                Allocate(BufferKind.ItemTypeO, 5, Serializer.SizeOf(typeof(LicenseItemM)));
                Allocate(BufferKind.ItemTypeP, 40, Serializer.SizeOf(typeof(LicenseItemN)));
                Allocate(BufferKind.EntryDataAlt, 2, Serializer.SizeOf(typeof(CmEntryData)));
                Allocate(BufferKind.RawBlock126976, 126976, 1);
                Allocate(BufferKind.SerializedBlock49, 1, Serializer.SizeOfULong);
            }

            public int GetCount(BufferKind kind) {
                return ((BufferEntry)Buffers[kind]).Count;
            }

            public void SetCount(BufferKind kind, int count) {
                ((BufferEntry)Buffers[kind]).Count = count;
            }

            public void ClearData(BufferKind kind) {
                byte[] data = ((BufferEntry)Buffers[kind]).Data;
                Array.Clear(data, 0, data.Length);
            }

            public void ResizeData(BufferKind kind, int size) {
                ((BufferEntry)Buffers[kind]).Data = new byte[size];
            }

            public byte[] GetData(BufferKind kind) {
                return ((BufferEntry)Buffers[kind]).Data;
            }

            public int GetDataLength(BufferKind kind) {
                return ((BufferEntry)Buffers[kind]).Data.Length;
            }

            static BufferTable()
            {
                SyncRoot = new object();
            }
        }

        [Flags]
        protected enum OptionFlags
        {
            Option00 = 0,
            Option01 = 1,
            Option02 = 2,
            Option03 = 3,
            Option04 = 4,
            Option05 = 5,
            Option06 = 6,
            Option07 = 7,
            Option09 = 9,
            Option0A = 0xA,
            Option0B = 0xB,
            Option14 = 0x14,
            Option15 = 0x15,
            Option16 = 0x16,
            Option40 = 0x40,
            Option41 = 0x41,
            Option42 = 0x42,
            Option43 = 0x43,
            Option44 = 0x44,
            Option45 = 0x45,
            Option46 = 0x46,
            Option47 = 0x47,
            Option48 = 0x48,
            Option49 = 0x49,
            Option50 = 0x50,
            Option51 = 0x51,
            Option52 = 0x52,
            Option70 = 0x70,
            Option71 = 0x71,
            Option72 = 0x72,
            Option73 = 0x73,
            Option74 = 0x74,
            Option80 = 0x80,
            Option90 = 0x90,
            Option90Alt = 0x90,
            Option91 = 0x91,
            Option92 = 0x92,
            Option100 = 0x100,
            Option101 = 0x101,
            Option102 = 0x102,
            Option103 = 0x103,
            Option109 = 0x109,
            OptionAll = 0xFFFF
        }

        private enum EntryKind
        {
            StepA,
            StepB,
            StepC,
            StepD,
            StepE,
            StepF,
            StepG,
            StepH,
            StepI,
            StepJ
        }

        private enum ResultCode
        {
            CodeA,
            CodeB,
            CodeC,
            CodeD = 8,
            CodeE,
            CodeF,
            CodeG,
            CodeH,
            CodeI = 256,
            CodeJ,
            CodeK,
            CodeL,
            CodeM,
            CodeN,
            CodeO,
            CodeP,
            CodeQ,
            CodeNone = 0,
            CodeZero = 0,
            CodeR = 0x108
        }
    }
}
