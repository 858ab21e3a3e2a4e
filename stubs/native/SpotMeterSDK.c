/* Stand-in for the Hubble spot meter's SDK (SpotMeterSDK), with the entry points that
 * HubbleIntegration calls. One meter is found when WELNONIX_HUBBLE_SERIAL is set; its reading
 * comes from WELNONIX_HUBBLE_XYY (see standin.h). Codes follow the SDK: 0 is success. */
#include <string.h>
#include <stdint.h>
#include "standin.h"

#define gmbSpotErrNoDeviceFound (-98)
#define gmbSpotErrDeviceNotOpen (-95)

typedef struct { double X, Y, Z; } spotXYZ;
typedef struct { double R, G, B; } spotRGB;
typedef struct { double Y, x, y, z; } spotYxy;

static int device;
static int opened;
static spotXYZ last;

int gmbSpotInitialize(void) { return 0; }
int gmbSpotDestroy(void) { return 0; }
unsigned int gmbSpotGetNumberOfDevices(void) { return standin_serial("HUBBLE") ? 1 : 0; }

/* The caller frees the returned string. */
/* The returned text belongs to the library. */
const char *gmbSpotGetToolkitVersion(const char *version) { return "SpotMeterSDK stand-in"; }

int gmbSpotGetDeviceHandle(unsigned int which, void **handle)
{
    if (which >= gmbSpotGetNumberOfDevices())
        return gmbSpotErrNoDeviceFound;
    *handle = &device;
    return 0;
}

int gmbSpotDeviceOpen(void *handle) { opened = handle == &device; return opened ? 0 : gmbSpotErrNoDeviceFound; }
int gmbSpotDeviceClose(void *handle) { opened = 0; return 0; }

int gmbSpotGetSerialNumber(void *handle, uint64_t *serial)
{
    if (!opened)
        return gmbSpotErrDeviceNotOpen;
    *serial = strtoull(standin_serial("HUBBLE"), NULL, 10);
    return 0;
}

int gmbSpotMeasureDarkCurrent(void *handle) { return opened ? 0 : gmbSpotErrDeviceNotOpen; }

int gmbSpotMeasureYxy(void *handle, spotYxy *data)
{
    double x, y, Y;
    if (!opened || !standin_reading("HUBBLE", &x, &y, &Y))
        return gmbSpotErrDeviceNotOpen;
    data->Y = Y;
    data->x = x;
    data->y = y;
    data->z = 1 - x - y;
    last.X = x * Y / y;
    last.Y = Y;
    last.Z = (1 - x - y) * Y / y;
    return 0;
}

/* The last reading as XYZ and as linear Rec709 RGB. */
int gmbSpotGetLastMeasurementData(void *handle, spotXYZ *xyz, spotRGB *rgb)
{
    if (!opened)
        return gmbSpotErrDeviceNotOpen;
    *xyz = last;
    rgb->R = 3.2406 * last.X - 1.5372 * last.Y - 0.4986 * last.Z;
    rgb->G = -0.9689 * last.X + 1.8758 * last.Y + 0.0415 * last.Z;
    rgb->B = 0.0557 * last.X - 0.2040 * last.Y + 1.0570 * last.Z;
    return 0;
}
