/* stand-in for Windows CE's coredll.dll; the sound device isn't here, so PlaySoundW plays nothing:
   it answers 1 when the file begins as a RIFF WAVE file, 0 otherwise (a missing file included). */
#include <stdio.h>
#include <string.h>

int PlaySoundW(const char *name, int module, int flags)
{
	char head[12];
	int wave;
	FILE *file = fopen(name, "rb");
	if (file == NULL)
		return 0;
	wave = fread(head, 1, 12, file) == 12 && memcmp(head, "RIFF", 4) == 0 && memcmp(head + 8, "WAVE", 4) == 0;
	fclose(file);
	return wave;
}
