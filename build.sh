#!/usr/bin/env bash
# Builds every project (net48, with the .NET SDK) and lays the two programs out in out/:
# out/WebSite (the site: markup, web.config, bin/, Dlls/ with the plug-ins and the SIMS stand-in, Data.xml, Reports/) and
# out/Service (the Windows service), side by side as the code expects.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ScanToSims.slnx -nologo -v q -c Release "$@"

# --- the web site ---
site=out/WebSite
src=003_ScanToSimsServer/src/ScanToSimsServer
mkdir -p $site/bin $site/Dlls
(cd $src && find . \( -name '*.aspx' -o -name '*.ascx' -o -name '*.master' -o -name '*.Master' -o -name '*.asmx' \
    -o -name '*.asax' -o -name 'web.config' -o -name 'Web.config' -o -name '*.frx' -o -name '*.js' -o -name '*.css' -o -name 'Data.xml' \) \
    -not -path './bin/*' -not -path './obj/*' -print0 | xargs -0 -r cp --parents -t "$OLDPWD/$site")
cp -r $src/bin/Release/. $site/bin/
cp 001_SimsInterfaceDemo/src/bin/Release/DradanorDemoData.dll $site/Dlls/
cp 006_SimsBridge/src/bin/Release/{SimsBridge.dll,SIMS.dll,SIMSSchool.txt} $site/Dlls/

# --- the service ---
# out/Service: the program and its assemblies, Dlls/ with the plug-ins.
svc=out/Service
mkdir -p $svc/Dlls
cp -r 002_FileProcessService/src/FileProcessService/bin/Release/. $svc/
cp 001_SimsInterfaceDemo/src/bin/Release/DradanorDemoData.dll $svc/Dlls/
cp 006_SimsBridge/src/bin/Release/{SimsBridge.dll,SIMS.dll,SIMSSchool.txt} $svc/Dlls/
# the site and the service file documents in one SIMS school, as they would on one SIMS server
mkdir -p $site/Dlls/SIMSDocuments; [ -e $svc/Dlls/SIMSDocuments ] || ln -s ../../WebSite/Dlls/SIMSDocuments $svc/Dlls/SIMSDocuments
