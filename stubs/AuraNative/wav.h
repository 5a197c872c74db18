/* AuraNative: shared part of the stand-ins for AuraCDAudio.dll and AuraCodecs.dll (see auracdaudio.c,
 * auracodecs.c), written from their callers: RIFF/WAVE PCM reading and writing, and the UTF-16 paths
 * (LPWStr) that the callers pass. */
#ifndef AURA_WAV_H
#define AURA_WAV_H
#include <stdint.h>
#include <stdio.h>

/* Interleaved 16-bit samples: frames * channels values. */
typedef struct { int16_t *data; uint32_t frames; int channels; int rate; } wav_pcm;

/* UTF-16 path (as the callers marshal it) to a malloc'ed UTF-8 string, backslashes as slashes; NULL on failure. */
char *aura_path(const uint16_t *path);
/* Reads a RIFF/WAVE PCM file (8/16/24/32-bit integer, plain or WAVE_FORMAT_EXTENSIBLE); 0 on failure. */
int wav_read(const char *path, wav_pcm *out);
/* The 44-byte header of a 16-bit PCM WAV file holding dataSize bytes. */
void wav_header(uint8_t header[44], int channels, int rate, uint32_t dataSize);
/* Writes 16-bit PCM as a WAV file; 0 on failure. */
int wav_write(const char *path, const wav_pcm *pcm);
#endif
