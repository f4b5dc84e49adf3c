/* Stand-in for the three User32.dll calls of the main window (DllImport "User32.dll"):
 * GetWindowDC, ReleaseDC and GetActiveWindow. Built as libUser32.so into the program's folder.
 * Under X11 the window manager owns the caption, so the caption that WndProc draws on
 * WM_NCPAINT goes to an off-screen libgdiplus bitmap: Mono's Graphics.FromHdc takes the
 * libgdiplus graphics handed back here. GetActiveWindow answers no window. */
#include <stddef.h>

typedef void GpImage;
typedef void GpGraphics;
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, GpImage **bitmap);
extern int GdipGetImageGraphicsContext(GpImage *image, GpGraphics **graphics);
extern int GdipDeleteGraphics(GpGraphics *graphics);
extern int GdipDisposeImage(GpImage *image);

#define PixelFormat32bppARGB 0x0026200A
#define SLOTS 16

static GpGraphics *dcs[SLOTS];
static GpImage *bitmaps[SLOTS];

void *GetWindowDC(void *hwnd)
{
    int i;
    for (i = 0; i < SLOTS; i++) {
        if (dcs[i] == NULL) {
            if (GdipCreateBitmapFromScan0(640, 32, 0, PixelFormat32bppARGB, NULL, &bitmaps[i]) != 0) return NULL;
            GdipGetImageGraphicsContext(bitmaps[i], &dcs[i]);
            return dcs[i];
        }
    }
    return NULL;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    int i;
    for (i = 0; i < SLOTS; i++) {
        if (hdc != NULL && dcs[i] == hdc) {
            GdipDeleteGraphics(dcs[i]);
            GdipDisposeImage(bitmaps[i]);
            dcs[i] = NULL;
            bitmaps[i] = NULL;
            return 1;
        }
    }
    return 0;
}

void *GetActiveWindow(void)
{
    return NULL;
}
