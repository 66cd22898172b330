/*
 * Stand-in for Windows' version.dll, built as libversion.so beside the program (Mono resolves
 * DllImport("version.dll") to it). It does the work of the three calls the program makes on the
 * file it is given: the size of the file's version block, the block itself, and for "\\" the
 * VS_FIXEDFILEINFO record inside the block. A file without a version block gives 0 and false.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FIXED_FILE_INFO_SIGNATURE 0xFEEF04BDu
#define FIXED_FILE_INFO_SIZE 52

/* The version block is a VS_VERSIONINFO record: its length (16 bits), value length, type, then
 * the UTF-16 key "VS_VERSION_INFO". Finds the key in the file and reads the block it starts. */
static uint8_t *read_version_block(const char *path, uint32_t *size)
{
    static const char key[] = "VS_VERSION_INFO";
    uint8_t pattern[2 * sizeof key];
    uint8_t *data, *block = NULL;
    long length, i;
    size_t k;
    FILE *file = fopen(path, "rb");

    *size = 0;
    if (file == NULL)
        return NULL;
    fseek(file, 0, SEEK_END);
    length = ftell(file);
    fseek(file, 0, SEEK_SET);
    data = malloc(length > 0 ? length : 1);
    if (data == NULL || fread(data, 1, length, file) != (size_t)length)
        length = 0;
    fclose(file);

    for (k = 0; k < sizeof key; k++) {
        pattern[2 * k] = (uint8_t)key[k];
        pattern[2 * k + 1] = 0;
    }
    for (i = 6; i + (long)sizeof pattern <= length; i++) {
        if (memcmp(data + i, pattern, sizeof pattern) == 0) {
            uint32_t block_length = data[i - 6] | (data[i - 5] << 8);
            if (block_length > 6 && i - 6 + (long)block_length <= length) {
                block = malloc(block_length);
                memcpy(block, data + i - 6, block_length);
                *size = block_length;
            }
            break;
        }
    }
    free(data);
    return block;
}

uint32_t GetFileVersionInfoSize(const char *path, int32_t *handle)
{
    uint32_t size;
    free(read_version_block(path, &size));
    if (handle != NULL)
        *handle = 0;
    return size;
}

int32_t GetFileVersionInfo(const char *path, int32_t unused, int32_t length, uint8_t *buffer)
{
    uint32_t size;
    uint8_t *block = read_version_block(path, &size);
    int32_t found = block != NULL && length > 0;

    (void)unused;
    if (found)
        memcpy(buffer, block, size < (uint32_t)length ? size : (uint32_t)length);
    free(block);
    return found;
}

/* Only the root block "\\" is answered: the VS_FIXEDFILEINFO record, found by its signature on a
 * 32-bit boundary of the block. */
int32_t VerQueryValue(uint8_t *block, const char *sub_block, void **value, uint32_t *length)
{
    uint32_t block_length, i;

    if (block == NULL || strcmp(sub_block, "\\") != 0)
        return 0;
    block_length = block[0] | (block[1] << 8);
    for (i = 0; i + FIXED_FILE_INFO_SIZE <= block_length; i += 4) {
        uint32_t word = block[i] | (block[i + 1] << 8) | (block[i + 2] << 16) | ((uint32_t)block[i + 3] << 24);
        if (word == FIXED_FILE_INFO_SIGNATURE) {
            *value = block + i;
            *length = FIXED_FILE_INFO_SIZE;
            return 1;
        }
    }
    return 0;
}
