#!/bin/sh
# The browser the launcher starts (CaminhoChrome): Debian's chromium with a profile of its own, so an already open
# chromium cannot take the window over and exit at once; as root chromium only starts without its sandbox.
# The extension named by --load-and-launch-app is not shipped (chromium would stop on an error box): that switch is dropped.
# Chromium's own background requests (updates, field trials, safe browsing) are switched off: a run talks to 127.0.0.1 only.
for a; do shift; case $a in --load-and-launch-app=*) ;; *) set -- "$@" "$a" ;; esac; done
exec chromium --user-data-dir="${TMPDIR:-/tmp}/pdv-chromium" --no-first-run --disable-background-networking --disable-component-update \
  $([ "$(id -u)" = 0 ] && echo --no-sandbox) "$@"
