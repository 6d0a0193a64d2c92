/*
 * Empty input model; it declares no members and carries no data.
 */
namespace GalneDor.Models
{
    public class LoginInput
    {
    }
}
