// Stand-in for the UnbiasedTime plug-in (a device clock the player cannot wind): hands on to the system clock.
using System;

public class UnbiasedTime
{
    private static UnbiasedTime _instance;

    public static UnbiasedTime Instance
    {
        get { return _instance ?? (_instance = new UnbiasedTime()); }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
