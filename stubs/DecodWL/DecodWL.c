/* Stand-in (stubs/DecodWL): the vendor's native radio-record decoder DecodWL.dll (libDecodWL.so here).
 * Only the entry point the code calls is present: DecodeFlashBlock (DialogPSRadioImport). The radio's flash
 * block format is not in the code, so nothing is decoded: the header status is -1 and each of the 896
 * frames (24 ints after the 10-int header) is marked bad (flag bit 0), so an import reads no samples. */
#include <string.h>

#define HEADER_INTS 10
#define FRAMES 896
#define FRAME_INTS 24

int DecodeFlashBlock(const unsigned char *block, int *decodedBlock)
{
    (void)block;
    memset(decodedBlock, 0, sizeof(int) * (HEADER_INTS + FRAMES * FRAME_INTS));
    decodedBlock[0] = -1;
    for (int j = 0; j < FRAMES; j++)
        decodedBlock[HEADER_INTS + FRAME_INTS * j + 23] = 1;
    return 0;
}
