// Stands in for the Catel MVVM framework (Catel.Argument), which no package registry here serves.
namespace Catel
{
    using System;
    using System.Linq.Expressions;

    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class Argument
    {
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> naming the parameter when the value the
        /// expression reads is null.
        /// </summary>
        public static void IsNotNull<T>(Expression<Func<T>> expression)
        {
            if (expression.Compile()() == null)
            {
                var member = expression.Body as MemberExpression;
                throw new ArgumentNullException(member != null ? member.Member.Name : expression.Body.ToString());
            }
        }
    }
}
