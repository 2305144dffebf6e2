#!/bin/sh
# An update package of the example feed: run by the installer (032), it only says it ran.
echo "Accounts update 25.1 installed"
exit 0
