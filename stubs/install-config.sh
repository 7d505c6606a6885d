#!/bin/sh
# Stand-in for the product's installer: writes the two registry values that the service
# reads into Mono's file-backed registry, in the folder $MONO_REGISTRY_PATH.
# Usage: install-config.sh INSTALL_DIR ROTATE_INTERVAL_MINUTES
set -e
: "${MONO_REGISTRY_PATH:?must name the folder that holds LocalMachine}"
key="$MONO_REGISTRY_PATH/LocalMachine/software/xrplatform"
mkdir -p "$key/logrotatorservice"
printf '<values>\n<value name="InstallDir" type="string">%s/</value>\n</values>\n' \
	"$(realpath -m "$1")" >"$key/values.xml"
printf '<values>\n<value name="RotateInterval" type="int">%d</value>\n</values>\n' \
	"$2" >"$key/logrotatorservice/values.xml"
