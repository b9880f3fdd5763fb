' Started by the scheduled upload tasks: wscript cmduploader.vbs <program> <arguments...>.
' Runs the program with the remaining arguments in a hidden window, waits for it and quits with
' its exit code, so the task's last result is the upload status.
Option Explicit

Dim args, command, i
Set args = WScript.Arguments
command = """" & args(0) & """"
For i = 1 To args.Count - 1
    command = command & " """ & args(i) & """"
Next

WScript.Quit CreateObject("WScript.Shell").Run(command, 0, True)
