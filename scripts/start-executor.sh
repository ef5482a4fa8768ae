#!/usr/bin/env bash
# Starts the point of sale's executor in the foreground on http://localhost:3579/ (build not included: build the
# solution first), with what it talks to, all on 127.0.0.1:
#   MariaDB      scripts/mariadb-setup.sh, which also writes Varejo.Config into the executor's folder
#   SEFAZ        stubs/SefazStub on port 18015 (XmlWebServices.xml); its notes, events and voided ranges are kept in
#                sefaz.xml beside the database's data (VAREJO_DB_DIR), so they outlast a restart
#   Galnovan     stubs/GalnovanStub on port 18019 (App.config UriGalnovan; also the statistics receiver,
#                UrlWebServiceRetaguarda, and the banner server, UrlBannerVarejo*); the login token of its
#                user (pdv:pdv) is written into the executor's bin config by scripts/galnovan-token.sh
#   NTP          stubs/NtpStub on UDP port 123 (App.config ServidorNtp; binding port 123 needs root)
#   printers     CUPS with the queue PDF (scripts/cups-setup.sh): printed receipts land in ~/PDF
# Ctrl+C (or SIGTERM) stops the executor, then the stand-ins; MariaDB keeps running for the next start.
set -euo pipefail
cd "$(dirname "$0")/.."
EXECUTOR=PontoDeVenda.Executor/bin/Debug

bash scripts/mariadb-setup.sh "$EXECUTOR"
bash scripts/cups-setup.sh
TOKEN=$(bash scripts/galnovan-token.sh pdv:pdv)
sed -i -E "s|key=\"(UriGalnovanTokenH?)\" value=\"[^\"]*\"|key=\"\\1\" value=\"$TOKEN\"|" "$EXECUTOR/PontoDeVenda.Executor.exe.config"
mono stubs/SefazStub/bin/Debug/SefazStub.exe 18015 "${VAREJO_DB_DIR:-/tmp/varejo-mariadb}/sefaz.xml" & standins=$!
mono stubs/GalnovanStub/bin/Debug/GalnovanStub.exe 18019 & standins="$standins $!"
mono stubs/NtpStub/bin/Debug/NtpStub.exe 123 & standins="$standins $!"
# "-- COMMAND..." runs COMMAND (the launcher, PontoDeVenda.Launcher, which starts the executor itself) from the repository root
# instead of the executor; the stand-ins stop when it ends.
if [ "${1:-}" = -- ]; then shift; trap 'kill $standins 2>/dev/null || true' EXIT; "$@"; exit; fi

cd "$EXECUTOR"
MONO_IOMAP=all mono PontoDeVenda.Executor.exe & executor=$!
trap 'kill -TERM $executor 2>/dev/null || true' INT TERM
wait $executor || wait $executor || true
kill $standins 2>/dev/null || true
