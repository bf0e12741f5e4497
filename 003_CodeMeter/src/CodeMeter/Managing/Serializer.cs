using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace CodeMeter.Managing
{
    /// <summary>
    /// General serializer class
    /// </summary>
    [ComVisible(true)]
    public class Serializer
    {
        #region Private members

        /// <summary>
        /// The ICmGetSet type is cached so that interface checks can compare against it directly.
        /// </summary>
        static Type iCmGetSetType = typeof(ICmGetSet);
        /// <summary>
        /// This is the name of the static offset method that every type reached by OffsetOf must
        /// declare.
        /// </summary>
        private static string GETOFFSET = "GetOffsetOf";

        #endregion

        #region Serializer constants

        /// <summary>
        /// Gets the size of an Int32
        /// </summary>
        /// <remarks>Value: 4</remarks>
        public static readonly int SizeOfInt = Marshal.SizeOf(typeof(Int32));

        /// <summary>
        /// Gets the size of an UInt32
        /// </summary>
        /// <remarks>Value: 4</remarks>
        public static readonly int SizeOfUInt = Marshal.SizeOf(typeof(UInt32));

        /// <summary>
        /// Gets the size of an Int16
        /// </summary>
        /// <remarks>Value: 2</remarks>
        public static readonly int SizeOfShort = Marshal.SizeOf(typeof(Int16));

        /// <summary>
        /// Gets the size of an UInt16
        /// </summary>
        /// <remarks>Value: 2</remarks>
        public static readonly int SizeOfUShort = Marshal.SizeOf(typeof(UInt16));

        /// <summary>
        /// Gets the size of an Byte
        /// </summary>
        /// <remarks>Value: 1</remarks>
        public static readonly int SizeOfByte = 1;

        /// <summary>
        /// Gets the size of an Int64
        /// </summary>
        /// <remarks>Value: 8</remarks>
        public static readonly int SizeOfLong = Marshal.SizeOf(typeof(Int64));

        /// <summary>
        /// Gets the size of an UInt64
        /// </summary>
        /// <remarks>Value: 8</remarks>
        public static readonly int SizeOfULong = Marshal.SizeOf(typeof(UInt64));

        /// <summary>
        /// Gets the size of an Boolean
        /// </summary>
        /// <remarks>Value: 4</remarks>
        public static readonly int SizeOfBool = Marshal.SizeOf(typeof(Boolean));

        /// <summary>
        /// Gets the size of an Char
        /// </summary>
        /// <remarks>Value: 1</remarks>
        [Obsolete("This member is obsolete and will be removed in a future version.")]
        public static readonly int SizeOfChar = Marshal.SizeOf(typeof(Char));

        /// <summary>
        /// Gets the size of an Decimal
        /// </summary>
        /// <remarks>Value: 16</remarks>
        public static readonly int SizeOfDecimal = Marshal.SizeOf(typeof(Decimal));

        /// <summary>
        /// Gets the size of an Double
        /// </summary>
        /// <remarks>Value: 8</remarks>
        public static readonly int SizeOfDouble = Marshal.SizeOf(typeof(Double));

        /// <summary>
        /// Gets the size of an Single
        /// </summary>
        /// <remarks>Value: 4</remarks>
        public static readonly int SizeOfFloat = Marshal.SizeOf(typeof(Single));


        #endregion

        /// <summary>
        /// All members are static, so no instances are created.
        /// </summary>
        private Serializer()
        {
        }

        #region Public methods

        /// <summary>
        /// Converts an object to its byte[] representation
        /// </summary>
        /// <param Name="obj">Struct object to convert</param>
        /// <returns>The converted object as byte[]</returns>
        public static Byte[] ToByteArray(Object obj)
        {
            // A null object serializes to an empty array rather than throwing.
            if (obj == null)
                return new byte[0];

            // check for a byte array, correct byte order
            {
                // Types implementing ICmGetSet produce their own bytes. This takes precedence over
                // marshalling and keeps their byte order.
                ICmGetSet serializable = obj as ICmGetSet;
                if (serializable != null)
                    return serializable.Get();
            }

            // The size comes from SizeOf, which uses the enum's underlying type, so an enum gets
            // the width of its underlying number.
            int size = SizeOf(obj);
            byte[] aReturn = new byte[size];

            // Both managed and unmanaged buffers required.
            IntPtr ptr = NativeMethods.AllocMemory(size);

            // A boxed enum is unboxed to its underlying numeric type before being written to the
            // native buffer.
            if (obj.GetType().IsEnum)
            {
                // Enums
                string underlyingTypeName = Enum.GetUnderlyingType(obj.GetType()).Name;
                switch (underlyingTypeName)
                {
                    case "SByte":
                        Marshal.StructureToPtr((SByte)obj, ptr, false);
                        break;
                    case "Byte":
                        Marshal.StructureToPtr((Byte)obj, ptr, false);
                        break;
                    case "Int16":
                        Marshal.StructureToPtr((Int16)obj, ptr, false);
                        break;
                    case "UInt16":
                        Marshal.StructureToPtr((UInt16)obj, ptr, false);
                        break;
                    case "Int32":
                        Marshal.StructureToPtr((Int32)obj, ptr, false);
                        break;
                    case "UInt32":
                        Marshal.StructureToPtr((UInt32)obj, ptr, false);
                        break;
                    case "Int64":
                        Marshal.StructureToPtr((Int64)obj, ptr, false);
                        break;
                    case "UInt64":
                        Marshal.StructureToPtr((UInt64)obj, ptr, false);
                        break;
                    default:
                        // Any other underlying type is written as an unsigned value picked by byte
                        // width. A size other than 1, 2, 4 or 8 writes nothing, and the result is
                        // the zeroed or uninitialised buffer content.
                        switch (size)
                        {
                            case 1:
                                Marshal.StructureToPtr((Byte)obj, ptr, false);
                                break;
                            case 2:
                                Marshal.StructureToPtr((UInt16)obj, ptr, false);
                                break;
                            case 4:
                                Marshal.StructureToPtr((UInt32)obj, ptr, false);
                                break;
                            case 8:
                                Marshal.StructureToPtr((UInt64)obj, ptr, false);
                                break;
                        }
                        break;
                }
            }
            else
            {
                // Call marshaller
                Marshal.StructureToPtr(obj, ptr, false);
            }

            // Copy from Pointer to IntPtr
            Marshal.Copy(ptr, aReturn, 0, size);

            // The native buffer is released here, after its bytes have been copied into the
            // managed array.
            NativeMethods.FreeMemory(ptr);

            // Done
            return aReturn;
        }

        /// <summary>
        /// Copies the contents of a C Style CmStruct to a 
        /// managed array
        /// </summary>
        /// <param name="A_0">The managed array</param>
        /// <param name="A_1">Pointer to C-Style CmStruct</param>
        /// <param name="A_2">Offset of C-Style CmStruct</param>
        /// <returns>true if successful</returns>
        public static bool TryBlockCopyArray(Array A_0, byte[] A_1, int A_2)
        {
            if (A_0 == null)
                return false;
            if (A_0.Length == 0)
                return false;
            // Only arrays of value types are copied. Buffer.BlockCopy additionally needs primitive
            // element types and throws for other structs.
            if (A_0.GetType().GetElementType().IsValueType == false)
                return false;

            // Fills the whole destination array. A_1 must hold at least ByteLength(A_0) bytes
            // after offset A_2, otherwise BlockCopy throws, and that exception is not caught here.
            System.Buffer.BlockCopy(A_1, A_2, A_0, 0, System.Buffer.ByteLength(A_0));
            return true;
        }

        /// <summary>
        /// Converts a given byte array to the given object
        /// </summary>
        /// <param Name="type">Type of the object to create</param>
        /// <param Name="abByteArray">Byte array for conversion</param>
        /// <returns>Converted object</returns>
        public static Object FromByteArray(Type type, Byte[] abByteArray)
        {
            return FromByteArray(type, abByteArray, 0);
        }

        /// <summary>
        /// Converts a given Non Const Array to the given object
        /// </summary>
        /// <param Name="type">Type of the object to create</param>
        /// <param Name="abByteArray">Byte array for conversion</param>
        /// <returns>Converted object</returns>
        public static Object FromByteArray(Type type, Byte[] abByteArray, Int32 lIndex)
        {
            if (type == null)
                return null;

            if (abByteArray == null)
                return null;

            int nSize = 0;

            // see, if the type implements ICmGetSet
            if (type.GetInterfaces().Contains(iCmGetSetType))
            {
                Object obj = Activator.CreateInstance(type);
                // An ICmGetSet type receives everything from lIndex to the end of the array and
                // decides itself how much to consume. It must have a public parameterless
                // constructor.
                byte[] bufTmp = new byte[abByteArray.Length - lIndex];
                Array.Copy(abByteArray, lIndex, bufTmp, 0, bufTmp.Length);
                ((ICmGetSet)obj).Set(bufTmp);
                return obj;
            }

            nSize = SizeOf(type);

            // Returns null when fewer than nSize bytes remain after lIndex, instead of reading
            // past the end.
            if (nSize > (abByteArray.Length - lIndex))
                return null;

            IntPtr buffer = NativeMethods.AllocMemory(nSize);
            Marshal.Copy(abByteArray, lIndex, buffer, nSize);
            // The bytes are staged in native memory because PtrToStructure reads only from a
            // pointer.
            Object retObject = Marshal.PtrToStructure(buffer, type);
            NativeMethods.FreeMemory(buffer);
            return retObject;
        }

        /// <summary>
        /// Copies the contents of a managed Data type to allocated C Style Struct
        /// </summary>
        /// <param Name="A_0">Pointer to struct</param>
        /// <param Name="A_1">Pointer to struct</param>
        /// <returns>true on success</returns>
        public static bool TryFillObject(byte[] A_0, object A_1)
        {
            bool returnValue;

            // The size comes from the target object. For ICmGetSet it is that object's own
            // GetSize, and a null target gives 0.
            int nRequiredSize = Serializer.SizeOf(A_1);

            if (A_0 == null)
                return false;

            // A longer buffer is accepted, and only the first nRequiredSize bytes are used for
            // marshalled types.
            if (A_0.Length < nRequiredSize)
                return false;

            try
            {
                ICmGetSet obj = A_1 as ICmGetSet;
                if (obj != null)
                {
                    // An ICmGetSet object gets the whole buffer, not just nRequiredSize bytes.
                    obj.Set(A_0);
                    returnValue = true;
                }
                else
                {
                    IntPtr buffer = NativeMethods.AllocMemory(nRequiredSize);

                    Marshal.Copy(A_0, 0, buffer, nRequiredSize);
                    // This overload fills the existing object in place. That only works for an
                    // instance of a class with sequential or explicit layout, and any failure is
                    // turned into false by the catch below.
                    Marshal.PtrToStructure(buffer, A_1);
                    NativeMethods.FreeMemory(buffer);
                    returnValue = true;
                }
            }
            catch
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the converted object size for the given C# instance
        /// </summary>
        /// <param Name="obj">Given C# instance</param>
        /// <returns>The size this object has in its C# format</returns>
        public static int SizeOf(Object obj)
        {
            if (obj == null)
                return 0;

            ICmGetSet serializable = obj as ICmGetSet;
            if (serializable != null)
                return serializable.GetSize();

            return SizeOf(obj.GetType());
        }

        /// <summary>
        /// Returns the converted object size for the given C# type
        /// </summary>
        /// <param Name="aType">Given C# type</param>
        /// <returns>The size this object has in its C# format</returns>
        public static int SizeOf(Type aType)
        {
            // The size of an ICmGetSet type is only known from an instance, so one is created
            // through its parameterless constructor.
            if (aType.GetInterfaces().Contains(iCmGetSetType))
                return ((ICmGetSet)Activator.CreateInstance(aType)).GetSize();

            // Marshal.SizeOf gives the unmanaged size, which can differ from the managed one. For
            // example, Boolean marshals as 4 bytes.
            if (aType.IsEnum == false)
                return System.Runtime.InteropServices.Marshal.SizeOf(aType);

            return System.Runtime.InteropServices.Marshal.SizeOf(Enum.GetUnderlyingType(aType));
        }

        /// <summary>
        /// Creates a byte[] from an UInt16 array. The corresponding properties of
        /// the array (e.g. Type, sign, number of elements) are preserved.
        /// </summary>
        /// <param Name="A_0">Value to convert</param>
        /// <returns>
        /// The converted object.
        /// </returns>
        public static byte[] ConvertUShortsToBytes(UInt16[] A_0)
        {
            byte[] ret = new byte[System.Buffer.ByteLength(A_0)];

            System.Buffer.BlockCopy(A_0, 0, ret, 0, System.Buffer.ByteLength(A_0));

            return ret;
        }

        /// <summary>
        /// Converts a byte[] into a wchar (UTF-16) 
        /// </summary>
        /// <param Name="A_0">
        /// A UTF-16 data array (as byte[])
        /// </param>
        /// <returns>
        /// A System.Char[] Array.
        /// </returns>
        public static char[] ConvertBytesToChars(byte[] A_0)
        {
            // Two bytes per UTF-16 char. An odd trailing byte is ignored, so 5 bytes give 2 chars.
            int aNumChars = A_0.Length / 2;
            char[] aReturn = new char[aNumChars];

            for (int i = 0; i < aNumChars; ++i)
                aReturn[i] = BitConverter.ToChar(A_0, 2 * i);

            return aReturn;
        }

        /// <summary>
        /// Creates a UInt16 DataType array from a byte array.
        /// </summary>
        /// <param Name="A_0">The byte array with the original data.</param>
        /// <param Name="A_1">Concerning start offset.</param>
        /// <param Name="A_2">The size of the data to copy.</param>
        /// <returns>The deserialized result array.</returns>
        public static UInt16[] ConvertBytesToUShorts(byte[] A_0, int A_1, int A_2)
        {
            if (null == A_0)
                throw new ArgumentNullException("input");

            // This checks that A_2 bytes starting at A_1 fit inside the input array.
            if ((A_0.Length - A_1) < A_2)
                throw new IndexOutOfRangeException("startCopy + bytesCopySize Parameter exceeds input size");

            // The element count is A_2 / 2, so A_2 is the byte count to copy, not the number of
            // values.
            UInt16[] aRes = new UInt16[A_2 / 2];

            System.Buffer.BlockCopy(A_0, A_1, aRes, 0, A_2);

            return aRes;
        }

        /// <summary>
        /// Returns true if the (NET metadata) Type A_0 implements the Type A_1.
        /// A_1 must be provided as AssemblyQualifiedName (MSDN)
        /// </summary>
        /// <param Name="A_0">The C# System.Type to examine</param>
        /// <param Name="A_1">
        /// The interface to check for (must not be null or empty)
        /// </param>
        /// <returns>
        /// True if A_0 implements A_1, otherwise false
        /// </returns>
        public static bool IsInterfaceNamed(Type A_0, string A_1)
        {
            if (null == A_0)
                return false;

            if (string.IsNullOrEmpty(A_1))
                return false;

            // Without an assembly-qualified name, Type.GetType searches only the calling assembly
            // and mscorlib, so a plain name returns null for other assemblies.
            Type aTestMe = Type.GetType(A_1);

            if (null == aTestMe)
                return false;

            // A name that resolves to a class or struct returns false, even when A_0 derives from
            // it.
            if (!aTestMe.IsInterface)
                return false;

            if (aTestMe.IsAssignableFrom(A_0))
                return true;

            return false;
        }

        /// <summary>
        /// Collects the instance fields declared on the given type and its
        /// base types, up to and including the given base type.
        /// </summary>
        /// <param Name="A_0">The type from which to start the search</param>
        /// <param Name="A_1">The base type where the search ends. If this is null
        /// all types till Object are considered</param>
        /// <returns>An enumeration of reflection fields from the base type
        /// up to the given type</returns>
        public static IEnumerable<FieldInfo> GetFieldsInHierarchy(Type A_0, Type A_1)
        {
            List<FieldInfo> returnMe = new List<FieldInfo>();
            Type currTest = A_0;

            // Only instance fields declared on each type are gathered. Inherited ones are picked
            // up when the walk reaches the type that declares them.
            while (true)
            {
                // The cache is cleared before every GetFields call so that each type's fields are
                // read again on every walk.
                ClearTypeCache(currTest);
                FieldInfo[] fields = currTest.GetFields(
                            BindingFlags.DeclaredOnly |
                            BindingFlags.Instance |
                            BindingFlags.Public |
                            BindingFlags.NonPublic);
                // Each type's fields are reversed here, and the whole list is reversed again at
                // the end. Together these put base-type fields first, with each type's own fields
                // in the order GetFields returned them. Example: Derived{c,d} over Base{a,b}
                // builds [d,c,b,a] and returns [a,b,c,d].
                Array.Reverse(fields, 0, fields.Length);
                returnMe.AddRange(fields);

                // The stop type itself is included, because its fields are added before this
                // check.
                if (currTest.Equals(A_1))
                    break;

                currTest = currTest.BaseType;

                // With no stop type, the walk ends before Object, so Object's fields are never
                // added.
                if (null == A_1 && currTest.Equals(typeof(Object)))
                    break;
            }

            returnMe.Reverse();
            return returnMe;
        }

        /// <summary>
        /// Clear the static cache for a given type.
        /// </summary>
        /// <param Name="A_0">Static cache owner</param>
        public static void ClearTypeCache(Type A_0)
        {
            // Reaches into internal members of the runtime's type object: the non-public "Cache"
            // property and its "m_fieldInfoCache" field. This depends on how .NET Framework
            // implements reflection. If either member is missing, GetProperty or GetField returns
            // null and the chained call throws.
            object retOb1 = A_0.GetType().GetProperty("Cache", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(A_0, null);
            // Setting the field cache to null makes the next GetFields call on this type rebuild
            // its field list from metadata instead of reusing the cached one.
            retOb1.GetType().GetField("m_fieldInfoCache", BindingFlags.FlattenHierarchy | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(retOb1, null);
        }

        /// <summary>
        /// Copies a byte into a byte array and increments the index afterwards
        /// </summary>
        /// <param Name="A_0">The byte to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the Byte needs to be written to. On success the index get incremented by 1.</param>
        /// <returns>False, if any error happened</returns>
        public static bool TryWriteByte(byte A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                // Array.Copy checks bounds before writing, so on failure nothing is written and
                // the index stays unchanged.
                Array.Copy(new byte[] { A_0 }, 0, A_1, A_2, 1);
                A_2 += 1;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a ushort into a byte array and increments the index afterwards
        /// </summary>
        /// <param Name="A_0">The value to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the UInt16 needs to be written to. On success the index get incremented by 2.</param>
        /// <returns>False, if any error happened</returns>
        public static bool TryWriteUShort(UInt16 A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                // BitConverter uses the machine's byte order, which is little-endian on Windows
                // x86/x64, so 0x1234 is written as 34 12.
                Array.Copy(BitConverter.GetBytes(A_0), 0, A_1, A_2, 2);
                A_2 += 2;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a short into a byte array and increments the index afterwards
        /// </summary>
        /// <param Name="A_0">The value to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the Int16 needs to be written to. On success the index get incremented by 2.</param>
        /// <returns>False, if any error happened</returns>
        public static bool TryWriteShort(Int16 A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                Array.Copy(BitConverter.GetBytes(A_0), 0, A_1, A_2, 2);
                A_2 += 2;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a uint into a byte array and increments the index afterwards
        /// </summary>
        /// <param Name="A_0">The value to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the UInt32 needs to be written to. On success the index get incremented by 4.</param>
        /// <returns>False, if any error happened</returns>
        public static bool TryWriteUInt(UInt32 A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                Array.Copy(BitConverter.GetBytes(A_0), 0, A_1, A_2, 4);
                A_2 += 4;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a int into a byte array and increments the index afterwards
        /// </summary>
        /// <param Name="A_0">The value to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the Int32 needs to be written to. On success the index get incremented by 4.</param>
        /// <returns>False, if any error happened</returns>
        public static bool TryWriteInt(Int32 A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                Array.Copy(BitConverter.GetBytes(A_0), 0, A_1, A_2, 4);
                A_2 += 4;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a ulong into a byte array and increments the index afterwards
        /// </summary>
        /// <param Name="A_0">The value to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the UInt64 needs to be written to. On success the index get incremented by 8.</param>
        /// <returns>False, if any error happened</returns>
        public static bool TryWriteULong(UInt64 A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                Array.Copy(BitConverter.GetBytes(A_0), 0, A_1, A_2, 8);
                A_2 += 8;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a long into a byte array and increments the index afterwards
        /// </summary>
        /// <param Name="A_0">The value to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the Int64 needs to be written to. On success the index get incremented by 8.</param>
        /// <returns>False, if any error happened</returns>
        public static bool TryWriteLong(Int64 A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                Array.Copy(BitConverter.GetBytes(A_0), 0, A_1, A_2, 8);
                A_2 += 8;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static bool TryWriteArray(System.Array A_0, byte[] A_1, ref int A_2)
        {
            try
            {
                int lSizeBytes;
                // The element width is chosen from the array type. Any type not listed counts as 1
                // byte per element.
                if ((A_0 is UInt64[]) || (A_0 is Int64[]))
                    lSizeBytes = 8;
                else if ((A_0 is UInt32[]) || (A_0 is Int32[]))
                    lSizeBytes = 4;
                else if ((A_0 is UInt16[]) || (A_0 is Int16[]))
                    lSizeBytes = 2;

                else if (A_0 is Byte[])
                    lSizeBytes = 1;
                else
                    lSizeBytes = 1;

                // BlockCopy copies only primitive arrays. Other arrays throw, which is reported as
                // false, and the index is left unchanged.
                System.Buffer.BlockCopy(A_0, 0, A_1, A_2, (A_0.Length * lSizeBytes));
                A_2 += (A_0.Length * lSizeBytes);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a string into a byte array and increments the index afterwards.
        /// If the string is longer than expected, it is truncated.
        /// </summary>
        /// <param Name="A_0">The string to copy</param>
        /// <param Name="A_1">The destination buffer</param>
        /// <param Name="A_2">The index in the destination buffer, where the string needs to be written to. On success the index get incremented by the number of bytes copied.</param>
        /// <param Name="A_3">Number of bytes to reserve in the buffer for the incoming string</param>
        /// <returns>True, if string is written</returns>
        public static bool TryWriteString(System.String A_0, byte[] A_1, ref int A_2, Int32 A_3)
        {
            try
            {
                // The string is encoded with the Default kind from EncodingHelper. The byte count
                // can differ from the character count.
                Byte[] aString = EncodingHelper.GetBytes(A_0, EncodingHelper.EncodingKind.Default);

                // work with the smaller size. we do not accept input
                // strings bigger than A_3
                int copySize = Math.Min(aString.Length, A_3);

                // Copy available data, if any
                Array.Copy(aString, 0, A_1, A_2, copySize);
                // The index advances by the bytes actually copied, not by A_3. A shorter string
                // leaves the rest of the reserved area untouched and not skipped.
                A_2 += copySize;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the offset of a given field path, i.e. "r_serial_no.mp_UniversalSlotID.mp_DomainID"
        /// </summary>
        /// <param Name="aType"></param>
        /// <param Name="aField"></param>
        /// <returns>The member offset</returns>
        public static int OffsetOf(System.Type aType, System.String aField)
        {
            string aWorkString = aField;
            int nOffset = 0;
            // A dotted path is resolved from the inside out. The offset of the remaining path
            // inside the first field's type is added to the offset of the first field in aType.
            // Example: with "a.b", if field a sits at 8 in aType and b sits at 4 in a's type, the
            // result is 12.
            int nSep = aField.IndexOf('.');

            // recursion requested?
            if (nSep > 0)
            {
                // From here on, only the first path segment is looked up on aType. Deeper segments
                // are handled by the recursive call.
                aWorkString = aField.Substring(0, nSep);

                // determine the field offset (byte)
                FieldInfo fInfo = aType.GetField(aWorkString);
                if (null == fInfo)
                    throw new System.ArgumentException(string.Format("Serializer.GetOffsetOf {0} is not member of {1}", aWorkString, aType.Name));

                // The recursion continues on the field's declared type, so every type along the
                // path needs its own GetOffsetOf method.
                nOffset = OffsetOf(fInfo.FieldType, aField.Substring(nSep + 1));
            }

            // retrieve the method <GETOFFSET>
            // valid for all struct types <CmStruct>
            MethodInfo mInfo = aType.GetMethod(GETOFFSET, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
            if (null == mInfo)
                throw new System.MethodAccessException(string.Format("Serializer.GetOffsetOf {0} is no method of {1}", GETOFFSET, aType.Name));

            // The method is invoked with a null target, so only a static GetOffsetOf can be called
            // here.
            return nOffset + (int)mInfo.Invoke(null, new object[] { aWorkString });
        }

        #endregion
    }
}
