#!/usr/bin/env bash
# Installs what Stencil and its tests need from Debian's packages, and the
# cups-pdf printer that stands in for a real printer. Run as root; safe to run twice.
set -euo pipefail

export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y --no-install-recommends mono-devel libgdiplus xvfb xauth \
    fonts-liberation cups printer-driver-cups-pdf xdg-utils

# Start the print server when it is not running yet.
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 30); do lpstat -r >/dev/null 2>&1 && break; sleep 1; done

# The cups-pdf printer, as the default one: printed pages land as PDF files in ~/PDF.
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
