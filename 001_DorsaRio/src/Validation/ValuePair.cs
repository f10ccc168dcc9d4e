using System;
using System.Collections.Generic;
using App.Localization;

namespace Validation
{
    /// <summary>
    /// Represents a pair of values of a different type. This class cannot be inherited.
    /// </summary>
    /// <typeparam name="T0">Specifies the type of the left value.</typeparam>
    /// <typeparam name="T1">Specifies the type of the right value.</typeparam>
    internal sealed class ValuePair<T0, T1>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T0 left;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T1 right;
        /// <summary>Gets the first value of the pair.</summary>
        public T0 GetLeft() { return left; }
        /// <summary>Gets the second value of the pair.</summary>
        public T1 GetRight() { return right; }

        /// <summary>Initializes a new instance of the <see cref="ValuePair{T0, T1}"/> class with the specified values.</summary>
        /// <param name="left">The left value.</param>
        /// <param name="right">The right value.</param>
        [System.Diagnostics.DebuggerHidden]
        public ValuePair(T0 left, T1 right)
        {
            this.left = left;
            this.right = right;
        }


        /// <summary>Compares this instance to another instance.</summary>
        [System.Diagnostics.DebuggerHidden]
        public override bool Equals(object value)
        {
            var other = value as ValuePair<T0, T1>;
            return (
                this == other ||
                (other != null &&
                 System.Collections.Generic.EqualityComparer<T0>.Default.Equals(left, other.left) &&
                 System.Collections.Generic.EqualityComparer<T1>.Default.Equals(right, other.right)
                )
            );
        }

        /// <summary>Returns the hash code for this instance.</summary>
        [System.Diagnostics.DebuggerHidden]
        public override int GetHashCode()
        {
            return (unchecked(1465216794 * -1521134295 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(left)) * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(right));
        }

        /// <summary>Gets a string representation of this instance.</summary>
        [System.Diagnostics.DebuggerHidden]
        public override string ToString()
        {
            return string.Format(null, LookupTable.ValuePairFormat(), left != null ? left.ToString() : null, right != null ? right.ToString() : null);
        }
    }
}
