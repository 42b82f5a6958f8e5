/*
 * A plain model holder whose Model callers set directly.
 */
namespace VALDEZO.BusinessModel.Synchronisation
{
  public class SimpleModelProvider<T> : AbstractModelProvider<T>
  {
    public SimpleModelProvider() { }
  }
}
