// Stand-in for the obfuscator's module start-up hook: the call does nothing.
namespace M7o4cAatg9VcIkVnZSx
{
    public class Bootstrapper
    {
        public static void NoOpjZbzBKOXX()
        {
        }
    }
}
