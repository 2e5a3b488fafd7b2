/*
 * Returns the name of the member that a lambda such as () => valeur reads, taken from its
 * expression tree.
 */
using System;
using System.Linq.Expressions;

namespace Welteria.Tools {
	public class Reflexion {
		public static string GetNom<T>(Expression<Func<T>> expression) {
			MemberExpression member = expression.Body as MemberExpression;
			return member.Member.Name;
		}
	}
}
