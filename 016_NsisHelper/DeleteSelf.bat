@echo off
rem Started by NsisHelper on exit: once the helper has exited, deletes its temporary copy
rem (%TEMP%\EasiNote5\NsisHelper_<random>, this folder's parent, with the runtime beside it).
rem Run from any other folder it deletes nothing.
for %%I in ("%~dp0..") do set "root=%%~fI" & set "name=%%~nxI"
if /i not "%name:~0,11%"=="NsisHelper_" exit /b
timeout /t 3 /nobreak >nul
cd /d "%TEMP%"
rd /s /q "%root%"
