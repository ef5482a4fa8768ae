#!/usr/bin/env bash
# Builds the stand-in for the native FennoVo agent (fennovo_agente.c) into libfennovo_agente.so beside this script;
# FennoVo.WrapperDotNet copies it to the output of the programs that use it, and its
# FennoVo.WrapperDotNet.dll.config maps "fennovo_agente.dll" to it under Mono.
set -euo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -Wall -o libfennovo_agente.so fennovo_agente.c
