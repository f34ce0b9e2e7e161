#!/bin/sh
# Printing under Mono goes through CUPS: starts Debian's cupsd (as root) when it is not running and makes the
# cups-pdf printer "PDF" the default destination. Printed pages land as PDF files in ~/PDF.
lpstat -r 2>/dev/null | grep -q "is running" || cupsd
for _ in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
