#!/bin/sh
# Stand-in for kernel32's named events (see kernel32.c): builds libkernel32.so beside this script.
cd "$(dirname "$0")" && gcc -shared -fPIC -O2 -Wall -fvisibility=hidden -o libkernel32.so kernel32.c -lpthread
