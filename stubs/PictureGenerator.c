/* Stand-in for the native PictureGenerator.dll that src/web_deploy/ValidateNum.aspx.cs calls:
   draws the code's characters into a 24-bit (BGR) picture buffer, dark on light, with a little noise.
   Built by start.sh as src/bin/libPictureGenerator.so, which Mono loads for "PictureGenerator.dll". */
#include <string.h>

/* 5x7 glyphs for the captcha's alphabet (digits and capitals), one byte per row, low 5 bits */
static const unsigned char *glyph(char c)
{
    static const char *chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    static const unsigned char font[36][7] = {
        {14,17,19,21,25,17,14},{4,12,4,4,4,4,14},{14,17,1,2,4,8,31},{31,2,4,2,1,17,14},{2,6,10,18,31,2,2},
        {31,16,30,1,1,17,14},{6,8,16,30,17,17,14},{31,1,2,4,8,8,8},{14,17,17,14,17,17,14},{14,17,17,15,1,2,12},
        {14,17,17,31,17,17,17},{30,17,17,30,17,17,30},{14,17,16,16,16,17,14},{28,18,17,17,17,18,28},{31,16,16,30,16,16,31},
        {31,16,16,30,16,16,16},{14,17,16,23,17,17,15},{17,17,17,31,17,17,17},{14,4,4,4,4,4,14},{7,2,2,2,2,18,12},
        {17,18,20,24,20,18,17},{16,16,16,16,16,16,31},{17,27,21,21,17,17,17},{17,17,25,21,19,17,17},{14,17,17,17,17,17,14},
        {30,17,17,30,16,16,16},{14,17,17,17,21,18,13},{30,17,17,30,20,18,17},{15,16,16,14,1,1,30},{31,4,4,4,4,4,4},
        {17,17,17,17,17,17,14},{17,17,17,17,17,10,4},{17,17,17,21,21,21,10},{17,17,10,4,10,17,17},{17,17,10,4,4,4,4},
        {31,1,2,4,8,16,31}};
    const char *p = strchr(chars, c);
    return p && c ? font[p - chars] : font[0];
}

void GetPic(const char *sCode, unsigned char *pPicture, int nWidth, int nHeight)
{
    int n = (int)strlen(sCode), x, y, i;
    unsigned int seed = 12345;
    memset(pPicture, 235, (size_t)nWidth * nHeight * 3);
    for (i = 0; i < nWidth * nHeight / 12; i++) {          /* noise */
        seed = seed * 1103515245u + 12345u;
        pPicture[(seed >> 8) % (unsigned)(nWidth * nHeight) * 3 + 1] = 160;
    }
    int scale = nHeight / 10 > 0 ? nHeight / 10 : 1;
    for (i = 0; i < n; i++) {
        const unsigned char *g = glyph(sCode[i]);
        int ox = 6 + i * (nWidth - 12) / (n > 0 ? n : 1), oy = (nHeight - 7 * scale) / 2;
        for (y = 0; y < 7 * scale; y++)
            for (x = 0; x < 5 * scale; x++)
                if (g[y / scale] & (16 >> (x / scale))) {
                    int px = ox + x, py = oy + y;
                    if (px < nWidth && py < nHeight) {
                        unsigned char *p = pPicture + ((size_t)py * nWidth + px) * 3;
                        p[0] = 140; p[1] = 40; p[2] = 20;
                    }
                }
    }
}
