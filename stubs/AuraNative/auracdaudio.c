/* AuraCDAudio: a stand-in for the Windows audio library AuraCDAudio.dll, written from its callers
 * (projects/Selvivik.TellMeMore.ContentAccess/Export: AuraCDAudio.cs, MediumFile.cs, AudioExport.cs). It is not the
 * maker's library. The audio export builds one WAV track per sequence: a 44-byte header from GetHeaderTrackFile,
 * then the samples of each sound from GetBufferSound (2 bytes a sample) and silences, at MediumFile.SampleRate.
 * So the track is 16-bit mono PCM at 22050 Hz: GetBufferSound reads a RIFF/WAVE PCM file (the .ogg media are
 * first decoded to WAV by AuraCodecs' DecodeFile), mixes its channels down to mono and resamples it to 22050 Hz
 * (linear). The samples stay in memory owned by this library until the next call or DllUnInitialize; the
 * sound-format argument (always 0 from the callers) is not used. A file that can't be read gives NULL and 0
 * samples. DllInitialize has nothing to set up (no window is needed) and succeeds. */
#include "wav.h"
#include <stdlib.h>
#include <string.h>

#define TRACK_RATE 22050

static int16_t *sound;
static uint8_t header[44];

uint8_t DllInitialize(void *hWnd)
{
    (void)hWnd;
    return 1;
}

uint8_t DllUnInitialize(void)
{
    free(sound);
    sound = NULL;
    return 1;
}

int16_t *GetBufferSound(const uint16_t *soundPath, uint32_t soundFormatType, int32_t *soundSamplesLength)
{
    (void)soundFormatType;
    *soundSamplesLength = 0;
    free(sound);
    sound = NULL;

    char *path = aura_path(soundPath);
    wav_pcm in;
    int ok = path && wav_read(path, &in);
    free(path);
    if (!ok)
        return NULL;

    uint32_t frames = (uint32_t)((uint64_t)in.frames * TRACK_RATE / in.rate);
    sound = malloc((size_t)frames * sizeof(int16_t) + 1);
    if (sound) {
        for (uint32_t i = 0; i < frames; i++) {
            /* position of output sample i in the input, in 1/TRACK_RATE steps */
            uint64_t pos = (uint64_t)i * in.rate;
            uint32_t j = (uint32_t)(pos / TRACK_RATE), k = j + 1 < in.frames ? j + 1 : j;
            double t = (double)(pos % TRACK_RATE) / TRACK_RATE, a = 0, b = 0;
            for (int c = 0; c < in.channels; c++) {
                a += in.data[(size_t)j * in.channels + c];
                b += in.data[(size_t)k * in.channels + c];
            }
            sound[i] = (int16_t)((a + (b - a) * t) / in.channels);
        }
        *soundSamplesLength = (int32_t)frames;
    }
    free(in.data);
    return sound;
}

uint8_t *GetHeaderTrackFile(uint32_t pcmDataSize)
{
    wav_header(header, 1, TRACK_RATE, pcmDataSize);
    return header;
}
