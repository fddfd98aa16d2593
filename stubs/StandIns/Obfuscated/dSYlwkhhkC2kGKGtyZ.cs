// Stand-in for the obfuscator's string table and its runtime checks: hands back each entry's number as text; no entry is decoded.
namespace dSYlwkhhkC2kGKGtyZ
{
    public class W6yHQwMR1lcklT5OyI
    {
        public static string OiOUrYQ6p9r(int id) => id.ToString();

        /// <summary>The obfuscator's tamper check: nothing was tampered with here.</summary>
        public static bool WSmUr0EZO9x(int id) => false;
    }
}

namespace eeNhRy3EgbKv8ukm1k
{
    public class dplFNhDLZnZJwGfwAj
    {
        /// <summary>The obfuscator's start-up hook: there is nothing to set up.</summary>
        public static void VO3cAK3zFpZpm() { }
    }
}
