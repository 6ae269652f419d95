/*
 * Declares a class with only a parameterless constructor and no members.
 */
namespace Talrevan.Server.Logic
{
  public class BusinessComponent
  {
    public BusinessComponent()
    {
    }
  }
}
