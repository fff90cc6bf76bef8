// Stand-in for the MultHaptic plug-in (device vibration): there is no device, so each call does nothing.
public class MultHaptic
{
    public static void HapticLight()
    {
    }

    public static void HapticMedium()
    {
    }

    public static void HapticHeavy()
    {
    }
}
