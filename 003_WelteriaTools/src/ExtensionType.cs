/*
 * Walks a type's BaseType chain upward: GetParents collects each ancestor, nearest first, into an
 * array, and EstDescendant reports whether a given type lies strictly above the start.
 */
using System;
using System.Linq;

namespace Welteria.Tools
{
  public static class ExtensionType
  {
    public static Type[] GetParents(this Type type)
    {
      var AncetresObtenus = new Liste<Type>();
      while (type.BaseType != null)
      {
        type = type.BaseType;
        AncetresObtenus.Add(type);
      }
      return AncetresObtenus.ToArray();
    }

    public static bool EstDescendant(this Type type, Type ancetre)
    {
      do
      {
        type = type.BaseType;
        if (type == null) return false;
      }
      while (type != ancetre);
      return true;
    }
  }
}
