#!/bin/bash
# Builds the stand-ins into stubs/bin: the meter SDK libraries, the serial device and the
# pseudo-terminal shim for Mono's SerialPort.
set -e
cd "$(dirname "$0")"
mkdir -p bin
for sdk in SipCal64 XdsIII EyeOne64 SpotMeterSDK; do
    gcc -shared -fPIC -O2 -Wall -o bin/lib$sdk.so native/$sdk.c
done
gcc -O2 -Wall -o bin/serialdev serial/serialdev.c -lm
gcc -shared -fPIC -O2 -Wall -o bin/libptyserial.so serial/ptyserial.c -ldl
