/* Stand-in for the phone's aygshell.dll: SHOnPluginDataChange tells the home screen that a
   plugin's data changed. The home screen is not rebuilt here: the call prints the GUID it was
   given and returns 0 (S_OK). */
#include <stdio.h>

typedef struct { unsigned int d1; unsigned short d2, d3; unsigned char d4[8]; } GUID;

int SHOnPluginDataChange(const GUID *g)
{
    printf("SHOnPluginDataChange {%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X}\n",
           g->d1, g->d2, g->d3, g->d4[0], g->d4[1], g->d4[2], g->d4[3],
           g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
    fflush(stdout);
    return 0;
}
