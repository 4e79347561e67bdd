// The start: the stand-in host loads BrivaNor.App as the Android head would, then sends it to
// sleep when Enter is pressed or input ends.
using System;
using StandIn;

var app = Host.Start(() => new BrivaNor.App());
Console.ReadLine();
app.SendSleep();
