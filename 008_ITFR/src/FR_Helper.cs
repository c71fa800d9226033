/*
 * Declares an empty class in the IT.FR namespace, with no members.
 */
namespace IT.FR
{
    public class FR_Helper
    {
    }
}
