// Stand-in for the device keyboard plug-in: fix() sets up the on-screen keyboard on the device; nothing to do here.
public static class Keyboard
{
	public static void fix()
	{
	}
}
