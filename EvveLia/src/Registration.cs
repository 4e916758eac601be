/*
 * Accepts a registration code only when it equals one fixed literal.
 */
namespace EvveLia
{
    static class Registration
    {
        public static bool IsValid(string code)
        {
            if (code == "1234qwer")
                return true;

            return false;
        }
    }
}
