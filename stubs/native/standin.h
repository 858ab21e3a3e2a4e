/* Shared by the meter SDK stand-ins: the reading and the serial number of the stand-in meter
 * come from the caller, through environment variables named after the meter:
 *   WELNONIX_<METER>_SERIAL  the serial number; when it is not set, no meter is connected
 *   WELNONIX_<METER>_XYY     the reading as "x y Y" (Y in cd/m2)
 */
#ifndef STANDIN_H
#define STANDIN_H
#include <stdio.h>
#include <stdlib.h>

static const char *standin_env(const char *meter, const char *what)
{
    char name[64];
    snprintf(name, sizeof name, "WELNONIX_%s_%s", meter, what);
    return getenv(name);
}

/* The serial number, or NULL when no meter is connected. */
static const char *standin_serial(const char *meter)
{
    return standin_env(meter, "SERIAL");
}

/* Reads x, y, Y; returns 0 when the reading is missing or malformed. */
static int standin_reading(const char *meter, double *x, double *y, double *Y)
{
    const char *text = standin_env(meter, "XYY");
    return text != NULL && sscanf(text, "%lf %lf %lf", x, y, Y) == 3;
}
#endif
