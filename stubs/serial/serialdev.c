/* Stand-in for the serial devices WelnoNix drives: a Klein K10 or a PhotoResearch PR-655/670
 * meter, an Accupel HDG-3000/4000, a Quantum Data 780 or a Sencore VP403 pattern generator. It
 * opens a pseudo-terminal, links it to the path given, answers the commands the drivers send and
 * prints every command it receives, one per line, after a first line "ready".
 *
 *   serialdev LINK k10|pr655|pr670|hdg|qd|vp SERIAL [x y Y]
 *
 * A meter reports the reading x y Y (Y in cd/m2) given on the command line; a PhotoResearch
 * meter's replies arrive in two pieces, as they can over a serial line. */
#define _XOPEN_SOURCE 600
#define _DEFAULT_SOURCE
#include <fcntl.h>
#include <math.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

static int master;
static const char *device, *serial, *link_path;
static double x, y, Yy;
static char line[256];
static size_t length;

static void reply(const void *data, size_t size)
{
    if (write(master, data, size) != (ssize_t)size)
        perror("write");
}

static void print(const char *command)
{
    printf("%s\n", command);
    fflush(stdout);
}

/* The K10's 3-byte float: sign and 7 bits, 8 more bits of a mantissa in [0, 0.5), then a
 * signed exponent of two. */
static void k10_float(double value, unsigned char *out)
{
    int sign = value < 0, exponent = 0;
    double mantissa = fabs(value);
    if (mantissa > 0) {
        exponent = (int)floor(log2(mantissa)) + 2;
        mantissa /= pow(2, exponent);
    }
    int bits = (int)lround(mantissa * 65536);
    if (bits >= 32768) {
        bits /= 2;
        exponent++;
    }
    out[0] = (unsigned char)((bits >> 8) | (sign ? 128 : 0));
    out[1] = (unsigned char)(bits & 255);
    out[2] = (unsigned char)(exponent & 255);
}

static void k10(const char *command)
{
    if (strcmp(command, "N5") == 0) {
        unsigned char frame[15] = { 'N', '5' };
        k10_float(x * Yy / y, frame + 2);
        k10_float(Yy, frame + 5);
        k10_float((1 - x - y) * Yy / y, frame + 8);
        frame[14] = '\r';
        reply(frame, sizeof frame);
    } else if (strcmp(command, "P0") == 0) {
        char frame[22];
        snprintf(frame, sizeof frame, "P0 KLEIN %-9.9s\r\n ", serial);
        reply(frame, 21);
    }
}

/* A reply at serial speed arrives in pieces: here its first half, a pause, then the rest. */
static void reply_in_pieces(const char *text)
{
    size_t half = strlen(text) / 2;
    reply(text, half);
    usleep(100000);
    reply(text + half, strlen(text) - half);
}

static void photo_research(const char *command)
{
    char text[64];
    if (strcmp(command, "M") == 0) {
        snprintf(text, sizeof text, "00000,0,%9.3e,%6.4f,%6.4f\r\n", Yy, x, y);
        reply_in_pieces(text);
    } else if (strcmp(command, "D110") == 0) {
        snprintf(text, sizeof text, "00000,%s\r\n", serial);
        reply_in_pieces(text);
    }
}

static void generator(const char *command)
{
    char text[128];
    if (strcmp(device, "hdg") == 0) {
        if (strcmp(command, "Ver?") == 0)
            snprintf(text, sizeof text, "HDG stand-in %s\n", serial);
        else
            strcpy(text, "OK\n");
        reply(text, strlen(text));
    } else if (strcmp(command, "*IDN?") == 0) {
        snprintf(text, sizeof text, "%s,stand-in,%s\n", strcmp(device, "qd") == 0 ? "Quantum Data,780" : "Sencore,VP403", serial);
        reply(text, strlen(text));
    }
}

static void command(void)
{
    line[length] = '\0';
    length = 0;
    if (line[0] == '\0')
        return;
    print(line);
    if (strcmp(device, "k10") == 0)
        k10(line);
    else if (strncmp(device, "pr", 2) == 0)
        photo_research(line);
    else
        generator(line);
}

static void stop(int signal)
{
    unlink(link_path);
    _exit(0);
}

int main(int argc, char **argv)
{
    if (argc < 4 || (argc > 4 && argc != 7)) {
        fprintf(stderr, "usage: %s LINK k10|pr655|pr670|hdg|qd|vp SERIAL [x y Y]\n", argv[0]);
        return 2;
    }
    link_path = argv[1];
    device = argv[2];
    serial = argv[3];
    if (argc == 7) {
        x = atof(argv[4]);
        y = atof(argv[5]);
        Yy = atof(argv[6]);
    }
    master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0) {
        perror("posix_openpt");
        return 1;
    }
    /* The slave stays open here, so the terminal lives on when a driver closes its port. */
    int slave = open(ptsname(master), O_RDWR | O_NOCTTY);
    struct termios raw;
    tcgetattr(slave, &raw);
    cfmakeraw(&raw);
    tcsetattr(slave, TCSANOW, &raw);
    unlink(link_path);
    if (symlink(ptsname(master), link_path) != 0) {
        perror("symlink");
        return 1;
    }
    signal(SIGTERM, stop);
    signal(SIGINT, stop);
    print("ready");
    char c;
    while (read(master, &c, 1) == 1) {
        if (c == '\r' || c == '\n') {
            command();
        } else if (length < sizeof line - 1) {
            line[length++] = c;
            /* The PR-6xx wake-up word comes one letter at a time, with no line end. */
            if (length == 5 && strncmp(line, "PHOTO", 5) == 0 && strncmp(device, "pr", 2) == 0) {
                command();
                reply(" REMOTE MODE\r\n", 14);
            }
        }
    }
    stop(0);
    return 0;
}
