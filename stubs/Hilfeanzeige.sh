#!/bin/sh
# Stellvertreter für den Hilfe-Betrachter (MONO_HELP_VIEWER): zeigt nichts an, meldet nur die
# Zeile "Hilfe: <Argumente>" in der Datei $PPM_DESKTOP_LOG (ohne die Variable auf stderr).
echo "Hilfe: $*" >> "${PPM_DESKTOP_LOG:-/dev/stderr}"
