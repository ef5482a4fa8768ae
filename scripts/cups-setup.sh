#!/usr/bin/env bash
# Starts CUPS (cupsd) when it is not running and adds the printer queue PDF (cups-pdf) when it is missing: the
# printers known to the system, which Mono's System.Drawing.Printing lists and prints to. cups-pdf writes each job
# as a PDF into ~/PDF of the user who printed (Out in /etc/cups/cups-pdf.conf).
set -euo pipefail
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
  cupsd
  for _ in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
fi
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
