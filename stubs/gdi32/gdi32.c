/* Stand-in for the Windows gdi32.dll entry points that MelraVex.Hardware.Devices DataPlotter.OnPaint calls through
 * MelraVex.Hardware.WinAPI WinGdiAPI (host boundary). Under Mono the HDC from Graphics.GetHdc() is libgdiplus's own
 * Graphics, which refuses drawing while the HDC is out, so nothing is drawn here: every call
 * succeeds and the per-HDC state (selected object, current position, text color) is kept. */
#include <stdint.h>
#include <stdlib.h>
#include <pthread.h>

typedef struct { void *hdc; void *object; int32_t x, y; uint32_t text_color; } dc_state;
typedef struct { int32_t x, y; } point;

#define DC_MAX 64
static dc_state dcs[DC_MAX];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Called under lock; the first free slot is taken for a new HDC (the oldest is reused when full). */
static dc_state *dc_get(void *hdc)
{
	static int next;
	int i;
	for (i = 0; i < DC_MAX; i++)
		if (dcs[i].hdc == hdc) return &dcs[i];
	for (i = 0; i < DC_MAX; i++)
		if (dcs[i].hdc == NULL) break;
	if (i == DC_MAX) i = next++ % DC_MAX;
	dcs[i].hdc = hdc; dcs[i].object = NULL; dcs[i].x = dcs[i].y = 0; dcs[i].text_color = 0;
	return &dcs[i];
}

void *CreatePen(int32_t style, int32_t width, uint32_t color)
{
	uint32_t *pen = malloc(3 * sizeof(uint32_t));
	if (pen) { pen[0] = (uint32_t)style; pen[1] = (uint32_t)width; pen[2] = color; }
	return pen;
}

int32_t DeleteObject(void *object)
{
	if (object == NULL) return 0;
	pthread_mutex_lock(&lock);
	for (int i = 0; i < DC_MAX; i++)
		if (dcs[i].object == object) dcs[i].object = NULL;
	pthread_mutex_unlock(&lock);
	free(object);
	return 1;
}

void *SelectObject(void *hdc, void *object)
{
	pthread_mutex_lock(&lock);
	dc_state *dc = dc_get(hdc);
	void *previous = dc->object;
	dc->object = object;
	pthread_mutex_unlock(&lock);
	return previous;
}

int32_t MoveToEx(void *hdc, int32_t x, int32_t y, point *previous)
{
	pthread_mutex_lock(&lock);
	dc_state *dc = dc_get(hdc);
	if (previous) { previous->x = dc->x; previous->y = dc->y; }
	dc->x = x; dc->y = y;
	pthread_mutex_unlock(&lock);
	return 1;
}

int32_t LineTo(void *hdc, int32_t x, int32_t y)
{
	pthread_mutex_lock(&lock);
	dc_state *dc = dc_get(hdc);
	dc->x = x; dc->y = y;
	pthread_mutex_unlock(&lock);
	return 1;
}

uint32_t SetTextColor(void *hdc, uint32_t color)
{
	pthread_mutex_lock(&lock);
	dc_state *dc = dc_get(hdc);
	uint32_t previous = dc->text_color;
	dc->text_color = color;
	pthread_mutex_unlock(&lock);
	return previous;
}

/* The string is UTF-16 (CharSet.Unicode), count in characters. */
int32_t TextOutW(void *hdc, int32_t x, int32_t y, const uint16_t *text, int32_t count)
{
	return text != NULL || count == 0;
}

int32_t TextOut(void *hdc, int32_t x, int32_t y, const uint16_t *text, int32_t count)
{
	return TextOutW(hdc, x, y, text, count);
}

uint32_t SetPixel(void *hdc, int32_t x, int32_t y, uint32_t color)
{
	return color;
}
