#!/usr/bin/env bash
# Prints the Galnovan login token that PontoDeVenda.IntegracaoGalnovan reads from the executor's App.config (UriGalnovanToken, and
# UriGalnovanTokenH in the development environment): "usuario:senha" encrypted by the code's own
# CriptografiaProvider.Criptografar with PontoDeVenda.IntegracaoGalnovan's passphrase. Needs Varejo.Core built.
#   bash scripts/galnovan-token.sh [usuario:senha]   (default pdv:pdv, the Galnovan stand-in's default pair)
set -euo pipefail
cd "$(dirname "$0")/.."
csharp -r:Varejo.Core/bin/Debug/Varejo.Core.dll \
  -e "print(PontoDeVenda.Dominio.Criptografia.CriptografiaProvider.Criptografar(\"${1:-pdv:pdv}\", \"PdvGratuito\"));"
