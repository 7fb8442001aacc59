/*
 * Tests the byte codecs of the 485 packet structures. Each is filled from a counting buffer and
 * checked as little-endian 16-bit words, then written back to show the bytes round-trip unchanged;
 * a buffer one byte short must throw.
 */
using System;
using PrivoRo;
using Xunit;

public class TelneVelTests
{
    /// <summary>
    /// Byte i is 0x10 + i, so the word at offset k reads (0x11 + k) * 256 + 0x10 + k, and each
    /// expected value shows its field's offset.
    /// </summary>
    private static byte[] Counting(int nLength)
    {
        byte[] c = new byte[nLength];
        for (int i = 0; i < nLength; ++i)
        {
            c[i] = (byte)(0x10 + i);
        }
        return c;
    }

    [Fact]
    public void Standard485AckDecodesAndEncodesItsTwelveWords()
    {
        byte[] c = Counting(24);
        Standard485Ack ack = new Standard485Ack();
        ack.BytesToStruct(c);

        // The 24 bytes hold twelve words: the first is bytes 0x10 and 0x11, and the product id
        // 0x1716 is the fourth word, at offset 6.
        Assert.Equal(0x1110, ack.m_uPacketSize);
        Assert.Equal(0x1716, ack.m_uFirmwareProductId);
        Assert.Equal(0x2726, ack.m_uUnused5);

        byte[] written = new byte[24];
        Assert.Equal(24u, ack.StructToBytes(written));
        Assert.Equal(c, written);
    }

    [Fact]
    public void SetupStructDecodesAndEncodesWithTheSignatureAtOffset22()
    {
        byte[] c = Counting(32);
        c[4] = 0xFE; c[5] = 0xFF;                 // AD offset -2
        c[22] = 0x1B; c[23] = 0x0E;              // low signature word 0x0E1B
        c[24] = 0x05; c[25] = 0x02;              // head 1: 5 state changes, 2 to the reference
        SetupStruct setup = new SetupStruct();
        setup.BytesToStruct(c);

        Assert.Equal(-2, setup.m_nADOffset);
        Assert.Equal(0x2524, setup.m_uMaxRotationHi);
        // The low signature word 0x0E1B packs two-bit fields from bit 0 upward: 3, then 2, then 1,
        // then 0, then 2, then 3.
        Assert.Equal(3, setup.m_theRefSigniture.m_uRefStateHead1);
        Assert.Equal(2, setup.m_theRefSigniture.m_uRefStateHead2);
        Assert.Equal(1, setup.m_theRefSigniture.m_uCwLeftEdgeStateHead1);
        Assert.Equal(3, setup.m_theRefSigniture.m_uCwRightEdgeStateHead2);
        // The second signature word, bytes 24 and 25, carries the head 1 counts, with 5 in its low
        // byte and 2 in its high byte.
        Assert.Equal(5, setup.m_theRefSigniture.m_uTotalStateChangesInIndexHead1);
        Assert.Equal(2, setup.m_theRefSigniture.m_uCwStateChangesToRefStateHead1);
        Assert.Equal(0x2F2E, setup.m_uCrc);

        byte[] written = new byte[32];
        Assert.Equal(32u, setup.StructToBytes(written));
        Assert.Equal(c, written);
    }

    [Fact]
    public void ReferenceSignitureBitFieldPacksItsFieldsIntoThreeWordsAndBack()
    {
        ReferenceSignitureBitField field = new ReferenceSignitureBitField();
        field.m_uRefStateHead1 = 1;
        field.m_uCwLeftEdgeStateHead2 = 3;
        field.m_uCwRightEdgeStateHead1 = 2;
        field.m_uTotalStateChangesInIndexHead2 = 5;
        field.m_uCwStateChangesToRefStateHead2 = 2;

        byte[] c = new byte[8];
        // Writing at offset 2 leaves bytes 0 and 1 untouched and returns the six bytes written.
        // The values 1 at bits 0-1, 3 at bits 6-7 and 2 at bits 8-9 give 0x02C1, and the head 2
        // counts land in the third word.
        Assert.Equal(6u, field.StructToBytes(c, 2));
        Assert.Equal(new byte[] { 0, 0, 0xC1, 0x02, 0, 0, 0x05, 0x02 }, c);

        ReferenceSignitureBitField back = new ReferenceSignitureBitField();
        Assert.Equal(6u, back.BytesToStruct(new byte[] { 0xC1, 0x02, 0, 0, 0x05, 0x02 }));
        Assert.Equal(1, back.m_uRefStateHead1);
        Assert.Equal(3, back.m_uCwLeftEdgeStateHead2);
        Assert.Equal(2, back.m_uCwRightEdgeStateHead1);
        Assert.Equal(5, back.m_uTotalStateChangesInIndexHead2);
        Assert.Equal(2, back.m_uCwStateChangesToRefStateHead2);
    }

    [Fact]
    public void ABufferTooShortThrowsIndexOutOfRange()
    {
        // Each codec needs its full 24 or 32 bytes for reading and writing alike, so one byte
        // short throws.
        Assert.Throws<IndexOutOfRangeException>(() => new Standard485Ack().BytesToStruct(new byte[23]));
        Assert.Throws<IndexOutOfRangeException>(() => new Standard485Ack().StructToBytes(new byte[23]));
        Assert.Throws<IndexOutOfRangeException>(() => new SetupStruct().BytesToStruct(new byte[31]));
        Assert.Throws<IndexOutOfRangeException>(() => new SetupStruct().StructToBytes(new byte[31]));
    }
}
