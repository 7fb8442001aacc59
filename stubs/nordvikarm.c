/* Stand-in for a NordvikArm at the far end of its Bluetooth serial link; not the arm's firmware.
   socat joins its standard input and output to the pseudo-terminal that the program opens as a
   COM port. It answers each request 02 04 's' 'y' with its serial number, the first argument,
   in UTF-16LE padded with zeros to 32 bytes; other bytes get no answer. */
#include <unistd.h>

int main(int argc, char **argv)
{
    static const unsigned char request[4] = { 0x02, 0x04, 's', 'y' };
    const char *serial = argc > 1 ? argv[1] : "NA0701234";
    unsigned char answer[32] = { 0 };
    unsigned char c;
    int matched = 0;

    /* The last char stays zero, to end the serial number. */
    for (int i = 0; serial[i] && i < 15; ++i)
        answer[2 * i] = (unsigned char)serial[i];

    while (read(0, &c, 1) == 1)
    {
        if (c == request[matched])
            ++matched;
        else
            matched = (c == request[0]) ? 1 : 0;

        if (matched == sizeof request)
        {
            if (write(1, answer, sizeof answer) != sizeof answer)
                return 1;
            matched = 0;
        }
    }
    return 0;
}
