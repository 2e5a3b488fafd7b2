namespace Welteria.Tools
{
  public static class ExtensionObject
  {
    /// <summary>
    /// Retourne la classe d'un objet.
    /// </summary>
    /// <param name="objet"></param>
    /// <returns></returns>
    public static string Classe(this object objet)
    {
      return objet.GetType().Name;
    }
  }
}
