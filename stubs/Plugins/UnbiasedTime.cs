// Replacement for the UnbiasedTime plug-in: the device's local time, read from the system clock.
using System;

public class UnbiasedTime
{
    public static UnbiasedTime Instance { get; } = new UnbiasedTime();

    public DateTime Now() => DateTime.Now;
}
