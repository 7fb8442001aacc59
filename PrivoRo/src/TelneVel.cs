/*
 * Converts fixed-layout binary records to and from typed fields, for a 24-byte acknowledgement
 * record and a 32-byte setup record. A shared base class reads little-endian 16- and 32-bit values
 * at an offset and writes values at an offset. Each of those calls returns the number of bytes it
 * consumed or produced. The record classes chain the calls, adding each return value to a running
 * offset, so the order of calls defines the byte layout. The setup record embeds a six-byte packed
 * signature that turns its small fields into three words before writing, and back into fields
 * after reading.
 */
using System;
using System.Text;
using MiroRio;

namespace PrivoRo
{
    //Parent
    public class MySimpleConvert
    {
        /// <summary>
        /// Assembles the value little-endian: the byte at uStartIndex is the low byte and the next
        /// is the high byte. Bytes 0xFE, 0xFF give 0xFFFE, which the cast turns into -2. Returns
        /// the 2 bytes consumed so callers can advance their offset; the array must hold at least
        /// uStartIndex + 2 bytes or indexing throws.
        /// </summary>
        public uint GetBytes(out short o, byte[] c, uint uStartIndex)
        {
            ushort o16 = c[uStartIndex];
            o16 = (ushort)(o16 | c[uStartIndex+1] << 8);
            o = (short)o16;
            return 2;
        }
        /////////////////////////////////////////////////////////////////
        public uint GetBytes(out ushort o, byte[] c, uint uStartIndex)
        {
            // Same little-endian assembly as the signed overload, without the final
            // reinterpretation; returns 2.
            o = c[uStartIndex];
            o = (ushort)(o | c[uStartIndex+1] << 8);
            return 2;
        }
        /////////////////////////////////////////////////////////////////
        public uint GetBytes(out int o, byte[] c, uint uStartIndex)
        {
            // Builds the value in an unsigned accumulator from four bytes, lowest address first.
            // The final cast reinterprets the bits, so bytes 0xFF, 0xFF, 0xFF, 0xFF give -1.
            uint o32 = c[uStartIndex];
            o32 = (o32 | ((uint)c[uStartIndex+1] << 8));
            o32 = (o32 | ((uint)c[uStartIndex+2] << 16));
            o32 = (o32 | ((uint)c[uStartIndex + 3] << 24));
            o = (int)o32;
            return 4;
        }
        /////////////////////////////////////////////////////////////////
        public uint GetBytes(out uint o, byte[] c, uint uStartIndex)
        {
            // Reads four bytes little-endian: 0x01, 0x02, 0x03, 0x04 yield 0x04030201. Returns 4
            // so the caller's running offset moves past the value; needs uStartIndex + 4 within
            // the array.
            o = c[uStartIndex];
            o = o | ((uint)c[uStartIndex+1] << 8);
            o = o | ((uint)c[uStartIndex+2] << 16);
            o = o | ((uint)c[uStartIndex+3] << 24);
            return 4;
        }
        /////////////////////////////////////////////////////////////////
        public uint ConvertToByte(uint o, byte[] c, uint uStartIndex)
        {
            uint i = 0;
            // BitConverter returns the value's bytes in the host's byte order, four for a uint. On
            // a little-endian host that matches the order GetBytes reads, so a written value
            // round-trips.
            byte[] object_bytes = BitConverter.GetBytes(o);

            // Copies each produced byte starting at uStartIndex. The loop counter ends equal to
            // the byte count, which is returned as the number written; the destination needs room
            // for all of them or the write throws.
            for (i = 0; i < object_bytes.GetLength(0); ++i)
            {
                c[i + uStartIndex] = object_bytes[i];
            }
            return i;
        }
        /////////////////////////////////////////////////////////////////
        public uint ConvertToByte(ushort o, byte[] c, uint uStartIndex)
        {
            uint i = 0;
            // Writes two bytes in host byte order and returns 2.
            byte[] object_bytes = BitConverter.GetBytes(o);
            for (i = 0; i < object_bytes.GetLength(0); ++i)
            {
                c[i + uStartIndex] = object_bytes[i];
            }
            return i;
        }
        /////////////////////////////////////////////////////////////////
        public uint ConvertToByte(byte o, byte[] c, uint uStartIndex)
        {
            uint i = 0;
            // The byte is widened to short before conversion, so it takes two bytes (the value,
            // then a zero byte on a little-endian host) and the method returns 2, not 1.
            byte[] object_bytes = BitConverter.GetBytes((short)o);
            for (i = 0; i < object_bytes.GetLength(0); ++i)
            {
                c[i + uStartIndex] = object_bytes[i];
            }
            return i;
        }
        /////////////////////////////////////////////////////////////////
        public uint ConvertToByte(short o, byte[] c, uint uStartIndex)
        {
            uint i = 0;
            // A negative value is written in two's complement, so -2 becomes 0xFE, 0xFF on a
            // little-endian host, which the short GetBytes overload reads back as -2.
            byte[] object_bytes = BitConverter.GetBytes(o);
            for (i = 0; i < object_bytes.GetLength(0); ++i)
            {
                c[i + uStartIndex] = object_bytes[i];
            }
            return i;
        }
        /////////////////////////////////////////////////////////////////

    }

    //child 1
    public class Standard485Ack: MySimpleConvert
    {
        /// <summary>
        /// Twelve 16-bit fields processed by BytesToStruct and StructToBytes in this declaration
        /// order, at offsets 0, 2, 4 up to 22; twelve times two bytes gives the 24 stored in
        /// m_uBytesInStructure.
        /// </summary>
        public ushort m_uPacketSize;
        public ushort m_uPacketVersion;
        public ushort m_uBoardId;
        public ushort m_uFirmwareProductId;
        public ushort m_uFirmwareVersion;
        public ushort m_uStatus;
        public ushort m_uFlags;
        public ushort m_uSizeOfSetup;
        public ushort m_uSizeOfResponsePacket;
        public ushort m_uUnused3;
        public ushort m_uUnused4;
        public ushort m_uUnused5;
        /////////////////////////////////////////////////////////////////
        public uint m_uBytesInStructure = 24;
        /************************Constructor 1 *************************/
        public Standard485Ack()
        {
            m_uPacketSize = 0;
            m_uPacketVersion = 0;
            m_uBoardId = 0;
            // The product id starts at 0xFFFF, unlike every other field, which starts at zero;
            // BytesToStruct overwrites it.
            m_uFirmwareProductId = 0xFFFF;
            m_uFirmwareVersion = 0;
            m_uStatus = 0;
            m_uFlags = 0;
            m_uSizeOfSetup = 0;
            m_uSizeOfResponsePacket = 0;
            m_uUnused3 = 0;
            m_uUnused4 = 0;
            m_uUnused5 = 0;
        }

        /////////////////////////////////////////////////////////////////
        public void BytesToStruct(byte[] c)
        {
            // Reads from offset 0, each call returning 2 and advancing the offset, so c must hold
            // at least 24 bytes.
            uint uStartIndex = 0;

            uStartIndex += GetBytes(out m_uPacketSize, c, uStartIndex);
            uStartIndex += GetBytes(out m_uPacketVersion, c, uStartIndex);
            uStartIndex += GetBytes(out m_uBoardId, c, uStartIndex);
            uStartIndex += GetBytes(out m_uFirmwareProductId, c, uStartIndex);
            uStartIndex += GetBytes(out m_uFirmwareVersion, c, uStartIndex);
            uStartIndex += GetBytes(out m_uStatus, c, uStartIndex);
            uStartIndex += GetBytes(out m_uFlags, c, uStartIndex);
            uStartIndex += GetBytes(out m_uSizeOfSetup, c, uStartIndex);
            uStartIndex += GetBytes(out m_uSizeOfResponsePacket, c, uStartIndex);
            uStartIndex += GetBytes(out m_uUnused3, c, uStartIndex);
            uStartIndex += GetBytes(out m_uUnused4, c, uStartIndex);
            uStartIndex += GetBytes(out m_uUnused5, c, uStartIndex);
        }
        /////////////////////////////////////////////////////////////////
        public uint StructToBytes(byte[] c)
        {
            // Writes the fields in the same order BytesToStruct reads them, so reordering either
            // list alone breaks round trips. Returns the final offset, 24, equal to
            // m_uBytesInStructure.
            uint uStartIndex = 0;
            uStartIndex += ConvertToByte(m_uPacketSize, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uPacketVersion, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uBoardId, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uFirmwareProductId, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uFirmwareVersion, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uStatus, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uFlags, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uSizeOfSetup, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uSizeOfResponsePacket, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uUnused3, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uUnused4, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uUnused5, c, uStartIndex);
            return uStartIndex;
        }
    }

    //child 2
    public class SetupStruct: MySimpleConvert
    {
        /// <summary>
        /// Not part of the byte layout: neither conversion method reads or writes it.
        /// </summary>
        public bool m_bValid;
        /// <summary>
        /// Set to 32 in the constructor: eleven 16-bit fields (22 bytes), the 6-byte signature,
        /// then two more 16-bit fields (4 bytes).
        /// </summary>
        public uint m_uBytesInStructure;

        public ushort m_uSize;
        public ushort m_uVersion;
        /// <summary>
        /// Signed fields go through the short overloads, so negative values survive a round trip.
        /// </summary>
        public short m_nADOffset;
        public short m_nADSlope;

        public ushort m_uBaudRateDivisor;
        public ushort m_uPacketVersion;
        public ushort m_uFlags;
        public ushort m_uCapabilities;

        public ushort m_uLastKnownFirmwareVersion;
        public ushort m_uMaxRotationLo;
        public ushort m_uMaxRotationHi;

        /// <summary>
        /// Serialized inline between m_uMaxRotationHi and m_uUnused1, at offsets 22 through 27.
        /// </summary>
        public ReferenceSignitureBitField m_theRefSigniture;
        public ushort m_uUnused1;
        /// <summary>
        /// Last two bytes of the record, at offset 30; the conversion methods copy it like any
        /// other field.
        /// </summary>
        public ushort m_uCrc;

        /************************Constructor 1 *************************/

        public SetupStruct()
        {
            m_bValid = false;
            m_uSize = 0;
            m_uVersion = 0;
            m_nADOffset = 0;
            m_nADSlope = 0;

            m_uBaudRateDivisor = 0;
            m_uPacketVersion = 0;
            m_uFlags = 0;
            m_uCapabilities = 0;

            m_uLastKnownFirmwareVersion = 0;
            m_uMaxRotationLo = 0;
            m_uMaxRotationHi = 0;
            // The signature object has to exist before BytesToStruct or StructToBytes run, since
            // both call into it.
            m_theRefSigniture = new ReferenceSignitureBitField();


            m_uUnused1 = 0;
            m_uCrc = 0;
            //total number of bytes in the structure
            m_uBytesInStructure = 32;
        }

        /// <summary>
        /// Reads the 32-byte layout starting at offset 0 of c; c must hold at least 32 bytes.
        /// </summary>
        public void BytesToStruct(byte[] c)
        {
            uint uStartIndex = 0;

            uStartIndex += GetBytes(out m_uSize, c, uStartIndex);
            uStartIndex += GetBytes(out m_uVersion, c, uStartIndex);
            uStartIndex += GetBytes(out m_nADOffset, c, uStartIndex);
            uStartIndex += GetBytes(out m_nADSlope, c, uStartIndex);
            uStartIndex += GetBytes(out m_uBaudRateDivisor, c, uStartIndex);
            uStartIndex += GetBytes(out m_uPacketVersion, c, uStartIndex);
            uStartIndex += GetBytes(out m_uFlags, c, uStartIndex);
            uStartIndex += GetBytes(out m_uCapabilities, c, uStartIndex);
            uStartIndex += GetBytes(out m_uLastKnownFirmwareVersion, c, uStartIndex);
            uStartIndex += GetBytes(out m_uMaxRotationLo, c, uStartIndex);
            uStartIndex += GetBytes(out m_uMaxRotationHi, c, uStartIndex);

            // Uses the offset overload so the signature reads from offset 22 rather than 0. Its
            // return of 6 keeps the running offset aligned, placing m_uUnused1 at 28.
            uStartIndex += m_theRefSigniture.BytesToStruct(c, uStartIndex);

            uStartIndex += GetBytes(out m_uUnused1, c, uStartIndex);
            uStartIndex += GetBytes(out m_uCrc, c, uStartIndex);
        }


        /// <summary>
        /// Writes the same layout BytesToStruct reads and returns 32, the number of bytes written.
        /// </summary>
        public uint StructToBytes(byte[] c)
        {
            uint uStartIndex = 0;

            uStartIndex += ConvertToByte(m_uSize, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uVersion, c, uStartIndex);
            uStartIndex += ConvertToByte(m_nADOffset, c, uStartIndex);
            uStartIndex += ConvertToByte(m_nADSlope, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uBaudRateDivisor, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uPacketVersion, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uFlags, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uCapabilities, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uLastKnownFirmwareVersion, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uMaxRotationLo, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uMaxRotationHi, c, uStartIndex);
            // The signature packs its byte fields into words before writing, so edits to those
            // fields are picked up here.
            uStartIndex += m_theRefSigniture.StructToBytes(c, uStartIndex);
            uStartIndex += ConvertToByte(m_uUnused1, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uCrc, c, uStartIndex);

            return uStartIndex;
        }
    }

    //child 2 child
    public class ReferenceSignitureBitField: MySimpleConvert
    {
        /// <summary>
        /// Packed form of the public fields below. BitFieldToWords updates the words before
        /// writing, and WordsToBitField reads them after reading, so they do not follow direct
        /// edits to the byte fields in between.
        /// </summary>
        private ushort m_uHighWord;
        private ushort m_uMiddleWord;
        private ushort m_uLowWord;
        /////////////////////////////////////////////////////////////////
        public byte m_uRefStateHead1;
        /// <summary>
        /// When packed, the six state and edge fields keep only their low two bits, so a value of 5
        /// is written as 1. The four state-change counters each take a full byte.
        /// </summary>
        public byte m_uRefStateHead2;
        public byte m_uCwLeftEdgeStateHead1;
        public byte m_uCwLeftEdgeStateHead2;
        public byte m_uCwRightEdgeStateHead1;
        public byte m_uCwRightEdgeStateHead2;
        public byte m_uTotalStateChangesInIndexHead1;
        public byte m_uCwStateChangesToRefStateHead1;
        public byte m_uTotalStateChangesInIndexHead2;
        public byte m_uCwStateChangesToRefStateHead2;
        /////////////////////////////////////////////////////////////////

        public ReferenceSignitureBitField()
        {
            // Reset zeroes both the packed words and the fields, so a fresh instance writes six
            // zero bytes.
            Reset();
        }
        /////////////////////////////////////////////////////////////////
        public void Reset()
        {
            m_uHighWord = 0;
            m_uMiddleWord = 0;
            m_uLowWord = 0;

            m_uRefStateHead1 = 0;
            m_uRefStateHead2 = 0;
            m_uCwLeftEdgeStateHead1 = 0;
            m_uCwLeftEdgeStateHead2 = 0;

            m_uCwRightEdgeStateHead1 = 0;
            m_uCwRightEdgeStateHead2 = 0;
            m_uTotalStateChangesInIndexHead1 = 0;
            m_uCwStateChangesToRefStateHead1 = 0;

            m_uTotalStateChangesInIndexHead2 = 0;
            m_uCwStateChangesToRefStateHead2 = 0;
        }
        /////////////////////////////////////////////////////////////////
        private void BitFieldToWords()
        {
            //pack the bit field struct into 3 words
            m_uLowWord = (ushort)(((m_uRefStateHead1 & 0x3)) |
                                    ((m_uRefStateHead2 & 0x3) << 2) |
                                    ((m_uCwLeftEdgeStateHead1 & 0x3) << 4) |
                                    ((m_uCwLeftEdgeStateHead2 & 0x3) << 6) |
                                    ((m_uCwRightEdgeStateHead1 & 0x3) << 8) |
                                    ((m_uCwRightEdgeStateHead2 & 0x3) << 10));

            // The low word above gives each two-bit field its own slot, from head 1 reference
            // state at bits 0-1 to head 2 right edge at bits 10-11, leaving bits 12-15 zero. For
            // example, states 1, 2, 3 for the first three fields and zeros elsewhere give 1 | 8 |
            // 48 = 0x39. Here head 1 total changes fill the low byte and clockwise changes the
            // high byte, so 0x10 and 0x02 give 0x0210.
            m_uMiddleWord = ((ushort)((m_uTotalStateChangesInIndexHead1) |
                                (m_uCwStateChangesToRefStateHead1 << 8)));

            // Head 2 counters use the same byte split in the high word.
            m_uHighWord = ((ushort)((m_uTotalStateChangesInIndexHead2) |
                                (m_uCwStateChangesToRefStateHead2 << 8)));

        }
        /////////////////////////////////////////////////////////////////
        private void WordsToBitField()
        {
            //unpack the 3 words into the bit field struct
            m_uRefStateHead1 = (byte)(m_uLowWord & 0x3);
            // Inverse of the packing: each two-bit field is shifted down and masked with 0x3, so
            // 0x39 yields 1, 2, 3 and zeros; bits 12-15 of the low word are ignored.
            m_uRefStateHead2 = (byte)((m_uLowWord >> 2) & 0x3);
            m_uCwLeftEdgeStateHead1 = (byte)((m_uLowWord >> 4) & 0x3);
            m_uCwLeftEdgeStateHead2 = (byte)((m_uLowWord >> 6) & 0x3);
            m_uCwRightEdgeStateHead1 = (byte)((m_uLowWord >> 8) & 0x3);
            m_uCwRightEdgeStateHead2 = (byte)((m_uLowWord >> 10) & 0x3);

            // Each counter takes one byte of its word, low byte first, so 0x0210 gives 0x10 total
            // changes and 0x02 clockwise changes.
            m_uTotalStateChangesInIndexHead1 = (byte)((m_uMiddleWord) & 0xff);
            m_uCwStateChangesToRefStateHead1 = (byte)((m_uMiddleWord >> 8) & 0xff);

            m_uTotalStateChangesInIndexHead2 = (byte)((m_uHighWord) & 0xff);
            m_uCwStateChangesToRefStateHead2 = (byte)((m_uHighWord >> 8) & 0xff);
        }

        /////////////////////////////////////////////////////////////////
        //overload with index defaulted to zero
        public uint BytesToStruct(byte[] c)
        {
            // Reads the three words in low, middle, high order from offset 0, then unpacks them;
            // returns 6.
            uint uStartIndex = 0;

            uStartIndex += GetBytes(out m_uLowWord, c, uStartIndex);
            uStartIndex += GetBytes(out m_uMiddleWord, c, uStartIndex);
            uStartIndex += GetBytes(out m_uHighWord, c, uStartIndex);

            WordsToBitField();

            return uStartIndex;
        }

        //overload that allows the start index to be defined
        public uint BytesToStruct(byte[] c, uint uStartIndex)
        {
            // Advances a copy of the start offset and returns the difference, 6, which SetupStruct
            // adds to its own running offset.
            uint uTempId = uStartIndex;
            uTempId += GetBytes(out m_uLowWord, c, uTempId);
            uTempId += GetBytes(out m_uMiddleWord, c, uTempId);
            uTempId += GetBytes(out m_uHighWord, c, uTempId);

            WordsToBitField();

            //number of bytes read
            return (uTempId - uStartIndex);
        }

        ////////////////////////////////////////////////////////////////
        //overload with index defaulted to zero
        public uint StructToBytes(byte[] c)
        {
            // Packs first so the written words reflect the current byte fields; returns 6.
            uint uStartIndex = 0;
            BitFieldToWords();

            uStartIndex += ConvertToByte(m_uLowWord, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uMiddleWord, c, uStartIndex);
            uStartIndex += ConvertToByte(m_uHighWord, c, uStartIndex);

            return uStartIndex;
        }

        //overload that allows the start index to be defined
        //returns number of bytes written
        public uint StructToBytes(byte[] c, uint uStartIndex)
        {
            // Same packing and word order as the zero-offset overload, but writes from
            // uStartIndex, for example bytes 22 through 27 of a setup record.
            uint uTempId = uStartIndex;
            BitFieldToWords();

            uTempId += ConvertToByte(m_uLowWord, c, uTempId);
            uTempId += ConvertToByte(m_uMiddleWord, c, uTempId);
            uTempId += ConvertToByte(m_uHighWord, c, uTempId);

            //number of bytes written
            return (uTempId - uStartIndex);
        }
        /////////////////////////////////////////////////////////////////

    }
}
