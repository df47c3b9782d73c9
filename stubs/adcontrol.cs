// Stand-in for the ad service: shows no ad, only says that one was asked for.
public static class adcontrol
{
    public static void showlevelad()
    {
        System.Console.WriteLine("adcontrol: level ad asked for");
    }
}
