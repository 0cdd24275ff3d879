// The start (stand-in for the phone): runs the app, then reads commands, one a line, from its input.
using System;
using System.Windows;
using Host;

var phone = new PhoneHost();
Func<Action, bool> deliver = action =>
{
    try
    {
        action();
        return true;
    }
    catch (Exception ex) when (!(Application.Current?.OnUnhandledException(ex) ?? false))
    {
        Console.Error.WriteLine("Unhandled exception: " + ex);
        return false;
    }
};
if (!deliver(phone.Start)) return 1;
string line;
while ((line = Console.ReadLine()) != null)
    if (!deliver(() => phone.Run(line))) return 1;
return deliver(phone.Close) ? 0 : 1;
