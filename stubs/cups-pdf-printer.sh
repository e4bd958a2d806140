#!/usr/bin/env bash
# Printer stand-in: makes sure cupsd runs with a CUPS-PDF queue named PDF as the default printer
# (Debian's cups and printer-driver-cups-pdf). Each printed job becomes a PDF under the user's ~/PDF.
set -euo pipefail
pgrep -x cupsd >/dev/null || cupsd
for _ in $(seq 50); do
    lpstat -r | grep -qx "scheduler is running" && break
    sleep 0.2
done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
